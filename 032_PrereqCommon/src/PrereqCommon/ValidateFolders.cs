/*
 * Checks that the product install directory and the SQL install directory each allow a
 * subdirectory to be created and removed, and that every fixed disk has at least 500,000,000 bytes
 * free. ExecuteTask runs the three checks in order regardless of earlier failures, and each failed
 * or throwing check appends its own Fail section to the INI output file. A single Success section
 * is appended only when all checks and the parameter reads passed, and the returned flag matches
 * whether it was written. Unlike the other tasks, these sections are not also sent to the log.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Prereq;

namespace PrereqCommon
{
    /// <summary>
    /// This SDI prereq task is used to check that the install folders are writable and that fixed disks have enough free space.
    /// </summary>
    [Serializable()]
    [Prereq.PrereqTask("ValidateFolders", "This task is used to check the permission to install and disk space of ACT install Dir and SQL Dir.")]
    public class ValidateFolders : PrereqTask
    {
        /// <summary>
        /// Constructor to initialize the PrereqTask
        /// </summary>
        public ValidateFolders()
        {
            // Name is also the INI section header for every section this task writes.
            Name = "ValidateFolders";
            Description = "This task is used to check for appropriate version of Internet Explorer installed.";
            HostAssembly = "PrereqCommon";
            TypeName = "ValidateFolders";
        }

        /// <summary>
        /// Overriden method called when task execution is invoked
        /// </summary>
        /// <returns></returns>
        public override bool ExecuteTask()
        {
            // Severity keeps its default of 3 if reading the parameters throws before the Severity
            // entry is reached; a null Severity entry converts to 0.
            int sevInt = 3;
            string dispmsg = string.Empty;
            string actInstallDir = string.Empty;
            string sqlInstallDir = string.Empty;
            string outputFile = string.Empty;
            AccessINI iniAccess = new AccessINI();
            // success starts true and is only ever cleared, so any single failing step makes the
            // whole task fail.
            bool success = true;
            bool bActDirPass = false;
            bool bSQLDirPass = false;
            bool bHDSpacePass = false;

            try
            {
                // The direct string casts throw InvalidCastException for values that are not
                // strings. outputFile is read last, so any earlier failure leaves it empty for the
                // exception section.
                actInstallDir = (string)this.Parameters["InstallDir"];
                sqlInstallDir = (string)this.Parameters["SQLInstallDir"];
                sevInt = Convert.ToInt32(this.Parameters["Severity"]);
                dispmsg = (string)this.Parameters["DisplayMessage"];
                outputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in validate folder: " + ex.ToString();
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }
            //validate folder


            try
            {
                bActDirPass = CanIWriteToFolder(actInstallDir);
            }
            catch (Exception ex)
            {
               string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in ValidateFolder: " + ex.ToString();
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }

            // This section is written whenever the check returned false, which includes a null or
            // empty InstallDir, because CanIWriteToFolder reports any exception as false.
            if (!bActDirPass)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Cannot write to Install Directory. ";
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }
            try
            {
                bSQLDirPass = CanIWriteToFolder(sqlInstallDir);
            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in SQL Install Folder: " + ex.ToString();
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }
            if (!bSQLDirPass)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                // Only this message includes the path of the directory that failed.
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Cannot write to SQL Install Directory: " + sqlInstallDir;
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }
            try
            {
                // GetHDSpace checks all fixed disks, not just the drives that hold the two install
                // directories.
                bHDSpacePass = GetHDSpace();
            }
            catch (Exception ex)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Exception in Checking the HD space: " + ex.ToString();
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }
            // A throw from the WMI query leaves bHDSpacePass false, so its exception section is
            // followed by this one.
            if(!bHDSpacePass)
            {
                string writeToFile = "";
                writeToFile = System.Environment.NewLine;
                writeToFile = writeToFile + System.Environment.NewLine + "[" + Name + "]";
                writeToFile = writeToFile + System.Environment.NewLine + "Status=Fail";
                writeToFile = writeToFile + System.Environment.NewLine + "Severity=" + sevInt.ToString();
                writeToFile = writeToFile + System.Environment.NewLine + "DisplayMessage=" + dispmsg;
                writeToFile = writeToFile + System.Environment.NewLine + "Message=Free disk space is below 500mb.";
                iniAccess.WriteToINIFile(writeToFile, outputFile);
                success = false;
            }

            //end of validate folder
            string writeToFile1 = "";
            writeToFile1 = System.Environment.NewLine;
            writeToFile1 = writeToFile1 + System.Environment.NewLine + "[" + Name + "]";
            writeToFile1 = writeToFile1 + System.Environment.NewLine + "Status=Success";
            writeToFile1 = writeToFile1 + System.Environment.NewLine + "Severity=" + sevInt.ToString();
            writeToFile1 = writeToFile1 + System.Environment.NewLine + "DisplayMessage=" ;
            writeToFile1 = writeToFile1 + System.Environment.NewLine + "Message=validate folder success.";
            // The Success section is built every time but appended only when no step cleared
            // success.
            if (success) iniAccess.WriteToINIFile(writeToFile1, outputFile);
            return success;
        }

        /// <summary>
        /// Method to check whether a subfolder can be created in and removed from the given folder
        /// </summary>
        /// <returns>If the folder is writable, true is returned. otherwise false is returned.</returns>
        public bool CanIWriteToFolder(string folderName)
        {
            // The probe creates ActInstTestDir under the folder and then deletes it. An exception
            // at either step, such as a null or empty path or no write access, becomes false.
            bool bSuccess = true;

            try
            {
                DirectoryInfo dirinfo = new DirectoryInfo(folderName);
                // If ActInstTestDir already exists, CreateSubdirectory does not fail. The
                // non-recursive Directory.Delete then throws when that directory is not empty, so
                // the folder is reported as not writable.
                dirinfo.CreateSubdirectory("ActInstTestDir");
                Directory.Delete(folderName + "\\" + "ActInstTestDir");
            }
            catch (Exception ex)
            {
                bSuccess = false;
            }
            

            return bSuccess;
        }
        /// <summary>
        /// Returns true only if no fixed disk is under the limit, so a machine with no fixed disks
        /// at all also gives true.
        /// </summary>
        public bool GetHDSpace()
        {
            bool bHdSpace = true;

            // Exceptions from the WMI query are not caught here; they reach the catch in
            // ExecuteTask.
            ManagementObjectSearcher queryObj = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk");

            foreach (ManagementObject currentObj in queryObj.Get())
            {
                // Removable, network and optical drives have other DriveType values and are
                // skipped.
                if (Convert.ToInt16(currentObj["DriveType"]) == 3) // Is this a Fixed Disk?
                {
                    // The limit is 500,000,000 bytes, about 477 MiB, and one fixed disk below it
                    // fails the whole check. For example, C: with 10 GB free and D: with
                    // 300,000,000 bytes free gives false. A null FreeSpace converts to 0 and so
                    // also fails.
                    if (Convert.ToInt64(currentObj["FreeSpace"]) < 500000000)
                    {
                        bHdSpace = false;
                    }
                }
            }
            

            return bHdSpace;
        }
    }
}
