using System;
using System.DirectoryServices;
using System.Collections;
using System.Resources;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;

namespace MibeNo
{
	public class WebSiteFinder
	{
        private AdminPanel panel;
		/// <summary>
		/// These two hold the delegates of the last started listings so AsyncCallback can end each
		/// call on the instance that started it.
		/// </summary>
		private ListVirtualDirectories lvd;
        private ListVirtualServers lvs;
		/// <summary>
		/// Prefix, compared case-insensitively, that a virtual directory's Path must start with for
		/// the directory to be listed.
		/// </summary>
		private string installPath;
        private delegate void ListVirtualServers( AdminPanel.LoadVirtualServers loadFunc );
		private delegate void ListVirtualDirectories(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunc);
        private delegate void ErrorMessage( string text );
		internal const string VIRT_SERVER = "IIS://localhost/W3SVC";

        // the following are cpu architections reported by getNativeSystemInfo
        internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
        internal const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
        internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
        internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;
        /// <summary>
        /// Must match the native SYSTEM_INFO layout field for field, because GetNativeSystemInfo
        /// writes into it by reference; the IntPtr and UIntPtr fields take the size of the process.
        /// </summary>
        internal struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        };

        /// <summary>
        /// Unlike GetSystemInfo, this reports the machine's native architecture even to a 32-bit
        /// process running under WOW64.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);
		
				
        public WebSiteFinder(string path, AdminPanel adminPanel)
		{
			this.installPath = path;
            panel = adminPanel;
		}
		
		[System.Diagnostics.Conditional("DEBUG")]
		private void SetDebugPath()
		{
			this.installPath = @"C:\svnroot\ACTForWeb\Brametor\ACT";
		}
		
        /// <summary>
        /// Finds all the servers installed on the current server
        /// </summary>
        /// <param name="loadFunction">Call back function to load the virtual servers</param>
        public void FindServers(AdminPanel.LoadVirtualServers loadFunction)
        {
            this.lvs = new ListVirtualServers(this.ListServers);
            AsyncCallback lvsCallback = new AsyncCallback(AsyncCallback);
            this.lvs.BeginInvoke(loadFunction, lvsCallback, null);
        }
		
		/// <summary>
		/// Finds the virtual directories
		/// </summary>
        /// <param name="server">Web server to check for virtual directories</param>
        public void FindDirectories(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunction)
		{
			this.lvd = new ListVirtualDirectories(this.ListVirtualDirs);
			AsyncCallback lvdCallback = new AsyncCallback(AsyncCallback);			
			this.lvd.BeginInvoke(server, progBar, loadFunction, lvdCallback, null);
		}

        /// <summary>
        /// Walks the AD tree to list all installed web servers
        /// </summary>
        /// <param name="loadFunction">Call back function to send the web server names to</param>
        private void ListServers(AdminPanel.LoadVirtualServers loadFunction)
        {
            ArrayList servers = new ArrayList();
            DirectoryEntry de = new DirectoryEntry(VIRT_SERVER);

            // Only entries of schema class IIsWebServer, compared case-insensitively, are sites,
            // and Info and Filters are skipped by name. A site's child name is its key under
            // W3SVC, and its ServerComment is the display text.
            foreach (DirectoryEntry child in de.Children)
            {
                if ((child.SchemaClassName.ToLower().Equals("iiswebserver")) &&
                     (child.Name != "Info") && (child.Name != "Filters"))
                {
                    servers.Add(new ServerListItem(child.Properties["ServerComment"][0].ToString(), child.Name));
                }
            }
            // Called on the pool thread without marshalling, so the receiver must reach its
            // controls itself.
            loadFunction(((ServerListItem[])servers.ToArray(typeof(ServerListItem))));
        }
		
		/// <summary>
		/// Walks the AD tree to find the ACT virtual directories
		/// </summary>
        /// <param name="server">Web server to check for virtual directories</param>
        /// <param name="progBar">Call back function to update the progress bar</param>
        /// <param name="loadFunction">Call back function to add the virtual directories to the user interface</param>
        private void ListVirtualDirs(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunction)
		{
            // Ends as the Path of the last matching directory whose Path could be read, or empty
            // when none matched.
            string physPath = "";
            try
			{
				ArrayList vdirs = new ArrayList();
				DirectoryEntry de = new DirectoryEntry("IIS://localhost/W3SVC/" + server +"/Root");                
                // Progress is reported synchronously through the panel: 0 before the walk, then 1
                // for each child entry, whether it matches or not.
                panel.Invoke(progBar, 0);

                bool frameVersionGood = true;
                string badSiteName = "";
                string foundVersion = "";

                foreach (DirectoryEntry child in de.Children)
				{
                    this.panel.Invoke(progBar, 1);
                    
                    if (child.SchemaClassName == "IIsWebVirtualDir" && IsBrametorDir(child))
					{
                        // Verification runs on each matching directory until one fails; from then
                        // on frameVersionGood stays false and badSiteName keeps the name of the
                        // first failing directory.
                        if (frameVersionGood)
                        {
                            //only need to verify the framework version for 1 site,
                            frameVersionGood = VerifyFrameworkVersion(child, ref foundVersion);
                            badSiteName = child.Name;
                        }

                        vdirs.Add(child.Name);
                        
                        try
                        {
                            physPath = child.Properties["Path"][0].ToString();
                        }
                        catch (Exception)
                        {                            
                        }

					}
				}

                // Delivered before any version warning, so the list appears even when the
                // framework check fails.
                loadFunction(physPath, (string[])vdirs.ToArray(typeof(string)));

                if (!frameVersionGood)
                {
                    ResourceManager resMan = new ResourceManager("MibeNo.Strings", typeof(WebSiteFinder).Module.Assembly);
                    string version = "";

                    // IIS 7 and later get the WrongFrameworkVersion2 text; both texts are
                    // formatted with the site name and the version found.
                    if (GetIISMajorVersion() >= 7)
                    {
                        version = string.Format(resMan.GetString("WrongFrameworkVersion2"), badSiteName, foundVersion); 
                    }
                    else
                    {
                        version = string.Format(resMan.GetString("WrongFrameworkVersion"), badSiteName, foundVersion); 
                    }

                    // BeginInvoke lets the worker finish without waiting for the message to be
                    // dismissed.
                    panel.BeginInvoke(new ErrorMessage(panel.ShowInvalidVerionMessage), version);                    
                }
            }
			catch (Exception)
			{				
			}
		}			

