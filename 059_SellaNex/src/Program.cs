/*
 * Command-line entry point that reads an optional -port=N argument, runs the Google authorization
 * wait synchronously and prints the resulting code.
 */
using System;
using System.Threading.Tasks;

namespace SellaNex
{
    class Program
    {
        static void Main(string[] args)
        {
            string sPort = FindCommand(args, "-port");
            int port = 0;
            if (!string.IsNullOrWhiteSpace(sPort))
            {
                // A value that fails to parse leaves port at 0, the default redirect address.
                int.TryParse(sPort, out port);
            }

            GoogleVerify obj = new GoogleVerify() { Port = port };
            Task<string> taskResult = obj.HandleAuthorization();
            taskResult.Wait();
            string sCode = taskResult.Result;
            

            Console.WriteLine("Code=" + sCode);

        }

        /// <summary>
        /// Normalizes the name to -name= and matches arguments by case-insensitive prefix, so port
        /// matches -PORT=8080 and gives 8080; when several match, the last wins.
        /// </summary>
        private static string FindCommand(string[] args, string sCommand)
        {
            if (string.IsNullOrWhiteSpace(sCommand)) { return null; }
            if (args == null || args.Length == 0) { return null; }
            string sResult = null;

            if (!sCommand.StartsWith("-"))
            {
                sCommand = "-" + sCommand;
            }
            if (!sCommand.EndsWith("="))
            {
                sCommand += "=";
            }

            foreach (string sParameter in args)
            {
                if (sParameter != null && sParameter.StartsWith(sCommand, StringComparison.InvariantCultureIgnoreCase))
                {
                    sResult = sParameter.Substring(sCommand.Length);
                }
            }

            return sResult;
        }
    }
}
