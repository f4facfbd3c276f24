using System;
using System.Collections;
using System.DirectoryServices;
using System.Resources;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;
using Microsoft.Win32;

namespace MibeNo
{
	public class WebSiteFinder
	{
		AdminPanel panel;
		ListVirtualDirectories lvd;
		ListVirtualServers lvs;
		/// <summary>
		/// Prefix that is compared, ignoring case, with each virtual directory's Path.
		/// </summary>
		string installPath = null;
		internal const string VIRT_SERVER = "IIS://localhost/W3SVC";
		[StructLayout(LayoutKind.Sequential)]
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

		[DllImport("kernel32.dll")]
		internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		[Conditional("DEBUG")]
		void SetDebugPath()
		{
			installPath = @"C:\svnroot\ACTForWeb\Brametor\ACT";
		}

		internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
		internal const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
		internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
		internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

		public WebSiteFinder(string path, AdminPanel adminPanel)
		{
			installPath = path;
			panel = adminPanel;
		}
		public void FindServers(AdminPanel.LoadVirtualServers loadFunction)
		{
			lvs = new ListVirtualServers(ListServers);
			AsyncCallback callback = new AsyncCallback(AsyncCallback);
			IAsyncResult result = lvs.BeginInvoke(loadFunction, callback, null);
		}

		public void FindDirectories(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunction)
		{
			lvd = new ListVirtualDirectories(ListVirtualDirs);
			AsyncCallback callback = new AsyncCallback(AsyncCallback);
			IAsyncResult result = lvd.BeginInvoke(server, progBar, loadFunction, callback, null);
		}

		private delegate void ListVirtualServers(AdminPanel.LoadVirtualServers loadFunc);
		private delegate void ListVirtualDirectories(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunc);
		private delegate void ErrorMessage(string text);
		/// <summary>
		/// Keeps children whose schema class is IIsWebServer, other than Info and Filters, and
		/// pairs each site's ServerComment with its name. loadFunction is called on this worker
		/// thread.
		/// </summary>
		private void ListServers(AdminPanel.LoadVirtualServers loadFunction)
		{
			ArrayList list = new ArrayList();
			DirectoryEntry root = new DirectoryEntry(VIRT_SERVER);
			foreach (DirectoryEntry de in root.Children)
			{
				if (de.SchemaClassName.ToLower().Equals("iiswebserver") && de.Name != "Info" && de.Name != "Filters")
					list.Add(new ServerListItem(de.Properties["ServerComment"][0].ToString(), de.Name));
			}
			loadFunction((ServerListItem[])list.ToArray(typeof(ServerListItem)));
		}

		/// <summary>
		/// Progress gets 0 once and then 1 for each child entry. Only matching virtual directories
		/// are listed, and the runtime check runs on each one until one fails, so firstDir names
		/// the first failing directory. physicalPath holds the Path of the last match, or stays
		/// empty. Any exception ends the scan without a message.
		/// </summary>
		private void ListVirtualDirs(string server, AdminPanel.ProgressBarCallBack progBar, AdminPanel.LoadVirtualDirectories loadFunction)
		{
			string physicalPath = "";
			try
			{
				ArrayList dirList = new ArrayList();
				DirectoryEntry root = new DirectoryEntry("IIS://localhost/W3SVC/" + server + "/Root");
				panel.Invoke(progBar, new Object[] { 0 });
				bool ok = true;
				string firstDir = "";
				string frameworkVersion = "";
				// Report back for only valid dirs. Otherwise no website is available..
				foreach (DirectoryEntry de in root.Children)
				{
					panel.Invoke(progBar, new Object[] { 1 });
					if (de.SchemaClassName == "IIsWebVirtualDir" && IsBrametorDir(de))
					{
						
						if (ok)
						{
							ok = VerifyFrameworkVersion(de, ref frameworkVersion);
							firstDir = de.Name;
						}
						dirList.Add(de.Name);
						try
						{
							physicalPath = de.Properties["Path"][0].ToString();
						}
						catch (Exception e)
						{
							// ignore
						}
					}
				}
				loadFunction(physicalPath,(string[])dirList.ToArray(typeof(string)));
				if (!ok)
				{
					ResourceManager rm = new ResourceManager( "MibeNo.Strings",typeof(WebSiteFinder).Module.Assembly );
					string text = "";
					// IIS 7 and later get a different message text. The message is queued with
					// BeginInvoke, so this worker does not wait for it.
					if (GetIISMajorVersion() >= 7)
						text = String.Format(rm.GetString("WrongFrameworkVersion2"), firstDir, frameworkVersion);
					else
						text = String.Format(rm.GetString("WrongFrameworkVersion"), firstDir, frameworkVersion);
					panel.BeginInvoke(new ErrorMessage(panel.ShowInvalidVerionMessage), new Object[] { text });
				}
			}
			catch (Exception e)
			{
				// ignore
			}
		}

