/*
 * Parses command-line switches, locates the target config file and drives ConfigFileUpdater to
 * either strip the matching binding entries or replace them with fresh ones. Removal always runs
 * first. In update mode it is kept in memory and saved together with the added bindings, and with
 * the web switch a second updater then appends the web bindings to the file just saved. The result
 * is reported as exit code 0 or -1. When a log file was named, the code is also written to it,
 * followed on failure by the exception text.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MachineConfigUpdater
{
    /// <summary>
    /// Main entry point for the MachineConfigUpdater utility.  Can be run at
    /// install and uninstall time to add or remove the assembly binding
    /// entries in the machine config file.
    /// </summary>
    internal class Program
    {
        private const string CONFIG_DIRECTORY_NAME = "CONFIG";
        private const string MACHINE_CONFIG_FILE_NAME = "machine.config";

        /// <summary>
        /// Native CLR call that fills the buffer with the runtime's install directory; it is used
        /// only when the new-CLR switch is absent.
        /// </summary>
        [DllImport("mscoree.dll")]
        private static extern int GetCORSystemDirectory(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pbuffer,
            int cchBuffer, ref int dwlength);

        private static int Main(string[] args)
        {
            StreamWriter writer = null;

            try
            {
                ConfigFileUpdater configUpdater;

                bool bRemoveEntries = false;
                bool bWebConfig = false;
                string sourceXml = null;
                string configFile = null;
                bool bNewCLR = false;

                for (int i = 0; i < args.Length; i++)
                {
                    // Switches are matched by prefix after upper-casing, so any letter case works,
                    // and file names taken from arguments are upper-cased too.
                    string argument = args[i].ToUpper();

                    if (argument.StartsWith("/LOG:") ||
                        argument.StartsWith("-LOG:"))
                    {
                        // Quotes are trimmed from both ends, and everything after the first colon
                        // is the path: "/LOG:C:\X.TXT" has its first colon at index 4, giving
                        // C:\X.TXT.
                        argument = argument.Trim(new char[] { '"' });
                        argument = argument.Substring(argument.IndexOf(":") + 1);

                        // A later /LOG replaces an earlier one, and the previous writer is closed
                        // first.
                        if (writer != null)
                        {
                            writer.Close();
                            writer.Dispose();
                        }

                        writer = File.CreateText(argument);
                    }

                    // Each flag stays set once set, and prefix matching means an argument such as
                    // /WEBX also sets it.
                    if (!bRemoveEntries)
                    {
                        bRemoveEntries = argument.StartsWith("/REMOVE") ||
                            argument.StartsWith("-REMOVE");
                    }

                    if (!bWebConfig)
                    {
                        bWebConfig = argument.StartsWith("/WEB") ||
                            argument.StartsWith("-WEB");
                    }

                    if (!bNewCLR)
                    {
                        bNewCLR = argument.StartsWith("/NEWCLR") ||
                            argument.StartsWith("-NEWCLR");
                    }

                    if (argument.StartsWith("/SOURCE:") ||
                        argument.StartsWith("-SOURCE:"))
                    {
                        // A source path is taken only if no web switch has been seen yet; one
                        // given before the web switch is kept and then rejected after the loop.
                        if (!bWebConfig)
                        {
                            argument = argument.Trim(new char[] { '"' });
                            sourceXml = argument.Substring(argument.IndexOf(":") + 1);
                        }
                    }

                    if (argument.StartsWith("/CONFIGFILE:") ||
                        argument.StartsWith("-CONFIGFILE:"))
                    {
                        argument = argument.Trim(new char[] { '"' });
                        configFile = argument.Substring(argument.IndexOf(":") + 1);
                    }

                    // Help stops parsing at once, prints usage and exits with 0 without opening
                    // any config file.
                    if (argument.StartsWith("/?") || argument.StartsWith("-?"))
                    {
                        Console.WriteLine("");
                        Console.WriteLine("MachineConfigUpdater [/REMOVE] [/WEB] [/NewCLR] [/LOG:logFileName] [/SOURCE:sourceFileName] [/CONFIGFILE:configFileName]");
                        Console.WriteLine("");
                        Console.WriteLine("/REMOVE Only removes the config file entries that match the public key.  Use this for uninstall of the product.");
                        Console.WriteLine("/LOG:fileName Sets what filename to be used for the log file.");
                        Console.WriteLine("/SOURCE:fileName Specifies which source xml file to use for the config entries that are to be added.  The default is to use the xml file that is compiled into this .exe.");
                        Console.WriteLine("/CONFIGFILE:fileName Specifies which config file to update or remove the entries for.  The default is to use the machine.config file for the current running version of the CLR.");

                        Environment.ExitCode = 0;
                        return 0;
                    }
                }

                // Giving both a source file and the web switch throws here, which the catch block
                // turns into exit code -1.
                if (!String.IsNullOrEmpty(sourceXml) & bWebConfig)
                {
                    throw new Exception("Cannot specify SOURCE and WEBCONFIG at the same time");
                }

                // Without /CONFIGFILE, the machine.config under the CLR directory found by
                // GetDefaultMachineConfigFileName is used.
                if (configFile == null)
                {
                    configFile = GetDefaultMachineConfigFileName(bNewCLR);
                }

                if (sourceXml != null)
                {
                    configUpdater = new ConfigFileUpdater(configFile, sourceXml);
                }
                else
                {
                    // Passing false selects the constructor with no source, so the non-web
                    // embedded resource supplies the bindings.
                    configUpdater = new ConfigFileUpdater(configFile, false);
                }

                // With /REMOVE the removal is saved here and nothing is added. Otherwise the
                // removal stays in memory for UpdateConfigFile to save.
                configUpdater.RemoveExistingEntries(bRemoveEntries);

                if (!bRemoveEntries)
                {
                    configUpdater.UpdateConfigFile();

                    if (bWebConfig)
                    {
                        // A fresh instance has no loaded document, so it reloads the file saved
                        // just above and appends the web bindings after the default ones.
                        configUpdater = new ConfigFileUpdater(configFile, true);
                        configUpdater.UpdateConfigFile();
                    }
                }

                Environment.ExitCode = 0;

                if (writer != null)
                {
                    writer.WriteLine(Environment.ExitCode.ToString());
                }

                return 0;
            }
            catch (Exception ex)
            {
                // Any exception reaches this point, including the source-plus-web check; exit code
                // -1 and the exception text go to the log and to the console.
                Environment.ExitCode = -1;

                if (writer != null)
                {
                    writer.WriteLine(Environment.ExitCode.ToString());
                    writer.WriteLine(ex.ToString());
                }

                Console.WriteLine(ex.ToString());
                return -1;
            }
            finally
            {
                // Runs on every path, including help and failure, so an open log file is closed.
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
            }
        }

        /// <summary>
        /// Joins the CLR directory with CONFIG and machine.config. No separator is added before
        /// CONFIG, so the directory must already end in one: D\ gives D\CONFIG\machine.config.
        /// </summary>
        private static string GetDefaultMachineConfigFileName(bool bNewCLR)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(GetClrInstallationDirectory(bNewCLR));
            sb.Append(CONFIG_DIRECTORY_NAME);

            char slash = Path.DirectorySeparatorChar;

            sb.Append(slash.ToString());
            sb.Append(MACHINE_CONFIG_FILE_NAME);

            return sb.ToString();
        }

        /// <summary>
        /// With bNewCLR set, returns the directory of the runtime running this process; otherwise
        /// returns the one reported by GetCORSystemDirectory.
        /// </summary>
        private static string GetClrInstallationDirectory(bool bNewCLR)
        {
            int bufferSize = 260;
            string installationDirectory = "";

            if (bNewCLR)
            {
                installationDirectory = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
            }
            else
            {
                StringBuilder buffer = new StringBuilder(bufferSize);

                // The 260-character buffer capacity is passed as cchBuffer, and bufferSize
                // receives the length written.
                GetCORSystemDirectory(buffer, bufferSize, ref bufferSize);
                installationDirectory = buffer.ToString();
            }

            return installationDirectory;
        }
    }
}
