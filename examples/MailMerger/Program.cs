// The mail-merge application as 003's Office add-in sees it: serves its remoting object for the id it put on the
// document it opened in Word (the document's APFWProcessId property), and prints each call the add-in makes, until killed.
using System;
using System.Threading;

namespace MailMerger
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: MailMerger <id> [--quote regarding] [--attachment] [--folder where documents sent back are kept]");
                return 1;
            }
            var service = new MailMergerService();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--quote" && i + 1 < args.Length) service.QuoteRegarding = args[++i];
                else if (args[i] == "--attachment") service.Attachment = true;
                else if (args[i] == "--folder" && i + 1 < args.Length) service.Folder = args[++i];
            }
            Console.WriteLine("ACTMailMerger " + args[0] + " serving " + service.Serve(args[0]));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
