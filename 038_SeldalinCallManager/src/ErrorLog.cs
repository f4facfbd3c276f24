/*
 * Keeps a size-capped, per-user error log and masks phone numbers before they appear in log text.
 * LogError serialises writes within the process through one lock. It rolls the file over before
 * appending, and it swallows every exception, so logging never throws back to its caller.
 */
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager;

[StandardModule]
internal sealed class ErrorLog
{
    public const bool LogHistoryDecisions = false;

    private static readonly object writeLock = RuntimeHelpers.GetObjectValue(new object());

    /// <summary>
    /// Resolves to a per-user path such as %LOCALAPPDATA%\Seldalin\CallManager-errors.log.
    /// </summary>
    public static readonly string LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Seldalin", "CallManager-errors.log");

    /// <summary>
    /// Keeps only the digits and shows the last four, e.g. "(555) 010-4477" gives digits
    /// "5550104477" and then "***4477". Four digits or fewer give "***", and a null or empty input
    /// gives "(none)".
    /// </summary>
    public static string MaskNumber(string phone)
    {
        if (string.IsNullOrEmpty(phone))
        {
            return "(none)";
        }
        StringBuilder stringBuilder = new StringBuilder();
        foreach (char c in phone)
        {
            if (char.IsDigit(c))
            {
                stringBuilder.Append(c);
            }
        }
        string text = stringBuilder.ToString();
        return ((text.Length <= 4) ? "***" : "***" + text.Substring(text.Length - 4));
    }

    public static void NoteRequest(string method, Uri uri, int status, HttpResponseHeaders headers)
    {
    }

    /// <summary>
    /// Returns the first value of the header, or "?" when the headers are null, the header is
    /// absent, its value is null, or reading it throws.
    /// </summary>
    private static string HeaderOrMark(HttpResponseHeaders headers, string name)
    {
        try
        {
            if (headers != null && headers.TryGetValues(name, out var values))
            {
                return values.FirstOrDefault() ?? "?";
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
        return "?";
    }

    public static void LogError(string message, Exception ex = null)
    {
        try
        {
            string text = message;
            if (ex != null)
            {
                text += Environment.NewLine + ex.ToString();
            }
            // The lock only orders writers inside this process; it does not coordinate with
            // another process writing the same file.
            object lockObject = writeLock;
            ObjectFlowControl.CheckForSyncLockOnValueType(lockObject);
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                FileInfo fileInfo = new FileInfo(LogPath);
                // Once the file passes 1,048,576 bytes it becomes the ".old" file, and any earlier
                // ".old" is deleted first, so at most two log files exist at once.
                if (fileInfo.Exists && fileInfo.Length > 1048576)
                {
                    string oldLogPath = LogPath + ".old";
                    if (File.Exists(oldLogPath))
                    {
                        File.Delete(oldLogPath);
                    }
                    File.Move(LogPath, oldLogPath);
                }
                // Each entry is one line stamped with local time; a message that includes an
                // exception continues onto the following lines.
                File.AppendAllText(LogPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }
        catch (Exception ex2)
        {
            ProjectData.SetProjectError(ex2);
            ProjectData.ClearProjectError();
        }
    }
}
