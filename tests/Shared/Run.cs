using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    // Runs a program's Main the way its start does, and returns what it printed.
    static class Run
    {
        public static string Main(string assembly, params string[] args)
        {
            var main = Assembly.Load(assembly).EntryPoint;
            var output = new StringWriter();
            var old = Console.Out;
            Console.SetOut(output);
            try { main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args }); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }
    }
}
