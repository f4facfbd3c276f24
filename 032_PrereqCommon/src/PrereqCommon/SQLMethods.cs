using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using Prereq;

namespace PrereqCommon
{
    /// <summary>
    /// SQL Server helpers of the setup tasks: finds the ACT7 instance, installs it with the SQL Express setup, checks
    /// that its service runs and attaches the demo database to it.
    /// </summary>
    public class SQLMethods
    {
        private const string INSTANCE = "ACT7";
        private const string SERVICE = "MSSQL$ACT7";
        private const string SQLKEY = "SOFTWARE\\Microsoft\\Microsoft SQL Server\\";

        /// <summary>sqlservr.exe of the ACT7 instance once one is found; empty while none is known.</summary>
        public static string strSQLexe = String.Empty;

        /// <summary>The instance found is older than SQL Server 2008 and is removed before the install.</summary>
        public bool bUninstallOld;

        /// <summary>The instance is registered but its files are gone; what is left is removed before the install.</summary>
        public bool bCleanup;

        public SQLMethods()
        {
            FindInstance();
        }

        /// <summary>Reads the ACT7 instance from SQL Server's registry keys and sets the fields above.</summary>
        private void FindInstance()
        {
            RegistryKey names = Registry.LocalMachine.OpenSubKey(SQLKEY + "Instance Names\\SQL");
            string id = (names == null) ? null : names.GetValue(INSTANCE) as string;
            if (id == null)
            {
                return;
            }
            RegistryKey setup = Registry.LocalMachine.OpenSubKey(SQLKEY + id + "\\Setup");
            string binRoot = (setup == null) ? null : setup.GetValue("SQLBinRoot") as string;
            string version = (setup == null) ? null : setup.GetValue("Version") as string;
            if (binRoot == null || !File.Exists(Path.Combine(binRoot, "sqlservr.exe")))
            {
                bCleanup = true;
                return;
            }
            strSQLexe = Path.Combine(binRoot, "sqlservr.exe");
            bUninstallOld = version != null && new Version(version).Major < 10;
            SingletonLogger.Instance.LogMessageToFile("SQLMethods: instance " + id + " version " + version + " at " + strSQLexe);
        }

        /// <summary>
        /// Installs the ACT7 instance with the SQL Express setup (srcDir\SQLEXPR, or the package unpacked under the
        /// temp folder), after removing an old or broken one. showProgress shows setup's progress window.
        /// </summary>
        public bool PrepareAndInstallSQL(string srcDir, string sqlDir, string actInstallDir, string sqlAccount, string sqlCollation, bool showProgress)
        {
            string setupDir = Path.Combine(srcDir, "SQLEXPR");
            if (!File.Exists(Path.Combine(setupDir, "setup.exe")))
            {
                setupDir = new StackBasedIterator().GetFolderLocation("setup.exe", "SQLEXPR");
            }
            if (setupDir.Length == 0)
            {
                SingletonLogger.Instance.LogMessageToFile("SQL setup not found in " + srcDir + " or the temp folder.");
                return false;
            }
            string setup = Path.Combine(setupDir, "setup.exe");
            string quiet = showProgress ? "/QS" : "/Q";
            SingletonLogger.Instance.LogMessageToFile("Installing SQL from " + setup + " for " + actInstallDir);
            if (bUninstallOld || bCleanup)
            {
                RunSetup(setup, quiet + " /ACTION=Uninstall /FEATURES=SQLENGINE /INSTANCENAME=" + INSTANCE);
            }
            int exitCode = RunSetup(setup, quiet + " /ACTION=Install /FEATURES=SQLENGINE /INSTANCENAME=" + INSTANCE
                + " /INSTANCEDIR=\"" + sqlDir + "\" /SQLSVCACCOUNT=\"" + sqlAccount + "\" /SQLCOLLATION=" + sqlCollation
                + " /SQLSYSADMINACCOUNTS=\"BUILTIN\\Administrators\"");
            // 3010: installed, a restart is needed.
            if (exitCode != 0 && exitCode != 3010)
            {
                return false;
            }
            bUninstallOld = false;
            bCleanup = false;
            FindInstance();
            return strSQLexe.Length > 0 && !bUninstallOld && !bCleanup;
        }

        private static int RunSetup(string setup, string arguments)
        {
            SingletonLogger.Instance.LogMessageToFile("Running " + setup + " " + arguments);
            Process process = Process.Start(new ProcessStartInfo(setup, arguments) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(setup) });
            process.WaitForExit();
            SingletonLogger.Instance.LogMessageToFile("SQL setup exit code: " + process.ExitCode);
            return process.ExitCode;
        }

        /// <summary>True when the ACT7 instance's service runs.</summary>
        public bool CheckSQLStatus()
        {
            using (ServiceController service = new ServiceController(SERVICE))
            {
                SingletonLogger.Instance.LogMessageToFile(SERVICE + " status: " + service.Status);
                return service.Status == ServiceControllerStatus.Running;
            }
        }

        /// <summary>
        /// Copies the demo database (the .mdf and .ldf in srcDir\Demo\locale, else srcDir\Demo) to the Databases folder
        /// of all users' or the user's application data, and attaches it to the ACT7 instance.
        /// </summary>
        public bool CreateDemoDB(string srcDir, string actInstallDir, bool isAllUser, string sku, string locale, string editionToInstall)
        {
            SingletonLogger.Instance.LogMessageToFile("CreateDemoDB: " + sku + " " + editionToInstall + " " + locale + " for " + actInstallDir);
            string demoDir = Path.Combine(Path.Combine(srcDir, "Demo"), locale);
            if (locale.Length == 0 || !Directory.Exists(demoDir))
            {
                demoDir = Path.Combine(srcDir, "Demo");
            }
            string[] mdf = Directory.Exists(demoDir) ? Directory.GetFiles(demoDir, "*.mdf") : new string[0];
            string[] ldf = Directory.Exists(demoDir) ? Directory.GetFiles(demoDir, "*.ldf") : new string[0];
            if (mdf.Length == 0 || ldf.Length == 0)
            {
                SingletonLogger.Instance.LogMessageToFile("No demo database in " + demoDir);
                return false;
            }
            string target = Path.Combine(Environment.GetFolderPath(isAllUser ? Environment.SpecialFolder.CommonApplicationData
                : Environment.SpecialFolder.ApplicationData), "Databases");
            Directory.CreateDirectory(target);
            string dataFile = Path.Combine(target, Path.GetFileName(mdf[0]));
            string logFile = Path.Combine(target, Path.GetFileName(ldf[0]));
            File.Copy(mdf[0], dataFile, true);
            File.Copy(ldf[0], logFile, true);

            using (SqlConnection connection = new SqlConnection("Data Source=(local)\\" + INSTANCE + ";Initial Catalog=master;Integrated Security=SSPI;Application Name=Prereq"))
            {
                connection.Open();
                SqlCommand command = new SqlCommand("EXEC sp_attach_db @dbname = @name, @filename1 = @data, @filename2 = @log", connection);
                command.Parameters.Add("@name", SqlDbType.NVarChar).Value = Path.GetFileNameWithoutExtension(dataFile);
                command.Parameters.Add("@data", SqlDbType.NVarChar).Value = dataFile;
                command.Parameters.Add("@log", SqlDbType.NVarChar).Value = logFile;
                command.ExecuteNonQuery();
            }
            return true;
        }
    }
}
