/*
 * Checks whether the local operating system is supported by querying WMI's Win32_OperatingSystem
 * class, and appends a Pass or Fail section to an INI-style output file. ExecuteTask reads the
 * Severity and outputFile parameters, then for each returned OS object compares the major version
 * and the name before "|" against a fixed list, and calls CheckSP to test the service pack level.
 * Severity decides whether an unsupported OS makes the task return false. The section header in
 * every entry written is this.Name.
 */
using System;
using System.Management;
using Prereq;

namespace PrereqWeb
{
	[Serializable, PrereqTask("CheckSupportedOS", "This SDI Task is used to Check SupportedOS.")]
	public class CheckSupportedOS : PrereqTask
	{
		public CheckSupportedOS()
		{
			this.Name="CheckSupportedOS";

			this.Description="This SDI Task is used to check if the current OS is supported?";

			this.HostAssembly = "PrereqWeb";

			this.TypeName="CheckSupportedOS";

		}

		/// <summary>
		/// Implements Task Interface Execute method
		/// </summary>
		/// <returns>Bool</returns>
		public override bool ExecuteTask()
		{

			// Matched with == against the text before "|" in WMI's Name property, so case and
			// spacing must match exactly.
			string[] arrSupportedOS = new string[]{"Microsoft Windows XP Professional",
													  "Microsoft Windows Server 2003 Standard Edition",
													  "Microsoft Windows Server 2003 for Small Business Server",
													  "Microsoft Windows Server 2003 Enterprise Edition",
													  "Microsoft Windows Server 2003 Web Edition",
													  "Microsoft Windows Server 2003 R2 Enterprise Edition",
													  "Microsoft Windows Server 2003 R2 Standard Edition",
													  "Microsoft Windows Server 2003 R2 for Small Business Server"
												  };
			bool taskReturn = true;
			string currentOS = null;
			String messageDetails = null;
			bool isSupported = false;
			String verName="";
			// Stays 3 if reading the Severity parameter throws, because that exception is caught
			// below.
			int severityLevel = 3;
			string output = string.Empty;
			string servicePack = null;
			AccessINI accessINI = new AccessINI();
		    //Extracting parameters
			try
			{
				// If either read throws, a Fail section is written and the check still runs with
				// whatever values were set before the throw, so output may still be empty.
				severityLevel  = Convert.ToInt32(this.Parameters["Severity"]);
				output = this.Parameters["outputFile"].ToString();
			}
			catch(Exception ex)
			{
				string fileInfo = "";
				fileInfo=System.Environment.NewLine;
				fileInfo=fileInfo + System.Environment.NewLine + "["+this.Name+"]";
				fileInfo=fileInfo + System.Environment.NewLine + "Status=Fail";
				fileInfo=fileInfo + System.Environment.NewLine + "Severity="+severityLevel.ToString();
				fileInfo=fileInfo + System.Environment.NewLine + "DisplayMessage=" + messageDetails;
				fileInfo=fileInfo + System.Environment.NewLine + "Message=Exception ex: " + ex.ToString();
				accessINI.WriteToINIFile(fileInfo,output);
			}

			// Each iteration overwrites taskReturn and messageDetails, so when several instances
			// are returned the last one decides the result.
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem"));
			foreach (ManagementObject queryObj in searcher.Get())
			{
				// Objects whose OSType is not "18" skip all name and version checks and get only
				// the severity rule below.
				if(queryObj["OSType"].ToString()=="18")
				{
					messageDetails=queryObj["Caption"].ToString();
					currentOS=queryObj["Version"].ToString();
					// Only the major part of Version is compared, e.g. "5.2.3790" gives "5".
					currentOS=currentOS.Split('.')[0];
					if(currentOS=="5")
					{
						verName = queryObj["Name"].ToString();
						// Keeps only the caption before the first "|", which is the form the
						// supported list uses.
						verName=verName.Substring(0,verName.IndexOf("|"));
						// The loop does not break, so finding a match sets the flag and later
						// entries cannot clear it.
						for(int i=0; i< arrSupportedOS.Length; i++)
						{
							if(verName == arrSupportedOS[i])
							{
								isSupported =true;
							}
						}
						// The service pack is checked only for names already found in the list.
						if(isSupported)
						{
							servicePack = queryObj["ServicePackMajorVersion"].ToString();
							if(!CheckSP(verName,servicePack))
							{
								isSupported = false;
							}
						}
						if(!isSupported)
						{
							// Severity 1 makes an unsupported OS fatal; with any other value the
							// task still returns true.
							if(severityLevel == 1)
							{
								taskReturn = false;
							}
							else
							{
								taskReturn = true;
							}
						}
					}
					else
					{
							if(severityLevel == 1)
							{
								taskReturn = false;
							}
							else
							{
								taskReturn = true;
							}
					}

					// This runs after the branches above and overrides their result. A version
					// starting with "6" fails only when the caption contains "Vista™ Home", and
					// that failure ignores severityLevel. A later version passes.
					if(Convert.ToInt32(currentOS) >= 6)
					{
						if(messageDetails.Contains("Vista™ Home"))
						{
							taskReturn=false;
						}
						else
						{
							taskReturn=true;
						}
					}
				}
				else
				{
					if(severityLevel == 1)
					{
						taskReturn = false;
					}
					else
					{
						taskReturn = true;
					}
				}
			}

			// Write information to a logfile
			try
			{
				// With a severity other than 1, an unsupported OS also reaches this branch and is
				// logged as Pass.
				if(taskReturn ==true)
				{
					string fileInfo = "";
					fileInfo=System.Environment.NewLine;
					fileInfo=fileInfo + System.Environment.NewLine + "["+this.Name+"]";
					fileInfo=fileInfo + System.Environment.NewLine + "Status=Pass";
					fileInfo=fileInfo + System.Environment.NewLine + "Message=Installed OS: " + messageDetails;
					accessINI.WriteToINIFile(fileInfo,output);
				}
				else
				{
					string fileInfo = "";
					fileInfo=System.Environment.NewLine;
					fileInfo=fileInfo + System.Environment.NewLine + "["+this.Name+"]";
					fileInfo=fileInfo + System.Environment.NewLine + "Status=Fail";
					fileInfo=fileInfo + System.Environment.NewLine + "Severity="+severityLevel.ToString();
					// DisplayMessage and Message both use the caption read from WMI, which stays
					// null if no object had OSType "18".
					fileInfo=fileInfo + System.Environment.NewLine + "DisplayMessage=Unsupported OS installed: " + messageDetails;
					fileInfo=fileInfo + System.Environment.NewLine + "Message=" + messageDetails + " is not a supported operating system.";
					accessINI.WriteToINIFile(fileInfo,output);
				}
			}
			catch(Exception ex)
			{
				// The error entry goes through the same writer, so if that write throws as well
				// the exception leaves ExecuteTask.
				string fileInfo = "";
				fileInfo=System.Environment.NewLine;
				fileInfo=fileInfo + System.Environment.NewLine + "["+this.Name+"]";
				fileInfo=fileInfo + System.Environment.NewLine + "Status=Fail";
				fileInfo=fileInfo + System.Environment.NewLine + "Severity="+severityLevel.ToString();
				fileInfo=fileInfo + System.Environment.NewLine + "DisplayMessage=" + messageDetails;
				fileInfo=fileInfo + System.Environment.NewLine + "Message=Exception ex: " + ex.ToString();
				accessINI.WriteToINIFile(fileInfo,output);
			}
			return taskReturn;
		}

