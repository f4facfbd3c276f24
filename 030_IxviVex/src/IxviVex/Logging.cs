/*
 * Static logger that sends each message to up to four places: a main log file, a separate error
 * file, in-memory StringBuilders and the console. SetFilename fixes the file names and the
 * wildcard patterns used for cleanup, and must run before StartLogging unless a name is passed to
 * it. StartLogging opens the main writer and resets the buffers, the Write methods feed all
 * outputs, and EndLogging closes the writers and can delete old files. The error file is opened
 * lazily by WriteError, so errors reach disk once a filename is set, even without StartLogging.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace IxviVex { 
    public static class Logging
    {

        #region Properties
        /// <summary>
        /// Full path of the main log, set only by SetFilename; StartLogging reads it, so it must be
        /// non-null before that call.
        /// </summary>
        public static string Filename { get; private set; }
		private static string FilenameTemplate { get; set; }
		private static string ErrorFilename { get; set; }
        private static string ErrorFilenameTemplate { get; set; }
        /// <summary>
        /// Both writers use AutoFlush, so each write reaches disk at once; null means that output
        /// is not open.
        /// </summary>
        private static StreamWriter wtr = null, wtrError = null;
        public static bool WriteToConsole { get; set; } = false;
        public static bool VerboseLogging { get; set; } = false;
        public static bool? DefaultIncludeTimestamp { get; set; } = true;

        /// <summary>
        /// When false, text is still written to the file and console but not kept in CurrentLog.
        /// </summary>
        public static bool storeCurrentLog { get; set; } = true;
        public static bool storeErrorLog { get; set; } = true;

        public static StringBuilder CurrentLog { get; set; } = null;
		public static StringBuilder ErrorLog { get; set; } = null;
		public static StringBuilder VerboseLog { get; set; } = null;
		/// <summary>
		/// CRLF pairs become HTML breaks, e.g. "a\r\nb\r\n" gives "a &lt;br /&gt; b &lt;br /&gt; ";
		/// bare LF breaks are left as they are.
		/// </summary>
		public static string ErrorAsHTML { get
			{
				if (ErrorLog?.Length > 0)
					return ErrorLog.ToString().Replace("\r\n", " <br /> ");
				return "";
			}
		}
        /// <summary>
        /// Text written by Write since the last WriteLine; while it is non-blank, formatText adds
        /// no timestamp, so a line built from several Write calls gets only one stamp at its start.
        /// </summary>
        public static string currentLine { get; set; } = "";

        /// <summary>
        /// Becomes true only after StartLogging has created ErrorLog and an error was stored with
        /// storeErrorLog on.
        /// </summary>
        public static bool hasErrors
        {
            get { return ErrorLog != null && ErrorLog.Length > 0; }
        }
        /// <summary>
        /// Null until StartLogging runs; then true when the file did not exist or OverwriteFile was
        /// requested.
        /// </summary>
        public static bool? isNewFile { get; set; } = null;
		public static bool isLogging { get; set; } = false;
		#endregion

		#region Logging Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetFilename(string filename, bool DailyLogFiles = false, bool addTimestamp = true)
        {
            // Example: "logs\app.log" gives base "app", ext ".log", dir "logs"; a bare name gets
            // dir ".".
            var baseFilename = Path.GetFileNameWithoutExtension(filename);
            var ext = Path.GetExtension(filename);
            var dir = Path.GetDirectoryName(filename);
            if (string.IsNullOrEmpty(dir))
                dir = ".";
            var createDir = !Directory.Exists(dir);

            string dateString;
            if (addTimestamp)
            {
                // Daily mode gives the same name all day, so restarts on one day append to one
                // file; the full stamp gives a new file each second.
                if (!DailyLogFiles)
                    dateString = "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                else
                    dateString = "_" + DateTime.Now.ToString("yyyyMMdd");
            }
            else
                dateString = string.Empty;

			// Eight ? wildcards match both the 8-digit daily and the 14-digit stamp, e.g.
			// "app_????????*.log" matches the daily and the per-second names alike.
			FilenameTemplate = baseFilename + "_????????*" + ext;

			Filename = dir + @"\" + baseFilename + dateString + ext;
			ErrorFilename = dir + @"\" + baseFilename + dateString + "_ERROR.txt";
			ErrorFilenameTemplate = baseFilename + "_????????*_ERROR.txt";

			Console.WriteLine("SetFilename(): " + Filename);

			// The existence check above is made before the names are built, but the directory is
			// only created here, after the names are stored.
			if (createDir)
                Directory.CreateDirectory(dir);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void StartLogging(string fileName = null, bool OverwriteFile = false, int? CleanUpOlderThan = null)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
                SetFilename(fileName);
            // Fresh buffers on each start, so text from an earlier session is dropped here and not
            // in EndLogging.
            CurrentLog = new StringBuilder();
            ErrorLog = new StringBuilder();
            VerboseLog = new StringBuilder();

            var info = new FileInfo(Filename);
            var dir = info.DirectoryName;
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // Computed before the writer below creates the file, otherwise File.Exists would
            // always be true.
            isNewFile = (!File.Exists(Filename)) | OverwriteFile;

            // Ok to append
            wtr = new StreamWriter(Filename, !OverwriteFile);
            wtr.AutoFlush = true;

            isLogging = true;

            if (CleanUpOlderThan.HasValue)
                CleanupLogFiles(CleanUpOlderThan.Value);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EndLogging(int? CleanUpOlderThan = null)
        {
            // The buffers are kept, so CurrentLog and ErrorLog can still be read after logging
            // ends.
            if (wtr != null)
            {
                wtr.Close();
                wtr = null;
            }

            if (wtrError != null)
            {
                wtrError.Close();
                wtrError = null;
            }

            // Cleanup runs after the writers close, so the files just written are not held open
            // while the directory is scanned.
            if (CleanUpOlderThan.HasValue)
                CleanupLogFiles(CleanUpOlderThan.Value);

            isLogging = false;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CleanupLogFiles(int OlderThanDays)
        {
            RemoveLogFiles(Filename, FilenameTemplate, OlderThanDays);
			RemoveLogFiles(ErrorFilename, ErrorFilenameTemplate, OlderThanDays);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RemoveLogFiles(string currentLogFilename, string logFileNameTemplate, int OlderThanDays)
        {
            // Without a template (SetFilename never ran), there is no pattern to match, so nothing
            // is deleted.
            bool hasTemplate = !string.IsNullOrWhiteSpace(logFileNameTemplate);
            if (!hasTemplate)
                return;

            var c = new FileInfo(currentLogFilename);            
            var dir = c.DirectoryName;
            var d = new DirectoryInfo(dir);            
            var info = d.GetFiles(logFileNameTemplate, SearchOption.TopDirectoryOnly);
            // Files are judged by creation time in UTC; with OlderThanDays 0 every matching file
            // created before now qualifies, including the current one.
            var cutOffTime = DateTime.UtcNow.AddDays(-1 * OlderThanDays);

            var cnt = 0;
            foreach (var f in info)
            {
                if(f.CreationTimeUtc< cutOffTime)
                {
                    // A file that cannot be deleted, such as one still open, is skipped and not
                    // counted.
                    try
                    {
                        f.Delete();
                        cnt++;
                    }
                    catch { }
                }
            }
            if(cnt>0)
                WriteLine(string.Format("Cleanup logfiles, removed {0} file{1} that are older than one day: ", cnt, (cnt == 1 ? "" : "s" )));
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
		private static string formatText(string text, bool? timestamped)
		{
			// Mid-line continuation: returns the text unchanged so no timestamp lands inside a
			// line.
			if (!string.IsNullOrWhiteSpace(currentLine))
				return text;

			// A null timestamped defers to DefaultIncludeTimestamp; an explicit false always
			// suppresses the stamp.
			if (timestamped==true || (!timestamped.HasValue) && DefaultIncludeTimestamp == true)
			{
				var line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t";
				return line + text;
			}
			else return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteError(string text, bool? timestamped = null)
        {
            // Just so the error always get written to the log            
            // And optimize application flow by not having to initialize the logger beforehand issues
            if (wtrError==null && !string.IsNullOrWhiteSpace(ErrorFilename))
			{
                // Opened on first error, even without StartLogging, once SetFilename has set a
                // name. Like the main log, an existing file with this name is appended to.
                wtrError = new StreamWriter(ErrorFilename, true);
                wtrError.AutoFlush = true;
            }

			var a = formatText(text, timestamped);

			// ErrorLog, console and error file each receive the text as passed in.
			if (storeErrorLog && ErrorLog != null)
                ErrorLog.AppendLine(text);

			if (WriteToConsole)
				Console.Out.WriteLine("ERROR: " + text);

            if (wtrError != null)
                wtrError.WriteLine(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(string text, bool? timestamped = null, bool? isError = false, bool? isVerbose = false)
        {
			var a = formatText(text, timestamped);

			// Verbose text always reaches VerboseLog, but reaches the file only when
			// VerboseLogging is on; CurrentLog receives it either way.
			if(isVerbose==true)
				VerboseLog?.Append(a);

			if (wtr!=null && ((isVerbose != true) || VerboseLogging))
            {
                wtr.Write(a); 
                currentLine += a;
            }

            if (storeCurrentLog && CurrentLog != null)
                CurrentLog.Append(a); 
            
            // The error copy is sent through WriteError, so it also appears in the error file and
            // ErrorLog.
            if(isError==true)
                WriteError(text, timestamped);

            if (WriteToConsole)
                Console.Out.Write(text);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLine(string text, bool? timestamped = null, bool includeInCurrentLog = true, bool? isError = false, bool? isVerbose = false, bool? toConsole = null)
        {
			var a = formatText(text, timestamped);

			if (isVerbose == true)
				VerboseLog?.AppendLine(a);

			if (wtr!=null && ((isVerbose != true) || VerboseLogging))
            {
                wtr.WriteLine(a);
                currentLine = "";
            }

			if (storeCurrentLog && CurrentLog != null && includeInCurrentLog)
            { 
                CurrentLog.AppendLine(a);
            }

            if (isError == true)
                WriteError(text, timestamped);

            // toConsole null follows WriteToConsole, true forces console output, false suppresses
            // it even when WriteToConsole is set.
            if (toConsole != false && (WriteToConsole || toConsole == true))
                Console.Out.WriteLine(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLine() { WriteLine("", false); }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLine(Exception ex, bool timestamped = true)
        {
            // The message is stamped by default and, being formatted, goes to WriteError with its
            // stamp included.
            var msg = formatText(InnerExceptionMessage(ex), timestamped);
			if (wtr != null)
                wtr.WriteLine(msg);

            // The console copy below is the raw exception text without a stamp; WriteError may
            // also print it with an "ERROR: " prefix.
            bool writeToConsole = WriteToConsole;
			if (storeCurrentLog && CurrentLog != null)
				CurrentLog.AppendLine(msg);
			WriteError(msg);
            if (writeToConsole)
                Console.Out.WriteLine(InnerExceptionMessage(ex));
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Successful()
        {            
            WriteLine("Successful.", false);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Failed(Exception ex = null)
        {
            bool info = ex != null;

            // Written without a timestamp, like Successful, so it reads as the end of a preceding
            // line.
            if (info)
                WriteLine("Failed: " + InnerExceptionMessage(ex), false);
            else
                WriteLine("Failed.", false);
        }

        /// <summary>
        /// Returns the detailed exception messages of the exception and its inner exceptions
        /// </summary>
        /// <param name="ex">An instance of the <see cref="System.Exception"/> class.</param>
        /// <returns><c>string</c> of the <see cref="Exception"/> message of the <see cref="Exception"/> parameter, followed by the message of the <see cref="Exception.InnerException"/> message (and continue to recurse).</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string InnerExceptionMessage(Exception ex, bool includeExceptionTypes = true)
        {
            // Example: A wrapping B (InvalidOperationException) wrapping C (IOException) gives
            // "A", "B", then "System.IO.IOException: C"; the type prefix is added from the second
            // inner level down, not to the direct inner message.
            StringBuilder s = new StringBuilder();
            if (ex != null)
            {
                if (!string.IsNullOrWhiteSpace(ex.Message))
                    s.AppendLine(ex.Message);

                if (ex.InnerException != null)
                {
                    string exipm = InnerExceptionRecursive(ex.InnerException, includeExceptionTypes);
                    bool hasinexc = !String.IsNullOrWhiteSpace(exipm);
                    if (hasinexc) s.AppendLine(exipm);
                }
            }
            string res = s.ToString();
            return res;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string InnerExceptionRecursive(Exception ex, bool includeExceptionTypes = true)
        {
            StringBuilder s = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(ex.Message))
                s.AppendLine(ex.Message);

            if (ex != null && ex.InnerException != null)
            {
				// Each level returns its own message followed by everything below it, and the
				// result is appended after the current message.
				string inex = InnerExceptionRecursive(ex.InnerException);
				if (!string.IsNullOrWhiteSpace(inex))
				{
					if (includeExceptionTypes)
						s.AppendLine(ex.InnerException.GetType().ToString()
							+ ": " + inex);
					else
						s.AppendLine(inex ?? "");
				}
            }
            return s.ToString();
        }
	}
}
