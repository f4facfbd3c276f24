using System;
using System.Management;
using Microsoft.Win32;
using Prereq;

namespace PrereqWindows
{
    /// <summary>
    /// This class checks for the supported OS.
    /// </summary>
    [Serializable]
    [ Prereq.PrereqTaskAttribute("CheckSupportedOS", "This SDI Task is used to Check SupportedOS.")]
         public class CheckSupportedOS : Prereq.PrereqTask
    {
        /// <summary>
        /// This constructor defines the Name,Description and other members of the class.
        /// </summary>
        public CheckSupportedOS()
        {
            // Name of the task
            Name = "CheckSupportedOS";
            // Description of the task
            Description = "This SDI Task is used to check if the current OS is supported?";
            // Host assembly name that will execute this task
            HostAssembly = "Prereq.Common";
            // Type name of the host within specified host assembly
            TypeName = "CheckSupportedOS";
        }
        /// <summary>
        /// This method checks for the supported OS.
        /// </summary>
        /// <returns>True: On success | False: on failure</returns>
        public override bool ExecuteTask()
        {
            // These must match the caption text before '|' exactly, including case, because == is
            // an ordinal compare.
            string[] supportedOS = { "Microsoft Windows XP Home Edition", "Microsoft Windows XP Professional", 
                                "Microsoft Windows Server 2003 Standard Edition", "Microsoft Windows Server 2003 for Small Business Server", 
                                "Microsoft Windows Server 2003 Enterprise Edition","Microsoft Windows Server 2003 Web Edition",
                                "Microsoft Windows Server 2003 R2 Enterprise Edition","Microsoft Windows Server 2003 R2 Standard Edition",
                                "Microsoft Windows Server 2003 R2 for Small Business Server" };

            // Starts true, so a version 5 OS that is listed and has its service pack keeps the
            // pass.
            bool isSuccess = true;
            string osVersion = null;
            string osCaption = null;
            bool isSupported = false;
            string actvStr = "";
            // Stays 3, a non-required severity, if the Severity parameter cannot be read, so an
            // unsupported OS then passes.
            int severity = 3;
            string outputFile = String.Empty;
            string spValue = null;

            #region Reading Severity and outputFile

            AccessINI access = new AccessINI();
            try
            {
                severity = Convert.ToInt32(Parameters["Severity"]);
                outputFile = Parameters["outputFile"].ToString();
            }
            catch (Exception e)
            {
                // If outputFile was not read, it is still empty here when the failure is written.
                access.WriteToINIFile("\n", outputFile);
                access.WriteToINIFile("\n[" + Name + "]", outputFile);
                access.WriteToINIFile("\nStatus=Fail", outputFile);
                access.WriteToINIFile("\nSeverity=" + severity.ToString(), outputFile);
                access.WriteToINIFile("\nDisplayMessage=", outputFile);
                access.WriteToINIFile("\nMessage=Exception in CheckSupportedOS Task " + e.ToString(), outputFile);
            }
            #endregion
            //To get OS installation details
            ManagementObjectSearcher win = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem"));
            // Every returned instance overwrites isSuccess, osCaption and spValue, so the last one
            // decides the result.
            foreach (ManagementObject info in win.Get())
            {
                //Getting the OS type
                if (info["OSType"].ToString() == "18")
                {
                    //Getting the OS caption
                    osCaption = info["Caption"].ToString();

                    //Getting the OS version
                    osVersion = info["Version"].ToString();
                    // Only the major part before the first '.' is compared, so "5.1" and
                    // "5.2" both become "5" and "6.1" becomes "6".
                    osVersion = osVersion.Split('.')[0];
                    if (osVersion == "5")
                    {
                        //Getting the OS name
                        actvStr = info["Name"].ToString();
                        // The Name property holds the caption followed by '|' and the install
                        // paths; only the text before the first '|' is matched against the list.
                        actvStr = actvStr.Substring(0, actvStr.IndexOf("|"));

                        //Checking current OS is supported or not
                        for (int i = 0; i < supportedOS.Length; i++)
                        {
                            if (actvStr == supportedOS[i])
                            {
                                isSupported = true;
                            }
                        }
                        if (isSupported)
                        {
                            //Getting the OS service pack
                             spValue=info["ServicePackMajorVersion"].ToString();
                                // A listed OS still fails without the service pack that CheckSP
                                // requires for it.
                                if (!CheckSP(actvStr,spValue))
                                {
                                    isSupported = false;
                                }
                        }
                        if (!isSupported)
                        {
                            // Severity 1 marks the check as required; any other severity records a
                            // pass even for an unsupported OS.
                            if (severity == 1)
                            {
                                isSuccess = false;
                            }
                            else
                            {
                                isSuccess = true;
                            }
                        }
                    }
                    else
                    {
                        if (severity == 1)
                        {
                            isSuccess = false;
                        }
                        else
                        {
                            isSuccess = true;
                        }
                    }
                    // Runs after the version 5 and else branches, so a version 6 or later system always
                    // passes whatever severity set above.
                    if (Convert.ToInt32(osVersion) >= 6)
                    {

                        isSuccess = true;
                    }
                }
                else
                {
                    if (severity == 1)
                    {
                        isSuccess = false;
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }
            }
            
            //After execution status of the task should write in to respective task headed
            try
            {
                if (isSuccess)
                {
                    access.WriteToINIFile("\n", outputFile);
                    access.WriteToINIFile("\n[" + Name + "]", outputFile);
                    access.WriteToINIFile("\nStatus=Pass", outputFile);
                    access.WriteToINIFile("\nMessage=Installed OS: " + osCaption, outputFile);
                    // spValue is only read on a listed version 5 OS, so it is empty in the report
                    // in every other case.
                    access.WriteToINIFile("\nMessage=Installed SP: " + spValue, outputFile);
                    
                
                }
                else
                {
                    access.WriteToINIFile("\n", outputFile);
                    access.WriteToINIFile("\n[" + Name + "]", outputFile);
                    access.WriteToINIFile("\nStatus=Fail", outputFile);
                    access.WriteToINIFile("\nMessage=Unsupported OS installed: " + osCaption, outputFile);
                    access.WriteToINIFile("\nMessage=Installed SP: " + spValue, outputFile);
                }
            }
            catch (Exception e)
            {
                // Reached only if writing the result fails; it appends a second section with the
                // same name.
                access.WriteToINIFile("\n", outputFile);
                access.WriteToINIFile("\n[" + Name + "]", outputFile);
                access.WriteToINIFile("\nStatus=Fail", outputFile);
                access.WriteToINIFile("\nSeverity=" + severity.ToString(), outputFile);
                access.WriteToINIFile("\nDisplayMessage=", outputFile);
                access.WriteToINIFile("\nMessage=Exception in CheckSupportedOS Task " + e.ToString(), outputFile);
                access.WriteToINIFile("\nMessage=Installed SP: " + spValue, outputFile);

            }
            return isSuccess;
        }


        /// <summary>
        /// Returns true only for a listed Server 2003 edition with service pack 1 or later, or an
        /// XP edition with service pack 2 or later. Any other name returns false.
        /// </summary>
        public bool CheckSP(string osName, string spValue)
        {
            bool isSuccess = false;
            if (osName == "Microsoft Windows Server 2003 Standard Edition" || osName == "Microsoft Windows Server 2003 for Small Business Server" ||
                osName == "Microsoft Windows Server 2003 Enterprise Edition" || osName == "Microsoft Windows Server 2003 Web Edition" ||
                osName == "Microsoft Windows Server 2003 R2 Enterprise Edition" || osName == "Microsoft Windows Server 2003 R2 Standard Edition" ||
                osName == "Microsoft Windows Server 2003 R2 for Small Business Server")
            {
                // Convert.ToInt32 throws on a non-numeric value; for "2" it gives 2, which passes.
                if (Convert.ToInt32(spValue) >= 1)
                {
                    isSuccess = true;
                }
            }
            
            if (osName == "Microsoft Windows XP Professional" || osName == "Microsoft Windows XP Home Edition")
            {
                if (Convert.ToInt32(spValue) >= 2)
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }
    }

}
