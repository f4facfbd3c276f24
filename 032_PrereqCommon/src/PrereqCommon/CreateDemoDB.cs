/*
 * Creates and attaches the demo database through SQLMethods.CreateDemoDB, passing it the source
 * directory, install path, all-users flag, build type, locale and build product read from the task
 * parameters. The outcome is then written as a section to the INI output file and to the log. An
 * exception in the call is written as its own Fail section; the result is still false afterwards,
 * so a second Fail section follows it. The boolean result is returned to the task runner.
 */
using System;
using Prereq;
using System.Windows.Forms;

namespace PrereqCommon
{
    [Serializable]
    [Prereq.PrereqTask("CreateDemoDB", "This SDI Task is used to CreatedemoDB.")]
    public class CreateDemoDB : PrereqTask
    {
        public CreateDemoDB()
        {
            Name = "CreateDemoDB";
            Description = "This SDI Task is used to Create and attach DemoDB";
            HostAssembly = "PrereqCommon";
            TypeName = "CreateDemoDB";
            Prereq.SingletonLogger.Instance.LogMessageToFile("ctor: CreateDemoDB()");
        }

        public override bool ExecuteTask()
        {
            Prereq.SingletonLogger.Instance.LogMessageToFile("CreateDemoDB() ExecuteTask()");
            SQLMethods createdb = new SQLMethods();
            string sku = "";
            bool isAllUser = false;
            string locale = "";
            string srcDir = "";
            string actInstallDir = "";
            int sevInt = 3;
            string msg = (string)this.Parameters["DisplayMessage"];
            string outputfile = Parameters["outputFile"].ToString();

            actInstallDir = Convert.ToString(Parameters["InstallPath"]);
            sku = Convert.ToString(Parameters["BuildType"]);
            // Convert.ToBoolean turns a null entry into false. A string entry must read True or
            // False, in any case, or the conversion throws before any section is written.
            isAllUser = Convert.ToBoolean(Parameters["IsALLUser"]);
            srcDir = Convert.ToString(Parameters["SrcDir"]);
            locale = Convert.ToString(Parameters["Locale"]);
            // A null Severity entry converts to 0, which replaces the default of 3.
            sevInt = Convert.ToInt32(Parameters["Severity"]);
            string editionToInstall = Convert.ToString(Parameters["BuildProduct"]);



            bool result = false;
            // The writer is created outside the try, so a failure while constructing AccessINI
            // propagates out of ExecuteTask and nothing is written to the output file.
            AccessINI iniAccess = new AccessINI();
            try
            {
                Prereq.SingletonLogger.Instance.LogMessageToFile("calling CreateDemoDB() from ExecuteTask()");
                result = createdb.CreateDemoDB(srcDir,actInstallDir,isAllUser,sku,locale,editionToInstall);
            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + msg;
                // As in the other tasks' exception sections, a backslash is inserted before each
                // CRLF of the exception text.
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in SQLHelperMethods.CreateDemoDB " + ex.ToString().Replace("\r\n", "\\\r\n");
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }

            // The Pass and Fail sections here have no DisplayMessage key, unlike the exception
            // section above, and success is reported as Status=Pass.
            if (result)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Pass";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Creating and attaching DemoDB succeeded.";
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
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Creating and attaching DemoDB failed.";
                Prereq.SingletonLogger.Instance.LogMessageToFile(writeToFile);
                iniAccess.WriteToINIFile(writeToFile, outputfile);
            }

            // Returns false whenever the call threw or reported failure.
            return result;

        }
        
    }
}
