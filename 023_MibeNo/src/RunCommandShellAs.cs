/*
 * Starts AFWValidation.exe from an install folder under another Windows account through
 * CreateProcessWithLogonW, waits for it to exit and turns its exit code into a bool. Both public
 * methods follow the same sequence. They end any running AFWValidation processes, fill a
 * StartupInfo that keeps the window hidden and build a quoted command line. They then start the
 * process, wait with no timeout, read the exit code and close both handles. Exceptions are written
 * to AdminPanel.log, and in every case the path of logs/validate.log under the install folder is
 * passed to the caller's logger before its entry is closed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;

using Act.Framework;
using Act.Security.Cryptography;

using Logger = AdminLogger.Logger;

namespace MibeNo
{
    public class RunCommandShellAs
    {
        #region P/Invoke Calls
        // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dllproc/base/createprocesswithlogonw.asp
        [DllImport(@"C:\Windows\System32\advapi32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        static private extern bool CreateProcessWithLogonW(
            string principal,
            string authority,
            string password,
            LogonFlags logonFlags,
            string appName,
            string cmdLine,
            CreationFlags creationFlags,
            IntPtr environmentBlock,
            string currentDirectory,
            ref StartupInfo startupInfo,
            out ProcessInfo processInfo
            );

        /// <summary>
        /// Sequential Unicode layout that follows the Win32 STARTUPINFOW structure; the native call
        /// reads it by offset, so the fields must keep this order and cb must hold the marshalled
        /// size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct StartupInfo
        {
            public int    cb;
            public string reserved1;
            public IntPtr desktop;
            public string title;
            public uint   dwX;
            public uint   dwY;
            public uint   dwXSize;
            public uint   dwYSize;
            public uint   dwXCountChars;
            public uint   dwYCountChars;
            public uint   dwFillAttribute;
            public uint   dwFlags;
            public ushort wShowWindow;
            public short  reserved2;
            public int    reserved3;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }
        /// <summary>
        /// STARTUPINFO dwFlags bits; each one makes Windows honour the matching wShowWindow, size
        /// or position fields.
        /// </summary>
        static uint STARTF_USESHOWWINDOW = 0x00000001;
        static uint STARTF_USESIZE = 0x00000002;
        static uint STARTF_USEPOSITION = 0x00000004;

        /// <summary>
        /// Filled by CreateProcessWithLogonW with the new process and thread handles; the caller
        /// owns both and must close them with CloseHandle.
        /// </summary>
        struct ProcessInfo
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public uint   dwProcessId;
            public uint   dwThreadId;
        }

        [Flags]
        enum LogonFlags
        {
            /// <summary>
            /// LOGON_WITH_PROFILE loads the target user's profile before the process starts, and it
            /// is the only flag passed below.
            /// </summary>
            LOGON_WITH_PROFILE = 0x00000001,
            LOGON_NETCREDENTIALS_ONLY = 0x00000002
        }

        [Flags]
        enum CreationFlags
        {
            /// <summary>
            /// Both calls below pass 0 for creation flags, so the process starts with default
            /// creation settings.
            /// </summary>
            CREATE_SUSPENDED = 0x00000004,
            CREATE_NEW_CONSOLE = 0x00000010,
            CREATE_NEW_PROCESS_GROUP = 0x00000200,
            CREATE_UNICODE_ENVIRONMENT = 0x00000400,
            CREATE_SEPARATE_WOW_VDM = 0x00000800,
            CREATE_DEFAULT_ERROR_MODE = 0x04000000
        }
        #endregion

        #region WaitForSingleObject
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr h);

        /// <summary>
        /// Called with -1, the Win32 INFINITE value, so the calling thread blocks until the child
        /// process ends.
        /// </summary>
        [DllImport("kernel32")]
        static extern int WaitForSingleObject(IntPtr hHandle,
            // (DWORD)
        int dwMilliseconds);

        [DllImport("kernel32")]
        static extern int GetExitCodeProcess(
            IntPtr hHandle,        // handle to process
            ref int exitCode  // termination status
        );
        #endregion WaitForSingleObject

        /// <summary>
        /// Runs the validator with -VerifyDatabase for dbHost and dbName under the given domain
        /// account and returns true only when it exits with code 0. A failed launch or any other
        /// exception leaves the result false. actUsername and actPassword are URL-encoded,
        /// encrypted and base64-encoded before they go on the command line.
        /// </summary>
        public static bool RunDBVerification(String installPath, string domain, string username, string password, string dbHost, string dbName, string actUsername, string actPassword, Logger log)
        {
            Security c = new Security();
            bool ret = false;

            try
            {
                log.StartEntry("VerifyDatabaseFolders");

                // Ends every AFWValidation process that is already running before a new one is
                // started.
                Process[] process = Process.GetProcessesByName("AFWValidation");
                if (process != null)
                {
                    foreach (Process proc in process)
                        proc.Kill();
                }

                // Prepares the Security instance c, which the Encrypt calls below use.
                Act.Security.Cryptography.DebugHelper.InitDebugSession(ref c);

                // Base64 output has no spaces, so each encrypted value stays one unquoted token. A
                // null or empty actPassword is not encrypted and adds nothing after the final
                // space.
                actUsername = Convert.ToBase64String(c.Encrypt(HttpUtility.UrlEncode(actUsername), false));
                if (actPassword != null && actPassword != "")
                    actPassword = Convert.ToBase64String(c.Encrypt(HttpUtility.UrlEncode(actPassword), false));

                StartupInfo si = new StartupInfo();
                si.cb = Marshal.SizeOf(typeof(StartupInfo));
                si.title = "";
                si.dwX = 0;
                si.dwXSize = 0;
                // Puts the window at the bottom edge of the primary screen with zero size, and
                // wShowWindow 0 (SW_HIDE) hides it, so the validator shows no window.
                si.dwY = (uint)SystemInformation.PrimaryMonitorSize.Height;
                si.dwYSize = 0;
                si.dwFlags = STARTF_USESHOWWINDOW | STARTF_USESIZE | STARTF_USEPOSITION;
                si.wShowWindow = 0;

                ProcessInfo pi = new ProcessInfo();

                string path = Path.Combine(installPath, "AFWValidation.exe");

                StringBuilder arguments = new StringBuilder();
                // Resulting command line: "<path>" -VerifyDatabase "<dbHost>" "<dbName>" <user>
                // <password>. Host and name are quoted so spaces inside them survive, and the
                // leading space separates the arguments from the quoted executable path.
                arguments.Append(" -VerifyDatabase ");
                arguments.Append("\"");
                arguments.Append(dbHost);
                arguments.Append("\" ");

                arguments.Append("\"");
                arguments.Append(dbName);
                arguments.Append("\" ");

                arguments.Append(actUsername);
                arguments.Append(" ");
                arguments.Append(actPassword);

                // The executable path is passed as the application name and again, quoted, as the
                // first command-line token. The working directory is installPath. On failure the
                // last Win32 error is thrown and handled by the catch below.
                if (!CreateProcessWithLogonW(username, domain, password, LogonFlags.LOGON_WITH_PROFILE, path, "\"" + path + "\"" + arguments.ToString(), 0, IntPtr.Zero, installPath, ref si, out pi))
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                WaitForSingleObject(pi.hProcess, -1);
                int exitCode = 0;
                // Read only after the infinite wait, so the value is the process's final exit code
                // and not a still-running status.
                GetExitCodeProcess(pi.hProcess, ref exitCode);

                // Both handles from ProcessInfo are owned here and are closed once the exit code
                // has been read.
                CloseHandle(pi.hProcess);
                CloseHandle(pi.hThread);

                ret = (exitCode != 0 ? false : true);
            }
            catch (Exception e)
            {
                // Exceptions are written as their own entry to the shared AdminPanel.log, not to
                // the log parameter.
                AdminPanel.log.StartEntry("Exception");
                AdminPanel.log.AddLog(e.Message, "Message");
                AdminPanel.log.AddLog(e.StackTrace, "StackTrace");
                AdminPanel.log.EndEntry();
            }
            finally
            {
                // Runs on success and on failure alike, so the entry opened at the start is always
                // closed.
                log.InsertLogFile(Path.Combine(installPath, "logs/validate.log"));
                log.EndEntry();
            }
            return ret;
        }



        /// <summary>
        /// Same launch-and-wait sequence as RunDBVerification, but with -VerifyWebSite and the
        /// quoted installPath as the only argument, so no credentials are encrypted. Returns true
        /// only for exit code 0.
        /// </summary>
        public static bool RunWebSiteVerification(String installPath, string domain, string username, string password, Logger log)
        {
            bool ret = false;

            try
            {
                log.StartEntry("VerifyWebsiteFolders");

                Process[] process = Process.GetProcessesByName("AFWValidation");
                if (process != null)
                {
                    foreach (Process proc in process)
                        proc.Kill();
                }


                StartupInfo si = new StartupInfo();
                si.cb = Marshal.SizeOf(typeof(StartupInfo));
                si.title = "";
                si.dwX = 0;
                si.dwXSize = 0;
                si.dwY = (uint)SystemInformation.PrimaryMonitorSize.Height;
                si.dwYSize = 0;
                si.dwFlags = STARTF_USESHOWWINDOW | STARTF_USESIZE | STARTF_USEPOSITION;
                si.wShowWindow = 0;

                ProcessInfo pi = new ProcessInfo();

                string path = Path.Combine(installPath, "AFWValidation.exe");

                StringBuilder arguments = new StringBuilder();
                // Resulting command line: "<path>" -VerifyWebSite "<installPath>".
                arguments.Append(" -VerifyWebSite ");
                arguments.Append( "\"");
                arguments.Append( installPath );
                arguments.Append( "\"");

                if (!CreateProcessWithLogonW(username, domain, password, LogonFlags.LOGON_WITH_PROFILE, path, "\"" + path + "\"" + arguments.ToString(), 0, IntPtr.Zero, installPath, ref si, out pi))
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                WaitForSingleObject(pi.hProcess, -1);
                int exitCode = 0;
                GetExitCodeProcess(pi.hProcess, ref exitCode);

                CloseHandle(pi.hProcess);
                CloseHandle(pi.hThread);

                ret = (exitCode != 0 ? false : true);
            }
            catch (Exception e)
            {
                AdminPanel.log.StartEntry("Exception");
                AdminPanel.log.AddLog(e.Message, "Message");
                AdminPanel.log.AddLog(e.StackTrace, "StackTrace");
                AdminPanel.log.EndEntry();
            }
            finally
            {
                log.InsertLogFile(Path.Combine(installPath, "logs/validate.log"));
                log.EndEntry();
            }
            return ret;
        }



    }


}
