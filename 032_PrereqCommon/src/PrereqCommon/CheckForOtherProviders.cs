/*
 * Runs prerequisite checks before an installation and provides a helper class that fetches an
 * encrypted value from a local SQL Server instance and decrypts it. Each check class derives from
 * PrereqTask and sets its identity in its constructor. Its ExecuteTask reads settings from the
 * inherited Parameters collection, then probes WMI, the registry or a web service. It appends an
 * INI-style section of "[Name]", Status, Severity, DisplayMessage and Message lines to the file
 * named by the "outputFile" parameter through AccessINI.WriteToINIFile, and returns a bool to the
 * framework. The check classes share no state with each other; the only shared field is the static
 * connection in TempInstall.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;


using Prereq;
using System.ServiceProcess;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;

using Act.Security.Cryptography;

using System.IO;



namespace PrereqCommon
{
    /// <summary>
    /// Gets its result in three steps: it runs a helper executable and waits for it to exit, asks a
    /// stored procedure on a local named SQL Server instance for a hex string, then decrypts that
    /// string with the Security object that the constructor prepares.
    /// </summary>
    public class TempInstall
    {
        /// <summary>
        /// Static, so every TempInstall instance shares this one slot. Each call replaces it with a
        /// fresh connection, and overlapping calls from several threads would overwrite each
        /// other's connection.
        /// </summary>
        private static SqlConnection myConnection;
        /// <summary>
        /// Assigned by reference in the constructor. Decrypt is called on it later, so a call must
        /// not happen before construction has finished.
        /// </summary>
        private Act.Security.Cryptography.Security myUtil;

	    public TempInstall()
	    {
            // InitDebugSession fills myUtil through the ref argument. Without this step the
            // Decrypt call in CallSQLServerToGetPassword would have no object to work on.
            Act.Security.Cryptography.DebugHelper.InitDebugSession(ref this.myUtil);
	    }

        public string GetValue(string input)
        {
          // Hands the argument straight to the private helper and returns whatever it produces,
          // including the "SQLEXCEPTION" sentinel on failure.
          return CallSQLServerToGetPassword(input);
            
        }

        /// <summary>
        /// Returns either the decrypted text or the literal string "SQLEXCEPTION" when anything
        /// inside the try fails. Callers therefore have to compare the result against that sentinel
        /// instead of catching an exception.
        /// </summary>
        private string CallSQLServerToGetPassword(string userInput)
        {
            string DecryptData;
            int OutCount = 0;

            // The helper is started with the argument "e", with no window and no shell, from a
            // path relative to the current working directory. Start and WaitForExit sit outside
            // the try, so a missing executable raises an exception to the caller instead of
            // returning the sentinel.
            Process executeSQLSetup = new Process();
            executeSQLSetup.StartInfo.FileName = @".\ADC.exe";
            executeSQLSetup.StartInfo.CreateNoWindow = true;
            executeSQLSetup.StartInfo.UseShellExecute = false;
            executeSQLSetup.StartInfo.Arguments = "e";
            executeSQLSetup.Start();
            // Blocks until the helper has finished, so whatever it does is complete before the
            // connection below is opened.
            executeSQLSetup.WaitForExit();
            executeSQLSetup.Close();

            try
            {
                myConnection = new SqlConnection();
                // Uses SQL authentication against the master database of a named instance on the
                // local machine, with a 30-second connect timeout. Persist Security Info=False
                // keeps the password out of ConnectionString once the connection is open.
                myConnection.ConnectionString = "Persist Security Info=False;User ID=ACTACCESS;Pwd=<password>;database=master;server=(local)\\ACT7;Application Name=TempInstall;Connect Timeout=30;";

                myConnection.Open();
                // The batch declares an output variable, lets the stored procedure fill it, and
                // then selects it. That makes the value the first column of the only row, which is
                // exactly what ExecuteScalar returns.
                String command = "DECLARE @PTAAI nvarchar(128); EXEC dbo.sp_get_ptaai @PTAAI OUTPUT; SELECT @PTAAI;";
                SqlCommand cmd = new SqlCommand(command, myConnection);
                cmd.CommandType = CommandType.Text;
                cmd.Connection = myConnection;
                // A SQL NULL comes back as DBNull.Value, whose ToString is an empty string, so an
                // unset value reaches the hex decoder as empty text rather than throwing here.
                String ConnectionParameter = cmd.ExecuteScalar().ToString();
                
                
                //***********  This is the encrypted Password we need to decrypt ************
                string EncryptedData = ConnectionParameter.ToString();
                
                ////***********  Below we ReTranslate the encrypted hstring to byte array so we can decypt  ************ 
                byte[] s = Act.Security.Cryptography.HexEncoding.GetBytes(EncryptedData, ref OutCount);
                ////***********  Here we decrypt the password and return it to the Client"  ************ 
                DecryptData = this.myUtil.Decrypt(s,false);
                // The hex text has already been turned into bytes, with OutCount receiving the
                // count from the decoder, and decrypted with the flag false before the connection
                // is released. SqlConnection accepts repeated Close and Dispose calls, so the
                // second release in finally does no harm.
                myConnection.Close();
                myConnection.Dispose();
                return DecryptData.ToString();
            }
            catch (Exception e)
            {
                // The failure goes only to the console; this class writes no INI section of its
                // own.
                Console.WriteLine("Exception: " + e.ToString());
                myConnection.Close();
                myConnection.Dispose();
                // The finally block still runs after this return and releases the connection once
                // more.
                return "SQLEXCEPTION";
            }
            finally
            {
                // Runs on both the success path and the failure path, after the return value has
                // already been fixed.
                myConnection.Close();
                myConnection.Dispose();
            }

        }
    }

    #region "CheckForRAM"
    /// <summary>
    /// The attribute carries the same task name that the constructor assigns to Name.
    /// </summary>
    [PrereqTask( "CheckForRAM", "This SDI Task is used to check the RAM size")]
    public class CheckForRAM : PrereqTask
    {
        public CheckForRAM() 
            : base()
        {
            // Name also becomes the "[Name]" header of every section that this task writes.
            base.Name = "CheckForRAM";
            base.Description = "This Task is used to check the RAM size";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckForRAM";
        }


        /// <summary>
        /// TotalVisibleMemorySize from Win32_OperatingSystem is reported in kilobytes, so
        /// MinimumRAM must be given in kilobytes too. For example, 512 MB is "524288". The check
        /// passes only when installed memory is strictly greater than the minimum, so exactly
        /// 524288 KB fails.
        /// </summary>
        public override bool ExecuteTask()
        {
            bool updateStatus = true;
            string sMessage = string.Empty;

            long iMinimumRAM = 0; 
            int nSeverity = 1;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;
            AccessINI accessINI = new AccessINI();

            try
            {                
                // The parameter is cast to string before conversion, so a value of any other type
                // throws an InvalidCastException. A failure part-way through leaves the settings
                // that come after it at their defaults.
                iMinimumRAM = Convert.ToInt64((string)Parameters["MinimumRAM"]);
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sDisplayMessage = (string)Parameters["DisplayMessage"];
                sOutputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception ex)
            {
                // After logging the failure, execution continues with the defaults; with
                // MinimumRAM left at 0, any nonzero reading passes and a second section follows
                // this one.
                string temp = string.Empty;
                temp = System.Environment.NewLine;
                temp = System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=";
                temp = temp + System.Environment.NewLine + "Message=Exception in Check RAM task " + ex.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
            }

            long iInstalledRAM = 0;
            // Iterates every operating-system instance WMI returns and keeps the last reading; if
            // there are none, iInstalledRAM stays 0 and the check fails.
            ManagementObjectSearcher Query = new ManagementObjectSearcher( new SelectQuery( "Win32_OperatingSystem" ) );
            foreach (ManagementObject WniPART in Query.Get())
            {
                iInstalledRAM =  Convert.ToInt64(WniPART["TotalVisibleMemorySize"]);
            }
            // Worked example: 4194304 KB installed against a minimum of 524288 gives a Pass. Both
            // branches write the same Message text; only the Status line and the returned value
            // differ.
            if (iInstalledRAM > iMinimumRAM)
            {
                updateStatus = true;
                
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Pass";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=The Act! installer has detected that your system is below the recommended minimum of 512 MB of RAM. You may experience poor application performance running Act! on this computer.";
                accessINI.WriteToINIFile(temp, sOutputFile);
            }
            else
            {
                // Equal or smaller memory lands here and makes ExecuteTask return false.
                updateStatus = false;

                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=The Act! installer has detected that your system is below the recommended minimum of 512 MB of RAM. You may experience poor application performance running Act! on this computer.";
                accessINI.WriteToINIFile(temp, sOutputFile);
            }
            return updateStatus;
        }

    }
    #endregion

    #region "CheckForCPU"
    [PrereqTask( "CheckForCPU", "This SDI Task is used to Get the ProcessorSpeed.")]
    public class CheckForCPU : PrereqTask
    {
        public CheckForCPU()
            : base()
        {
            // Name becomes the section header in the output file.
            base.Name = "CheckForCPU";
            base.Description = "This SDI Task is used to check if ProcessorSpeed > 550?";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "GetProcessorSpeed";
        }


        /// <summary>
        /// Reads the "~MHz" value under the first processor's hardware description key and passes
        /// when it is greater than or equal to MinimumCPUSpeed. For example, a reading of 2400
        /// against "600" passes, and 500 fails.
        /// </summary>
        public override bool ExecuteTask()
        {
            bool myStatus = true;
            // Holds the registry value name and is also appended to the pass message, which
            // therefore reads like "speed is:2400 ~MHz".
            string registryPath = "~MHz";

            string sMinimumCPUSpeed = "";
            int nProcessorSpeed;
            int nSeverity = 3;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;
            AccessINI accessINI = new AccessINI();

            try
            {
                // Cast to string, so a parameter of another type throws here. The minimum is
                // converted to a number only later, inside the second try.
                sMinimumCPUSpeed = (string)Parameters["MinimumCPUSpeed"];
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sDisplayMessage = (string)Parameters["DisplayMessage"];
                sOutputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception e)
            {
                // After this section is written, the task goes on to the registry check using
                // whatever settings were read before the failure.
                string temp = string.Empty;
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=Exception in Check CPU task " + e.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
            }

            try
            {
                // OpenSubKey returns null when the key is absent, which makes GetValue throw. The
                // int cast throws when the value is missing or is not a DWORD. Both cases land in
                // the catch below.
                nProcessorSpeed = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0").GetValue(registryPath);
                
                // Convert.ToInt32 throws a FormatException for text that is not numeric, and the
                // outer catch handles it.
                if (nProcessorSpeed >= Convert.ToInt32(sMinimumCPUSpeed) )
                {
                    myStatus = true;

                    string temp = "";
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Pass";
                    // The pass section carries no Severity or DisplayMessage lines, unlike the
                    // fail section.
                    temp = temp + System.Environment.NewLine + "Message=User's machine processor speed is:" + nProcessorSpeed.ToString() + " " + registryPath;
                    accessINI.WriteToINIFile(temp, sOutputFile);

                }
                else
                {
                    myStatus = false;

                    string temp = string.Empty;
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Fail";
                    temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                    temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                    temp = temp + System.Environment.NewLine + "Message=The Act! installer has detected that your system is below the recommended minimum processor speed of 600 Mhz. You may experience poor application performance running Act! on this computer.";
                    accessINI.WriteToINIFile(temp, sOutputFile);

                }
            }
            catch (Exception e)
            {
                // Catches registry, cast and conversion failures alike and records them as a Fail
                // section.
                string temp = string.Empty;
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                // This line uses the key "CheckForCPU Ex" instead of "Message", so a reader
                // looking up Message finds none in this section.
                temp = temp + System.Environment.NewLine + "CheckForCPU Ex: " + e.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
            }
            return myStatus;
        }

    }
    #endregion "CheckForCPU"

    #region "CheckFforFIPSPolicy"
    [Serializable]
    [PrereqTask( "CheckForFIPSPolicy", "This SDI Task is used to Get the FIPS Policy information.")]
    public class CheckForFIPSPolicy : PrereqTask
    {
        public CheckForFIPSPolicy()
            : base()
        {
            // Name becomes the section header in the output file.
            base.Name = "CheckForFIPSPolicy";
            base.Description = "This SDI Task is used to check if FIPS Policy is disabled or not?";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckForFIPSPolicy";
        }


        /// <summary>
        /// Decides from the registry whether the FIPS algorithm policy is on. A value of 1 means
        /// enabled and fails the check; any other integer passes.
        /// </summary>
        public override bool ExecuteTask()
        {
            bool testResult = true;
            // Name of the DWORD on the Lsa key itself, which is read when the version string
            // contains no "6".
            string registryPathForXP = "FIPSAlgorithmPolicy";
            // Name of the DWORD on the FipsAlgorithmPolicy subkey, which is read when the version
            // string contains "6".
            string registryPathForVista = "Enabled";
            string registryPathCV = "CurrentVersion";
            string keyvalueCV = string.Empty;
            int keyvalueXP;
            int nSeverity = 3;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;
            AccessINI accessINI = new AccessINI();

            try
            {
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sOutputFile = Parameters["outputFile"].ToString();
                sDisplayMessage = (string)Parameters["DisplayMessage"];
            }
            catch (Exception ex)
            {
                // Parameter errors are logged, and the check then continues with the defaults for
                // Severity and DisplayMessage.
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Check for FIPS policy ex: " + ex.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
            }
            try
            {
                // get the current version registry value in order to know the OS type
                keyvalueCV = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion").GetValue(registryPathCV);

                //Check if OS is Windows Vista or later, if so read the policy from its own key
                if (keyvalueCV.IndexOf("6") != -1)
                {
                    // Any CurrentVersion string that contains the character "6" anywhere takes
                    // this branch; for example "6.1" reads the subkey, while "5.1" reads the Lsa
                    // value below. A missing key or value, or a value that is not a DWORD, throws
                    // and lands in the catch.
                    keyvalueXP = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Control\\Lsa\\FipsAlgorithmPolicy").GetValue(registryPathForVista);
                }
                else
                {
                    keyvalueXP = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Control\\Lsa").GetValue(registryPathForXP);
                }

                // For example, a value of 0 passes and a value of 1 fails; any other number also
                // passes.
                if (keyvalueXP != 1)
                {
                    testResult = true;
                    string temp = string.Empty;
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Pass";
                    accessINI.WriteToINIFile(temp, sOutputFile);
                }
                else
                {
                    testResult = false;
                   
                    string temp = "";
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Fail";
                    temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                    temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                    temp = temp + System.Environment.NewLine + "Message=Act! has detected that FIPS encryption is enabled. Please disable the FIPS encryption from Local Security Options within Administrative tools, and then restart the installation. Install will be cancelled.";
                    accessINI.WriteToINIFile(temp, sOutputFile);
                }
            }
            catch (Exception)
            {
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Pass";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=FIPS policy setting was not found; FIPS encryption is treated as disabled.";
                accessINI.WriteToINIFile(temp, sOutputFile);
            }
            return testResult;
        }
    }
    #endregion "CheckFforFIPSPolicy"

    #region "CheckIEVersion"
    [Serializable]
    [PrereqTask( "CheckIEVersion", "This task is used to check for appropriate version of Internet Explorer installed.")]
    public class CheckIEVersion : PrereqTask
    {
        public CheckIEVersion()
            : base()
        {
            // Name becomes the section header in the output file.
            base.Name = "CheckIEVersion";
            base.Description = "This task is used to check for appropriate version of Internet Explorer installed.";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckIEVersion";
        }


        /// <summary>
        /// Takes the first three characters of the Version value under the registry key and
        /// compares them with MinimumVersion ordinally, passing when the result is greater than or
        /// equal. For example, "8.0.7600" gives "8.0", which is at least "6.0".
        /// </summary>
        public override bool ExecuteTask()
        {
            const string registryPath = "Version";
            const string registryKey = "SOFTWARE\\Microsoft\\Internet Explorer";
            string sReturnValue = string.Empty;
            int nSeverity = 3;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;
            AccessINI accessINI = new AccessINI();


            try
            {
                // On failure the task writes a Fail section with an empty Message and continues to
                // the registry check below.
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sDisplayMessage = (string)Parameters["DisplayMessage"];
                sOutputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception)
            {
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=";
                accessINI.WriteToINIFile(temp, sOutputFile);
            }

            try
            {
                // OpenSubKey returns null for a missing key, so the GetValue call below throws and
                // the catch returns false.
                Microsoft.Win32.RegistryKey ret = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey);

                string sMinimumVersion = (string)Parameters["MinimumVersion"];
                // Substring(0, 3) throws when the stored version text is shorter than three
                // characters, and that case is also handled by the catch.
                sReturnValue = ret.GetValue(registryPath).ToString().Substring(0, 3);
                // Read again here, inside the guarded block, so a failure at this point is handled
                // by the catch below.
                sOutputFile = Parameters["outputFile"].ToString();
                // The comparison works on character codes, not numbers, so MinimumVersion must use
                // the same three-character form, such as "6.0".
                if (string.CompareOrdinal(sReturnValue, sMinimumVersion) >= 0)
                {
                    string temp = "";
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Pass";
                    temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                    temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                    temp = temp + System.Environment.NewLine + "Message=Internet Explorer installed version: " + sReturnValue;
                    accessINI.WriteToINIFile(temp, sOutputFile);
                    return true;
                }
                else
                {

                    string temp = "";
                    temp = System.Environment.NewLine;
                    temp = temp + System.Environment.NewLine + "[" + Name + "]";
                    temp = temp + System.Environment.NewLine + "Status=Fail";
                    temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                    temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                    temp = temp + System.Environment.NewLine + "Message=Microsoft Internet Explorer 6.0 or higher is required to continue with installation. Please download Internet Explorer from www.microsoft.com then restart this installation.";
                    accessINI.WriteToINIFile(temp, sOutputFile);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Covers a missing key, a missing value, short version text and parameter errors;
                // in every case the task returns false.
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=Exception in CheckIEVersion: " + ex.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
                return false;
            }
        }
    }
    #endregion "CheckIEVersion"

    #region "CheckOldACTInstalled"
    [Serializable]
    [PrereqTask( "CheckOldACTInstalled", "This task is used to check for for ACT! 3x - 6x.")]
    public class CheckOldACTInstalled : PrereqTask
    {
        public CheckOldACTInstalled()
            : base()
        {
            // Name becomes the section header in the output file.
            base.Name = "CheckOldACTInstalled";
            base.Description = "This task is if installed.";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckOldACTInstalled";
        }

        /// <summary>
        /// Opens a vendor InstalledApps key under HKLM and fails if any of four named values holds
        /// a non-empty string. When the key does not exist the task returns true and writes no
        /// section at all.
        /// </summary>
        public override bool ExecuteTask()
        {
            bool testStatus = true;
            Microsoft.Win32.RegistryKey retkey = null;
            
            int nSeverity = 2;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;
            AccessINI accessINI = new AccessINI();

            try
            {
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sDisplayMessage = (string)Parameters["DisplayMessage"];
                sOutputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception ex)
            {
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=Exception in CheckOldACTInstalled Task: " + ex.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
    
            }

            try
            {
                // OpenSubKey opens the key read-only and returns null instead of throwing when the
                // key is absent.
                retkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Symantec\\InstalledApps");

                if (retkey == null)
                {
                    testStatus = true;
                }
                else
                {

                    // A missing value reads as null. A value that exists but is not a string makes
                    // the cast throw, which sends control to the catch that writes a Fail section.
                    string ret30 = (string)retkey.GetValue("ACT30");
                    string ret40 = (string)retkey.GetValue("ACT40");
                    string ret50 = (string)retkey.GetValue("ACT50");
                    string ret60 = (string)retkey.GetValue("ACT60");

                    bool isInstalled30 = false;
                    bool isInstalled40 = false;
                    bool isInstalled50 = false;
                    bool isInstalled60 = false;

                    if (!string.IsNullOrEmpty(ret30))
                    {
                        isInstalled30 = true;
                    }
                    if (!string.IsNullOrEmpty(ret40))
                    {
                        isInstalled40 = true;
                    }

                    if (!string.IsNullOrEmpty(ret50))
                    {
                        isInstalled50 = true;
                    }
                    if (!string.IsNullOrEmpty(ret60))
                    {
                        isInstalled60 = true;
                    }


                    // Every value has already been read, so the key can be closed before the
                    // result sections are written.
                    retkey.Close();

                    // The non-short-circuit | only combines flags that are already computed, so it
                    // gives the same result as ||.
                    if (isInstalled30 | isInstalled40 | isInstalled50 | isInstalled60)
                    {
                        // For example, only ACT50 holding a path is enough to reach this branch.
                        testStatus = false;
                        string temp = "";
                        temp = System.Environment.NewLine;
                        temp = temp + System.Environment.NewLine + "[" + Name + "]";
                        temp = temp + System.Environment.NewLine + "Status=Fail";
                        temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                        temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                        temp = temp + System.Environment.NewLine + "Message=An ACT! 3x-6x installation has been detected. You may uninstall it or keep both versions of Act! on your machine.";
                        accessINI.WriteToINIFile(temp, sOutputFile);
                    }
                    else
                    {
                        string temp = "";
                        temp = System.Environment.NewLine;
                        temp = temp + System.Environment.NewLine + "[" + Name + "]";
                        temp = temp + System.Environment.NewLine + "Status=Pass";
                        temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                        temp = temp + System.Environment.NewLine + "Message=None of the ACT3/ACT4/ACT5/ACT6 is installed.";
                        accessINI.WriteToINIFile(temp, sOutputFile);
                    }
                }
            }
            catch (Exception ex)
            {
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                temp = temp + System.Environment.NewLine + "Message=Exception in CheckOldACTInstalled Task: " + ex.ToString();
                accessINI.WriteToINIFile(temp, sOutputFile);
    
            }

            return testStatus;
        }
    }
    #endregion "CheckOldACTInstalled"

    #region "CheckAndInstallUpdates"
    [Serializable]
    [PrereqTask( "CheckAndInstallUpdates", "This Prereq Task is used to check for last minute updates before installing Act!.")]
    public class CheckAndInstallUpdates : PrereqTask
    {
        public CheckAndInstallUpdates()
            : base()
        {
            base.Name = "CheckAndInstallUpdates";
            base.Description = "This Prereq Task is used to check for last minute updates before installing Act!.";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckAndInstallUpdates";
            // Logs through the shared SingletonLogger so that construction can be traced in its
            // log file.
            SingletonLogger.Instance.LogMessageToFile("Exit ctor: CheckAndInstallUpdates()");
        }

        /// <summary>
        /// Are we running in 64 bit mode?
        /// </summary>
        /// <returns></returns>
        public static bool Is64BitMode()
        {
            // IntPtr is 8 bytes only in a 64-bit process. A 32-bit process on 64-bit Windows
            // therefore returns false.
            return System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)) == 8;
        }
        /// <summary>
        /// Reads an update base URL from a config file in the roaming AppData folder and deletes
        /// that file. It then asks a web service whether an update exists, downloads the update if
        /// one is offered, and records the download path in HKLM. Every outcome writes a section; a
        /// download that is not needed or that completes returns true.
        /// </summary>
        public override bool ExecuteTask()
        {
            int nSeverity = 3;
            AccessINI accessINI = new AccessINI();
            // Read outside any try, so an exception here leaves ExecuteTask before any section has
            // been written.
            string outputFilePath = Parameters["outputFile"].ToString();
            bool updateAvailable;
            string updateDescription, version, oobUpdateURL, fileName, size;
            bool isCritical, isCriticalForCurrentUser;


            try
            {
                SingletonLogger.Instance.LogMessageToFile("Enter CheckAndInstallUpdates() ExecuteTask()");
                string configFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ActUpdate.config";
                XmlDocument XmlDoc = new XmlDocument();
                // Load throws when the file is missing or is not valid XML; the catch then writes
                // a Fail section and returns false.
                XmlDoc.Load(configFileName);

                // Takes the first UpdateUrl element anywhere in the document. If there is none,
                // the result is null and reading InnerText throws into the catch.
                XmlNode updateURLNode = XmlDoc.SelectSingleNode("//UpdateUrl");


                Prereq.PrereqCommon.ActUpdateHost.UpdateService service = new Prereq.PrereqCommon.ActUpdateHost.UpdateService();
                service.Url = updateURLNode.InnerText.ToString();
                // The service path is appended as is, so a base URL that ends in a slash gives a
                // double slash.
                service.Url = service.Url + "/ActUpdateWebService/ActUpdateWebService.asmx";
                // The config file is deleted straight after it is read, before the service call. A
                // later run fails at Load unless the file is written again.
                File.Delete(configFileName);

                // The service is queried with the ProductID parameter plus the suffix "Inst".
                string productID = Convert.ToString(Parameters["ProductID"]) + "Inst"; 
                // Application.ProductVersion is the version of the running application, and it is
                // sent as the current version.
                string productVersion = Application.ProductVersion.ToString();

                string productLanguage = Convert.ToString(Parameters["Language"]);

                // Fills seven out values; only oobUpdateURL is used after this call.
                updateAvailable = service.CheckForNewUpdate(productID, productVersion, productLanguage, true,
                    out oobUpdateURL, out version, out updateDescription, out fileName, out isCritical, out isCriticalForCurrentUser, out size);
            }
            catch (Exception e)
            {
                string temp = "";
                temp = System.Environment.NewLine;
                temp = temp + System.Environment.NewLine + "[" + Name + "]";
                temp = temp + System.Environment.NewLine + "Status=Fail";
                temp = temp + System.Environment.NewLine + "Severity=" + nSeverity;
                temp = temp + System.Environment.NewLine + "DisplayMessage=";
                temp = temp + System.Environment.NewLine + "Message=Encountered an error while checking for updates. " + e.Message;
                accessINI.WriteToINIFile(temp, outputFilePath);
                SingletonLogger.Instance.LogMessageToFile("Exception CheckAndInstallUpdates() ExecuteTask():" + e.ToString());

                // Returning here means code below this block only ever sees the out values after a
                // successful call.
                return false;
            }
            if (updateAvailable)
            {
                // The target is the AppData folder plus the part of the URL after its last slash;
                // for example "…/files/setup.exe" becomes "AppData\setup.exe". A URL with no slash
                // gives LastIndexOf -1, plus 1 is 0, so the whole URL is used as the file name.
                string outDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + oobUpdateURL.Substring(oobUpdateURL.LastIndexOf(@"/") + 1);

                //start downloading
                Prereq.PrereqCommon.Downloader fileDownloader = new Prereq.PrereqCommon.Downloader();
                if (fileDownloader.Download(oobUpdateURL, outDir))
                {
                    // A 64-bit process writes under Wow6432Node explicitly, which is where a
                    // 32-bit process's write to SOFTWARE is redirected. The download path
                    // therefore ends up in the same key either way. Opening HKLM for writing needs
                    // administrator rights, and these calls are outside any try.
                    if (Is64BitMode())
                    {
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node", true).CreateSubKey("ActInstallUpdate");
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\ActInstallUpdate", true).SetValue("DownloadPath", outDir, Microsoft.Win32.RegistryValueKind.String);
                    }
                    else
                    {
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true).CreateSubKey("ActInstallUpdate");
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ActInstallUpdate", true).SetValue("DownloadPath", outDir, Microsoft.Win32.RegistryValueKind.String);
                    }
                    string sResults = "";
                    sResults = System.Environment.NewLine;
                    sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                    // Both successful outcomes write Status=Success, not the Pass used by the
                    // other tasks.
                    sResults = sResults + System.Environment.NewLine + "Status=Success";
                    sResults = sResults + System.Environment.NewLine + "Severity=" + nSeverity;
                    sResults = sResults + System.Environment.NewLine + "Message=File downloaded successfully to: " + outDir;
                    accessINI.WriteToINIFile(sResults, outputFilePath);
                    SingletonLogger.Instance.LogMessageToFile("CheckAndInstallUpdates() ExecuteTask(): updateAvailable" + sResults);
                    return true;
                }
                else
                {
                    string sResults = "";
                    sResults = System.Environment.NewLine;
                    sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                    sResults = sResults + System.Environment.NewLine + "Status=Fail";
                    sResults = sResults + System.Environment.NewLine + "Severity=" + nSeverity;
                    sResults = sResults + System.Environment.NewLine + "DisplayMessage=";
                    // The downloader's own message is appended so that the section shows why the
                    // download failed.
                    sResults = sResults + System.Environment.NewLine + "Message=Encountered an error while trying to download the file. " + fileDownloader.GetMsg();
                    SingletonLogger.Instance.LogMessageToFile("CheckAndInstallUpdates() ExecuteTask(): updateAvailable download failed " + sResults);
                    accessINI.WriteToINIFile(sResults, outputFilePath);
                    return false;
                }
            }
            else
            {
                string sResults = "";
                sResults = System.Environment.NewLine;
                sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                sResults = sResults + System.Environment.NewLine + "Status=Success";
                sResults = sResults + System.Environment.NewLine + "Severity=" + nSeverity;
                sResults = sResults + System.Environment.NewLine + "DisplayMessage=";
                // No update available is treated as success, and the task returns true.
                sResults = sResults + System.Environment.NewLine + "Message=There is no update to download at this time";
                accessINI.WriteToINIFile(sResults, outputFilePath);
                SingletonLogger.Instance.LogMessageToFile("CheckAndInstallUpdates() ExecuteTask(): updateAvailable false " + sResults);
                return true;
            }
        }
    }
    #endregion

    #region "CheckSupportedOS"
    [Serializable]
    [PrereqTask( "CheckSupportedOS", "This SDI Task is used to Check SupportedOS.")]
    public class CheckSupportedOS : PrereqTask
    {
        public CheckSupportedOS()
            : base()
        {
            // Name becomes the section header in the output file.
            base.Name = "CheckSupportedOS";
            base.Description = "This SDI Task is used to check if the current OS is supported?";
            base.HostAssembly = "PrereqCommon";
            base.TypeName = "CheckSupportedOS";
        }


        /// <summary>
        /// Queries WMI for the operating system. NT-family systems (OSType 18) with major version 5
        /// pass only if their name matches the list exactly; major version 6 or higher always
        /// passes; every other case fails.
        /// </summary>
        public override bool ExecuteTask()
        {
            // Each entry must equal, character for character, the part of the WMI Name property
            // before its first "|".
            string[] supported6xOS = {"Microsoft Windows 2000 Server",
                                 "Microsoft Windows 2000 Professional",
                                 "Microsoft Windows 2000 Server Standard Edition",
                                 "Microsoft Windows 2000 Advanced Server",
                                 "Microsoft Windows XP Professional",
                                 "Microsoft Windows Server 2003 Standard Edition",
                                 "Microsoft Windows Server 2003 for Small Business Server",
                                 "Microsoft Windows XP Home Edition",
                                 "Microsoft Windows Server 2003 Enterprise Edition",
                                 "Microsoft Windows Server 2003 Web Edition",
                                 "Microsoft Windows Server 2003 R2 Enterprise Edition",
                                 "Microsoft Windows Server 2003 R2 Standard Edition",
                                 "Microsoft Windows Server 2003 R2 for Small Business Server"
                             };
            bool updateStatus = true;

            string sOS = null, sVersion = null;
            bool supportOS = false;
            string temp = "";
            int nSeverity = 3;
            string sDisplayMessage = string.Empty;
            string sOutputFile = string.Empty;

            try
            {
                nSeverity = Convert.ToInt32(Parameters["Severity"]);
                sDisplayMessage = (string)Parameters["DisplayMessage"];
                sOutputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception e)
            {
                // A parameter error is only printed to the console and writes no section; the
                // check carries on with the defaults.
                Console.WriteLine(e.ToString());
            }
            ManagementObjectSearcher MySearcher = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem"));
            foreach (ManagementObject managementObject in MySearcher.Get())
            {
                // In Win32_OperatingSystem, OSType 18 denotes the Windows NT family; any other
                // type sets the result to false.
                if (managementObject["OSType"].ToString() == "18")
                {
                    sOS = managementObject["Caption"].ToString();
                    sVersion = managementObject["Version"].ToString();
                    // Keeps only the major version; for example "5.1.2600" gives "5" and
                    // "6.1.7601" gives "6".
                    sVersion = sVersion.Split('.')[0];
                    if (sVersion == "5")
                    {
                        temp = managementObject["Name"].ToString();
                        // WMI Name holds several fields separated by "|", and only the first is
                        // compared. If there is no "|", IndexOf returns -1 and Substring throws.
                        temp = temp.Substring(0, temp.IndexOf("|"));
                        for (int i = 0; i < supported6xOS.Length; i++)
                        {
                            if (temp == supported6xOS[i])
                            {
                                supportOS = true;
                            }
                        }
                        if (supportOS == false)
                        {
                            updateStatus = false;
                        }
                    }
                    else
                    {
                        updateStatus = false;
                    }
                    // Runs after the branch above and overrides its false for major version 6 and
                    // higher; for example "10" converts to 10, which is at least 6, so the result
                    // is true.
                    if (Convert.ToInt32(sVersion) >= 6)
                    {
                        updateStatus = true;
                    }
                }
                else
                {
                    // With several instances, each one can overwrite the result of the one before.
                    // With no instances, updateStatus stays true and sOS stays null.
                    updateStatus = false;
                }
            }
            AccessINI accessINI = new AccessINI();
            try
            {

                if (updateStatus == true)
                {
                    string sResults = "";
                    sResults = System.Environment.NewLine;
                    sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                    sResults = sResults + System.Environment.NewLine + "Status=Pass";
                    // A null sOS is concatenated as an empty string.
                    sResults = sResults + System.Environment.NewLine + "Message=Installed OS: " + sOS;
                    accessINI.WriteToINIFile(sResults, sOutputFile);
                }
                else
                {
                    string sResults = "";
                    sResults = System.Environment.NewLine;
                    sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                    sResults = sResults + System.Environment.NewLine + "Status=Fail";
                    sResults = sResults + System.Environment.NewLine + "Severity=" + nSeverity;
                    sResults = sResults + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                    // The fail section always carries an empty Message line.
                    sResults = sResults + System.Environment.NewLine + "Message=";

                    accessINI.WriteToINIFile(sResults, sOutputFile);
                }
            }
            catch (Exception ex)
            {
                string sResults = "";
                sResults = System.Environment.NewLine;
                sResults = sResults + System.Environment.NewLine + "[" + Name + "]";
                sResults = sResults + System.Environment.NewLine + "Status=Fail";
                sResults = sResults + System.Environment.NewLine + "Severity=" + nSeverity;
                sResults = sResults + System.Environment.NewLine + "DisplayMessage=" + sDisplayMessage;
                sResults = sResults + System.Environment.NewLine + "Message=Exception ex: " + ex.ToString();
                accessINI.WriteToINIFile(sResults, sOutputFile);
            }
            // The value written to the file and the value returned come from the same
            // updateStatus.
            return updateStatus;
        }
    }
    #endregion

}