		/// <summary>
		/// Shared by both finders: EndInvoke is tried on each delegate created so far, and any
		/// exception is ignored.
		/// </summary>
		private void AsyncCallback(IAsyncResult result)
		{
			try
			{
				if (lvd != null)
					lvd.EndInvoke(result);
				if (lvs != null)
					lvs.EndInvoke(result);
			}
			catch (Exception e)
			{
				// ignore
			}
		}


		/// <summary>
		/// A directory matches when its Path starts with installPath, ignoring case, and its name
		/// is none of the three service directories. A match also stores that path in
		/// AdminPanel.WebSitePath, and a missing Path counts as no match.
		/// </summary>
		private bool IsBrametorDir(DirectoryEntry de)
		{
			bool foundDir = false;
			try
			{
				if (de.Properties["Path"][0].ToString().ToLower().StartsWith(installPath.ToLower()))
				{
					if (de.Name != "AFWValidationSrvc" && de.Name != "APFWOutlookSrvc" && de.Name != "APFWMailMergeSrvc")
					{
						foundDir = true;
						AdminPanel.WebSitePath = de.Properties["Path"][0].ToString();
					}
				}
			}
			catch (Exception e)
			{
				// ignore
			}
			return foundDir;
		}
		/// <summary>
		/// Scans ScriptMaps for "framework", or "framework64" on 64-bit systems. For
		/// "...\Framework\v4.0.30319\aspnet_isapi.dll", offset 11 skips "framework\" (10
		/// characters) plus the "v", so version becomes "4.0.3031". A version starting with 4
		/// passes, and with "64" the offset grows by 2. version keeps the last value read even when
		/// the check fails.
		/// </summary>
		private bool VerifyFrameworkVersion(DirectoryEntry de, ref string version)
		{
			PropertyValueCollection pvc = de.Properties["ScriptMaps"];
			string frameworkVersion = System.Reflection.Assembly.GetExecutingAssembly().ImageRuntimeVersion;

            AdminPanel.log.AddLog("Checking ScriptMaps...");
            AdminPanel.log.StartEntry("ScriptMaps");
			// now find the version in scriptmaps -> *.asmx
			bool retVal = false;
			foreach (string v in pvc)
			{
				string is64bit = "";
				if (WebSiteFinder.Is64Bit())
					is64bit = "64";
				if (v.ToLower().Contains("framework" + is64bit))
				{
					version = v.Substring(v.ToLower().IndexOf("framework" + is64bit + "\\") + 11 + is64bit.Length, 8);
					if (version.StartsWith("4"))
					{
						retVal = true;
						break;
					}
				}
			}

            AdminPanel.log.EndEntry();
			
			return retVal;
		}
		/// <summary>
		/// Starts from the OS major version and uses the INetStp MajorVersion registry value
		/// instead when it exists and reads back as an int.
		/// </summary>
		private int GetIISMajorVersion()
		{
			int major = Environment.OSVersion.Version.Major;
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\INetStp");
			if (key != null)
			{
				try
				{
					object regObj = key.GetValue("MajorVersion");
					if ((regObj is int))
						major = (int)regObj;
				}
				catch(Exception e)
				{
					// Ignore as something is wrong.
				}
			}

			return major;
		}

		#region

		/// <summary>
		/// GetNativeSystemInfo reports the machine's real architecture even for a 32-bit process,
		/// so AMD64 and IA64 both count as 64-bit.
		/// </summary>
		public static bool Is64Bit()
		{
			SYSTEM_INFO systemInfo = new SYSTEM_INFO();
			GetNativeSystemInfo(ref systemInfo);

			if (systemInfo.wProcessorArchitecture == MibeNo.WebSiteFinder.PROCESSOR_ARCHITECTURE_AMD64 ||
				systemInfo.wProcessorArchitecture == MibeNo.WebSiteFinder.PROCESSOR_ARCHITECTURE_IA64)
			{
				return true;
			}

			return false;
		}

		#endregion
	}
}
