/*
 * Entry point that reads command-line switches, checks that the config file exists, recreates a
 * blank output file named after it, and then runs the checks either through the form or silently.
 * In silent mode it reads each failed task's Message and Severity back from that output file and
 * shows one box per failure, also marking a failed status in the registry for severity 1. Any
 * exception is written into the output file as a failure record. Last, the total run time is
 * appended to the same file. Progress goes to SingletonLogger throughout.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Prereq
{
    class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args"></param>
        private static void Main( string[] args)
        {
            // The start time is taken first so that the run-time entry at the end covers parsing,
            // file setup and the whole run.
            DateTime dStartTime = DateTime.Now;
            Application.EnableVisualStyles();

            // This is declared before the try so the catch block and the timing block can both use
            // it, and it stays empty if a failure comes before the output path is built.
            string FinalOutputFileName = string.Empty;

            SingletonLogger.Instance.LogMessageToFile("/********Prereq Logging*****************/");

            try
            {
                Arguments CommandLine = new Arguments(args);

                // Either help switch shows usage and returns before any output file is made; the
                // return also skips the run-time entry at the end of Main.
                if ((CommandLine["help"] != null) || (CommandLine["?"] != null))
                {
                    MessageBox.Show("Pre-Req Check params:\r\n\n\t-ConfigFile   --> Specify the config file;\r\n\t-failOnError  --> Specify either true or false ;\r\n\t-mode         --> Specify s to run in silent mode;\r\n\t");
                    Application.Exit();
                    return;
                }

                string prereqCfgFile = "";

                if (CommandLine["ConfigFile"] != null)
                {
                    prereqCfgFile = CommandLine["ConfigFile"].ToString();
                }

                // A missing ConfigFile switch leaves the path empty, which fails this check too,
                // so both cases log and return without creating an output file.
                if (!File.Exists(prereqCfgFile))
                {
                    SingletonLogger.Instance.LogMessageToFile(Strings.Z_ConfigFilenotFound + prereqCfgFile);
                    Application.Exit();
                    return;
                }

                // This defaults to true; only a value equal to "false", ignoring case, turns it
                // off, so "no" or "0" leave it on.
                bool bFailOnError = true;
                if (CommandLine["failOnError"] != null)
                {
                    if (CommandLine["failOnError"].ToString().ToLower() == "false")
                    {
                        bFailOnError = false;
                    }
                }

                // Silent mode is used only for exactly "s"; the comparison is case-sensitive, so
                // "S" still opens the form.
                bool bSilentMode = false;
                if (CommandLine["mode"] != null)
                {
                    if (CommandLine["mode"] == "s")
                    {
                        bSilentMode = true;
                    }
                }

                /**
                   Create a blank output file for the current run (get rid of last run results),
                   named after the configuration file.
                **/

                int ConfigFileNameLength = prereqCfgFile.Substring(prereqCfgFile.LastIndexOf(".")).Length;
                // Example: for "C:\cfg\checks.xml" the extension part ".xml" has length 4, so the
                // first 4 characters are dropped from the end, leaving "C:\cfg\checks", and the
                // output file below becomes checks.log in the log folder.
                int ConfigFileWithoutTypeLength = prereqCfgFile.Length - ConfigFileNameLength;

                // The trailing backslash makes GetDirectoryName return the log folder itself,
                // which is created if absent so that CreateText below finds its directory.
                if (!Directory.Exists(Path.GetDirectoryName(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\")))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\"));
                }

                FinalOutputFileName = System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\" + Path.GetFileName(prereqCfgFile.Substring(0, ConfigFileWithoutTypeLength) + ".log");
                // CreateText overwrites any earlier file with this name, leaving only a blank
                // line, so the previous run's results are gone.
                StreamWriter sw = File.CreateText(FinalOutputFileName);
                sw.WriteLine(System.Environment.NewLine);
                sw.Flush();
                sw.Close();
                SingletonLogger.Instance.LogMessageToFile("Created output File: " + FinalOutputFileName);

                if (!bSilentMode)
                {
                    // Application.Run blocks until the form closes, so the run-time entry below is
                    // written only after the GUI run ends.
                    Application.Run(new PrereqForm(prereqCfgFile, bFailOnError, FinalOutputFileName));
                }
                else
                {
                    // Without a form, Run returns the overall Success flag and the names of the
                    // failed tasks used below.
                    Prereq prereq = new Prereq(prereqCfgFile, bFailOnError, FinalOutputFileName, null);
                    PrereqConfigRunResults results = prereq.Run();
                    SingletonLogger.Instance.LogMessageToFile("Prereq Completed running modules.");

                    //In silent mode, show a message box of the error message if it exists.
                    if (!results.Success)
                    {
                        string ErrorMessage = "";
                        string SeverityLevel = "";
                        // Results are read back from the output file, where each failed task name
                        // is looked up as a section with Message and Severity keys.
                        StreamReader streamReader = new StreamReader(FinalOutputFileName);
                        AccessINI ContentReader = new AccessINI(streamReader);
                        streamReader.Close();

                        foreach (string failedTaskName in results.FailedTaskNames)
                        {
                            ErrorMessage = ContentReader.GetValue(failedTaskName, "Message");
                            SeverityLevel = ContentReader.GetValue(failedTaskName, "Severity");

                            // Severity "1" shows an error box and sets Status=failed under the
                            // status key in HKLM; "2" only shows a warning box; any other severity
                            // shows nothing for that task.
                            if (SeverityLevel == "1")
                            {
                                MessageBox.Show(ErrorMessage, prereq._title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                SingletonLogger.Instance.LogMessageToFile("sevLevel=1" + ErrorMessage);
                                RegistryKey statusKey = Registry.LocalMachine.OpenSubKey("Software\\ACT\\ACTSysCheck", true);
                                if (statusKey != null)
                                {
                                    statusKey.SetValue("Status", "failed");
                                }
                                else
                                {
                                    // When the key is missing it is created, the status is set,
                                    // and a second box repeats the message with a different title.
                                    statusKey = Registry.LocalMachine.CreateSubKey("Software\\ACT\\ACTSysCheck");
                                    statusKey.SetValue("Status", "failed");
                                    MessageBox.Show(ErrorMessage, "Set Reg Failed.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (SeverityLevel == "2")
                            {
                                MessageBox.Show(ErrorMessage, prereq._title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                SingletonLogger.Instance.LogMessageToFile("sevLevel=2 Set Reg Failed! Software\\ACT\\ACTSysCheck" + ErrorMessage);
                            }
                        }
                    }
                }
            }
            catch (Exception RunTimeException)
            {
                SingletonLogger.Instance.LogMessageToFile("From the Program/Main block:" + RunTimeException.ToString());
                // The exception is written to the output file as key=value lines, with Status=Fail
                // and Severity=1, followed by the exception text.
                AccessINI ini = new AccessINI();
                string strMessage = string.Empty;
                strMessage = System.Environment.NewLine;
                strMessage += "Status=Fail" + System.Environment.NewLine;
                strMessage += "Severity=1" + System.Environment.NewLine;
                strMessage = strMessage + "Exception= " + RunTimeException.ToString();
                ini.WriteToINIFile(strMessage, FinalOutputFileName);
            }

            // Catch-all prevents exception from occuring during silentmode and shows end time
            try
            {
                // This runs after both modes and after a caught exception, appending the elapsed
                // time to the same output file.
                TimeSpan ts = DateTime.Now - dStartTime;
                AccessINI ini = new AccessINI();
                string strMessage = "Total run time: " + ts.ToString();
                ini.WriteToINIFile(strMessage, FinalOutputFileName);
            }
            catch (Exception RunTimeException1)
            {
                // Errors here are only logged, so Main ends normally from this point.
                SingletonLogger.Instance.LogMessageToFile("From Program/Main block2:" + RunTimeException1.ToString());
            }
        }
    }
    
}
