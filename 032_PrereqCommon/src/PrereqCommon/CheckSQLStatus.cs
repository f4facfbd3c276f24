/*
 * Runs the SQL status check from SQLMethods and records the result as a section in the INI output
 * file named by the outputFile parameter, also logging each section. A section is a blank line, a
 * [Name] header, then Status, Severity, DisplayMessage and Message keys. The AccessINI writer is
 * created before the check so every outcome can be written. The boolean result of the check is
 * returned to the task runner.
 */
using System;
using Prereq;
using System.Windows.Forms;

namespace PrereqCommon
{
    /// <summary>
    /// This SDI prereq task is used to check the status of the SQL instance
    /// </summary>
    [Serializable]
    [Prereq.PrereqTask("CheckSQLStatus", "This SDI Task is used to CheckSQLStatus.")]
    public class CheckSQLStatus : PrereqTask
    {
        /// <summary>
        /// Name, HostAssembly and TypeName are all set to the class name, and Name also becomes the
        /// INI section header that ExecuteTask writes.
        /// </summary>
        public CheckSQLStatus()
        {
            Name = "CheckSQLStatus";
            Description = "This SDI Task is used to Check the SQL Status";
            HostAssembly = "PrereqCommon";
            TypeName = "CheckSQLStatus";
            Prereq.SingletonLogger.Instance.LogMessageToFile("ctor: CheckSQLStatus()");
        }

        public override bool ExecuteTask()
        {
            Prereq.SingletonLogger.Instance.LogMessageToFile("CheckSQLStatus() Executetask()");
            SQLMethods status = new SQLMethods();
            bool check = false;

            // The default of 3 is overwritten below; if the Severity entry is null,
            // Convert.ToInt32 yields 0 rather than keeping 3.
            int sevInt = 3;
            string outputfile = Parameters["outputFile"].ToString();
            string msg = (string)this.Parameters["DisplayMessage"];
            string sku = Convert.ToString(Parameters["BuildType"]);
            string srcDir = Convert.ToString(Parameters["SrcDir"]);
            sevInt = Convert.ToInt32(Parameters["Severity"]);
            string editionToInstall = Convert.ToString(Parameters["BuildProduct"]);
            AccessINI iniAccess = null;
            try
            {

                iniAccess = new AccessINI();
            }
            catch (Exception ex)
            {
                Prereq.SingletonLogger.Instance.LogMessageToFile("AccessINI error");
            }

            try
            {
                Prereq.SingletonLogger.Instance.LogMessageToFile("calling CheckSQLStatus() from Executetask()");
                // check starts false, so if CheckSQLStatus throws, the exception section is
                // written below and then the else branch writes a second Fail section under the
                // same task name.
                check = status.CheckSQLStatus();
            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + msg;
                // A backslash is inserted before each CRLF in the exception text, so every line of
                // the stack trace except the last ends in a backslash inside the Message value.
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in SQLHelperMethods.CheckSQLStatus " + ex.ToString().Replace("\r\n", "\\\r\n");
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }

            // After the check exactly one of these two sections is written, and Success is written
            // only when CheckSQLStatus returned true.
            if (check)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Success";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + msg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=SQL Status Check Completed.";
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }
            else
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + msg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=SQL status check failed.";
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }

            // The value that chose the section is the one returned, so the INI file and the caller
            // agree on the outcome.
            return check;
        }
    }
}
