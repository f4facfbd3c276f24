/*
 * Takes one URL argument, requests it without following redirects, and reads the response's
 * Location header as the real URL. If a value was read, it is stored as ActWebAPIURL under
 * SOFTWARE\ACT\Install in HKEY_LOCAL_MACHINE, then printed to the console. A wrong argument count
 * and the network and registry exceptions it catches are reported on the console instead of ending
 * the program.
 */
using System;
using Microsoft.Win32;
using System.Net;

namespace ActRedirectExpander
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // Sentinel for "no response read". A response without a Location header sets null
            // instead, which passes the check below and then fails in SetValue as the
            // ArgumentNullException caught there.
            string redirectURL = "xInvalidURLx";
            string regPath = @"SOFTWARE\ACT\Install";

            // Verifies that command is run with required arguments.
            if (args.Length == 0)
            {
                Console.WriteLine("Please enter a valid URL.");
                Console.WriteLine("Usage: ActRedirectExpander <url>");
            }
            // Handles too many arguments case.
            else if (args.Length > 1)
            {
                Console.WriteLine("Too many arguments. Please enter a valid URL.");
                Console.WriteLine("Usage: ActRedirectExpander <url>");
            }
            else
            {
                // Saves redirect URL from website response in local string.
                try
                {
                    // Lets HTTPS requests negotiate TLS 1.0, 1.1 or 1.2.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(args[0]);
                    // Without this, the response would be the redirect's final target, which
                    // normally has no Location header to read.
                    request.AllowAutoRedirect = false;
                    // Error statuses such as 404 surface here as WebException, handled below.
                    redirectURL = request.GetResponse().Headers["Location"];
                }
                // Exception handling.
                catch (UriFormatException e)
                {
                    Console.WriteLine("Invalid URL Format. Please enter a valid URL");
                    Console.WriteLine("Usage: ActRedirectExpander <url>");
                    Console.WriteLine(e.ToString());
                }
                catch (WebException e)
                {
                    // After either caught exception redirectURL keeps the sentinel, so the
                    // registry write is skipped and the sentinel is printed as the result.
                    Console.WriteLine("URL not found. Please enter a valid URL");
                    Console.WriteLine("Usage: ActRedirectExpander <url>");
                    Console.WriteLine(e.ToString());
                }

                // Save redirect URL in registry
                if (redirectURL != "xInvalidURLx")
                try
                {
                    // Opens the key or creates it if absent. Writing under LocalMachine needs
                    // administrator rights, otherwise the security exceptions below are raised.
                    RegistryKey ACT = Registry.LocalMachine.CreateSubKey(regPath);
                    ACT.SetValue("ActWebAPIURL", redirectURL);
                    ACT.Close();
                }
                // Exception handling.
                catch (ArgumentNullException e)
                {
                    Console.WriteLine("Redirect not obtained. Please make sure you have an internet connection enter a valid URL.");
                    Console.WriteLine(e.ToString());
                }
                catch (System.Security.SecurityException e)
                {
                    Console.WriteLine("No write access to registry. Please rerun this tool as Administrator for full functionality.");
                    Console.WriteLine(e.ToString());
                }
                catch (UnauthorizedAccessException e)
                {
                    Console.WriteLine("No write access to registry. Please rerun this tool as Administrator for full functionality.");
                    Console.WriteLine(e.ToString());
                }
                    
                // Return real URL to console (always returned, whether redirect is obtained or not - so that invalid URL format can be identified)
                Console.WriteLine("Real URL: " + redirectURL);
            }
        }
    }
}