        /// <summary>
        /// Checks to see if the requested virtual directory is for Brametor ACT!
        /// </summary>
        /// <param name="de">directory entry for the virtual directory</param>
        /// <returns>True if the virtual directory is for Brametor ACT!</returns>
        private bool IsBrametorDir(DirectoryEntry de)
        {
            bool isActDir = false;
            try
            {
                // Case-insensitive prefix match on the physical path, with three service
                // directories excluded by name; a directory without a readable Path throws into
                // the catch and counts as not matching.
                if (de.Properties["Path"][0].ToString().ToLower().StartsWith(this.installPath.ToLower()) &&
                    de.Name != "AFWValidationSrvc" && de.Name != "APFWOutlookSrvc" && de.Name != "APFWMailMergeSrvc")
                {
                    // The shared AdminPanel.WebSitePath is overwritten on each match, so it ends
                    // with the last matching directory checked.
                    isActDir = true;

                    //save off the website folder to uninstall it later
                    AdminPanel.WebSitePath = de.Properties["Path"][0].ToString(); 
                }
            }
            catch (Exception)
            {
            }
            return isActDir;            
        }

        private bool VerifyFrameworkVersion(DirectoryEntry de, ref String version)
        {
            PropertyValueCollection entries = de.Properties["ScriptMaps"];
            String executingVersion = Assembly.GetExecutingAssembly().ImageRuntimeVersion;

            AdminPanel.log.AddLog("Checking ScriptMaps...");
            AdminPanel.log.StartEntry("ScriptMaps");

            bool goodVersion = false;

            foreach (String entry in entries)
            {
                String art = "";

                // On 64-bit machines the search looks in Framework64, on others in Framework.
                if (Is64Bit()) { art = "64"; };

                if (entry.ToLower().Contains("framework" + art))
                {
                    // The offset skips the folder name, its backslash and the leading v. For
                    // ...\Framework\v4.0.30319\aspnet_isapi.dll, IndexOf lands on F, +11 lands on
                    // 4, and the 8 characters taken are 4.0.3031; for Framework64 the extra +2
                    // keeps the same alignment.
                    version = entry.Substring(entry.ToLower().IndexOf("framework" + art + "\\")+11+art.Length, 8); ;
                                                     
                    // Only the major version digit is checked. The first 4.x mapping ends the
                    // search, and version is left holding the last text extracted.
                    if (version.StartsWith("4") == true)
                    {
                        goodVersion = true;
                        break;
                    }                                                            
                }
            }

            AdminPanel.log.EndEntry();

            return goodVersion;
        }

        private int GetIISMajorVersion()
        {
            // Falls back to the OS major version when the INetStp key, or an integer MajorVersion
            // value in it, is missing.
            int majorVer = Environment.OSVersion.Version.Major;
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\INetStp");

            if (rkey != null)
            {
                try
                {
                    Object regValue = rkey.GetValue("MajorVersion");

                    if ((regValue != null) && (regValue is int))
                    {
                        majorVer = (int)regValue;
                    }
                }
                catch (Exception)
                {                    
                }
            }
            
            return majorVer;
        }

        public static bool Is64Bit()
        {

            SYSTEM_INFO info = new SYSTEM_INFO();
            GetNativeSystemInfo(ref info);

            // Both 64-bit architectures count as 64-bit; x86 and unknown return false.
            if (info.wProcessorArchitecture == WebSiteFinder.PROCESSOR_ARCHITECTURE_AMD64 || info.wProcessorArchitecture == WebSiteFinder.PROCESSOR_ARCHITECTURE_IA64)
            {                              
                return true;
            }
            else
            {
                return false;
            }
            
        }      	

        /// <summary>
        /// Shared by both listings. It ends whichever delegates have been started, and any
        /// exception rethrown by EndInvoke is discarded.
        /// </summary>
        private void AsyncCallback(IAsyncResult result)
		{
			try
			{
				if (this.lvd != null)
				{
					this.lvd.EndInvoke( result );
				}

				if (this.lvs != null)
				{
					this.lvs.EndInvoke(result);
				}
			}
			catch (Exception)
			{
				// A failed site listing leaves the list empty.
			}
		}
	}
}
