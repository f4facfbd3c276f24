/*
 * Installs SQL Server Express through SQLMethods.PrepareAndInstallSQL when the SQLMethods state
 * calls for it. The source, SQL install and product install directories, the service account and
 * the collation come from the task parameters, and an empty account or collation falls back to a
 * built-in default. The outcome is written as an INI section to the file named by outputFile and
 * to the log, and the same flag is returned. Unlike the other tasks, the constructor does not log;
 * the exception and failure sections have an empty DisplayMessage key, and the success section has
 * none.
 */
using System;
using System.Windows.Forms;
using Prereq;
using System.Security.Cryptography;
using System.Management;
using PrereqCommon;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Web.Services;
using Microsoft.Win32;
using Act.Security.Cryptography;

namespace PrereqCommon
{
    /// <summary>
    /// This SDI prereq task is used to check for and install a SQL Express instance
    /// </summary>
    [Prereq.PrereqTask("InstallSQL", "This SDI Task is used to install SQL")]
    public class InstallSQL : PrereqTask
    {
        public InstallSQL()
        {
            Name = "InstallSQL";
            Description = "This SDI Task is used to Check And Install SQL Express 2008";
            HostAssembly = "PrereqCommon";
            TypeName = "InstallSQL";
        }
            
        public override bool ExecuteTask()
        {
            Prereq.SingletonLogger.Instance.LogMessageToFile("Inside InstallSQL.ExecuteTask");
            bool success = false;

            string srcDir = "";
            string sqlDir = "";
            string actInstallDir = "";
            string sqlAccount = "";
            string sqlCollation = "";
            Prereq.SingletonLogger.Instance.LogMessageToFile("Variables declared/instantiated.");
            int sevInt = 3;

            srcDir = Convert.ToString(Parameters["SrcDir"]);
            sqlDir = Convert.ToString(Parameters["SQLInstallPath"]);
            actInstallDir = Convert.ToString(Parameters["InstallPath"]);
            sevInt = Convert.ToInt32(Parameters["Severity"]);

            Prereq.SingletonLogger.Instance.LogMessageToFile("Params gathered.");
            Prereq.SingletonLogger.Instance.LogMessageToFile("SrcDir: " + srcDir);
            Prereq.SingletonLogger.Instance.LogMessageToFile("SQLDir: " + sqlDir);
            Prereq.SingletonLogger.Instance.LogMessageToFile("ACTDir: " + actInstallDir);
            Prereq.SingletonLogger.Instance.LogMessageToFile("sevInt: " + sevInt);

            // Only these two reads are guarded. If one throws, the failure is logged and whichever
            // value was not yet read stays empty, so the defaults below replace it.
            try
            {
                sqlAccount = Convert.ToString(Parameters["SQLAccount"]);
                sqlCollation = Convert.ToString(Parameters["SQLCollation"]);
            }
            catch(Exception ex)
            {
                Prereq.SingletonLogger.Instance.LogMessageToFile("Exception gathering SQLAccount and SQLCollation params: " + ex.ToString());
            }
            Prereq.SingletonLogger.Instance.LogMessageToFile("SQLCollation: " + sqlCollation);
            // Convert.ToString turns a null entry into an empty string, so a null SQLAccount goes
            // null -> "" -> NT AUTHORITY\SYSTEM; collation falls back to Latin1_General_CI_AS the
            // same way.
            if (sqlAccount == "")
            {
                sqlAccount = "NT AUTHORITY\\SYSTEM";
            }
            if (sqlCollation == "")
            {
                sqlCollation = "Latin1_General_CI_AS";
            }
            // outputFile is read with ToString outside any try, so a null entry throws here before
            // any section can be written.
            string outputfile = Parameters["outputFile"].ToString();
            AccessINI iniAccess = new AccessINI();
            SQLMethods sqlInstall = new SQLMethods();
            Prereq.SingletonLogger.Instance.LogMessageToFile("AccessINI and SQLHelperMethods objects created.");
            try
            {
                // The install runs only when the static SQLMethods.strSQLexe is empty or the new
                // instance has bUninstallOld or bCleanup set. Otherwise success stays false, and
                // the Failed section below is written without any install attempt.
                if( SQLMethods.strSQLexe.Equals(String.Empty) || sqlInstall.bUninstallOld || sqlInstall.bCleanup )
                {
                    Prereq.SingletonLogger.Instance.LogMessageToFile("Running PrepareAndInstallSQL...");
                    // The final argument is passed as false. A true result from this call is the
                    // only way success becomes true.
                    success = sqlInstall.PrepareAndInstallSQL(srcDir, sqlDir, actInstallDir, sqlAccount, sqlCollation, false );
                }

            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" ;
                // After this exception section is written, success is still false, so the Failed
                // section follows under the same task name.
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in SQLHelperMethods.PrepareAndInstallSQL: " + ex.ToString().Replace("\r\n", "\\\r\n");
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }


            if (success)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                // This section reports Status=Success; the failure section below uses
                // Status=Failed, while the exception section uses Fail.
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Success";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "Message=SQL Installed Successfully / Valid Instance Already ";
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }
            else
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Failed";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=";
                writeToFile = writeToFile + System.Environment.NewLine + "Message=SQL Install failed / An instance alreay exists / Server Flavor detected.";
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }

            return success;
        }
    }
}