		/// <summary>
		/// Returns true only for one of the listed Server 2003 names with service pack 1 or later,
		/// or for XP Professional with service pack 2 or later; any other name returns false. For
		/// example, Server 2003 Web Edition with "0" gives false, and XP Professional with "2"
		/// gives true.
		/// </summary>
		public bool CheckSP(string osName, string spValue)
		{
			bool CheckSPReturn = false;
			if(osName == "Microsoft Windows Server 2003 Standard Edition" ||
				osName == "Microsoft Windows Server 2003 for Small Business Server" ||
				osName == "Microsoft Windows Server 2003 Enterprise Edition" ||
				osName == "Microsoft Windows Server 2003 Web Edition" ||
				osName == "Microsoft Windows Server 2003 R2 Enterprise Edition" ||
				osName == "Microsoft Windows Server 2003 R2 Standard Edition" ||
				osName == "Microsoft Windows Server 2003 R2 for Small Business Server")
			{
				// spValue comes from ServicePackMajorVersion as a string and is converted here
				// before the numeric comparison.
				if(Convert.ToInt32(spValue) >= 1)
				{
					CheckSPReturn = true;
				}
			}

			// XP needs service pack 2 or later, so a lower service pack value returns false.
			if(osName == "Microsoft Windows XP Professional" &&
				Convert.ToInt32(spValue) >= 2)
			{
				CheckSPReturn = true;
			}

			return CheckSPReturn;
		}
	}
}
