/*
 * Wraps one logged-on Act framework session and offers helpers around it. A constructor either
 * logs on itself or takes a framework that is already logged on. initialiseMembers then builds the
 * database wrapper and the entity collection wrappers, hands each wrapper this object, and stores
 * the object in the static instance. Instance methods read actfwk for folders, phone masks, pick
 * lists and calendar delegations. The many static methods are self-contained string, date, number
 * and file-name helpers. The static date bounds are set once by the static constructor and read by
 * parseDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using Act.Framework;
using Act.Framework.Phones;
using Act.Framework.Users;
using Act.Framework.Activities;
using Act.Framework.PickLists;
using Act.Framework.CalendarDelegates;
using Act.Framework.SupplementalFiles;

using Act.Shared.Collections;
using Act.Shared;

using Reflection = IxviVex.Reflection;

using Act.Web.Framework.DataEntry;
using Act.Shared.Extensions;
using Act.Web.Framework.Tools;

namespace IxviVex
{
    /// <summary>
    /// Holds one session; the public collection fields below are filled by initialiseMembers while
    /// a constructor runs.
    /// </summary>
    public class ActLibrary
    {
        /// <summary>
        /// Static and shared by the whole process: every constructor overwrites it, so it points at
        /// the most recently constructed ActLibrary.
        /// </summary>
        public static ActLibrary instance { get; set; }

        #region Variables

        /// <summary>
        /// Public and static, so any caller can read or change this 450 limit for every instance at
        /// once.
        /// </summary>
        public static int MaximumCharacterFieldLength = 450;

        /// <summary>
        /// Wraps one line of text in a paragraph; FormatHTMLDetails fills {0} with each escaped
        /// line.
        /// </summary>
        public static string htmlLineTemplate = @"<p style=""MARGIN: 0cm 0cm 10pt"">{0}</p>";

        /// <summary>
        /// Session used by every instance member; a constructor sets it before initialiseMembers
        /// reads it.
        /// </summary>
        public Act.Framework.ActFramework actfwk;
        public Assembly Plugin;
        public ActDatabase actDB;
        /// <summary>
        /// These entity wrappers are all rebuilt by initialiseMembers and receive this ActLibrary,
        /// so they reach the session through it.
        /// </summary>
        public Activities Activities;
        public Companies Companies;
        public Contacts Contacts;
        public Groups Groups;
        public Histories Histories;
        public MutableEntities MutableEntities;
        public Opportunities Opportunities;
        public PickLists PickLists;
        public Relationships Relationships;
        public Teams Teams;
        public Users Users;

        /// <summary>
        /// Static bounds set by the static constructor; parseDate compares parsed years with
        /// actMinDate.Year.
        /// </summary>
        public static DateTime actMinDate, actMaxDate, actSmallDateMin;

        #endregion

        /// <summary>
        /// Logs on before building members, so a failed logon throws and leaves no members
        /// initialised. A blank or whitespace host falls back to a fixed default string, and a null
        /// password becomes empty.
        /// </summary>
        public ActLibrary(string _DatabaseName, string _DatabaseHost, string _Username, string _Password, bool _SurpressVersionChecks = false)
        {
            actfwk = new ActFramework();

            if (string.IsNullOrWhiteSpace(_DatabaseHost))
                _DatabaseHost = "DATABASE_HOST";

            if (_Password == null)
                _Password = string.Empty;

            // With checks suppressed, LogOn is invoked by name through the Reflection helper with
            // eleven arguments: an empty string after the password, five true flags and LogonTrack
            // value 2.
            if (!_SurpressVersionChecks)
                actfwk.LogOn(_Username, _Password, _DatabaseHost, _DatabaseName);
            else
                Reflection.invokeMethod(actfwk, "LogOn", new Object[] { _Username, _Password, "", _DatabaseHost, _DatabaseName, true, true, true, true, true, (LogonTrack)2 });

            // Runs after logon, so the members are built around a framework that is already logged
            // on.
            initialiseMembers();
        }

        /// <summary>
        /// Wraps a framework that is already logged on (a web page's session framework).
        /// </summary>
        public ActLibrary(ActFramework _ActFramework)
        {
            // Set before initialiseMembers, so the wrappers built there can already find this
            // object through instance; initialiseMembers sets it again at the end.
            instance = this;
            actfwk = _ActFramework;
            initialiseMembers();
        }

        /// <summary>
        /// Builds the database wrapper and one wrapper per entity kind around the current actfwk;
        /// calling it again replaces every wrapper with a fresh one.
        /// </summary>
        private void initialiseMembers()
        {
            // The cast picks the Assembly constructor overload that takes a
            // System.Reflection.Assembly, here given null.
            Plugin = new Assembly((System.Reflection.Assembly)null);
            actDB = new ActDatabase(actfwk);
            this.Activities = new Activities(this);
            this.Companies = new Companies(this);
            this.Contacts = new Contacts(this);
            this.Groups = new Groups(this);
            this.Histories = new Histories(this);
            this.MutableEntities = new MutableEntities(this);
            this.Opportunities = new Opportunities(this);
            this.PickLists = new PickLists(this); // done to clear the picklists for caching
            this.Relationships = new Relationships(this);
            this.Teams = new Teams(this);
            this.Users = new Users(this);

            // Done last, so on the logon path the static instance changes only once all members
            // exist.
            instance = this;
        }


        #region Functions

        /// <summary>
        /// Never returns false: a missing or logged-off framework throws NotLoggedOnException, so
        /// this acts as a guard rather than a test.
        /// </summary>
        public bool isLoggedIn()
        {
            if (actfwk == null || !actfwk.IsLoggedOn)
                throw new NotLoggedOnException();
            else
                return true;
        }


        /// <summary>
        /// Starts from the process's current directory. Unless it already ends in \wwwroot, two
        /// parent steps are appended as text, e.g. C:\a\b\c becomes C:\a\b\c\..\.., which the file
        /// system resolves to C:\a. An empty path is returned as is.
        /// </summary>
        public static string getExecutingPath()
        {
            string path = Directory.GetCurrentDirectory();
            if (!string.IsNullOrEmpty(path) && !path.EndsWith(@"\wwwroot"))
                path = path + @"\..\..";

            return path;
        }


        /// <summary>
        /// Reads the WorkDir value under HKEY_LOCAL_MACHINE through the WOW64 helper; a missing or
        /// blank value falls back to a fixed default string. The result always ends with a
        /// backslash, so callers append names directly, e.g. a WorkDir of C:\X gives C:\X\.
        /// </summary>
        public string installpath
        {
            get
            {
                string ret = WOW64.RegGetValue(WOW64.RegHive.HKEY_LOCAL_MACHINE, WOW64.RegView.Default, @"Software\Actด\Actด Today", "WorkDir") as string;
                if (string.IsNullOrWhiteSpace(ret))
                    ret = "INSTALL_PATH";

                string strNewPath = (ret.EndsWith(@"\") ? ret : ret + @"\");
                if (string.IsNullOrEmpty(strNewPath))
                {
                    ret = getExecutingPath();
                    strNewPath = (ret.EndsWith(@"\") ? ret : ret + @"\");
                }
                return strNewPath;
            }
        }

        /// <summary>
        /// These folders are built by plain concatenation with databasepath, adding no separator in
        /// front of the folder name.
        /// </summary>
        public string layoutpath { get { return databasepath + @"LAYOUTS\"; } }
        public string reportpath { get { return databasepath + @"REPORTS\"; } }
        public string templatepath { get { return databasepath + @"TEMPLATES\"; } }
        public string dashboardpath { get { return databasepath + @"DASHBOARDS\"; } }
        public string attachmentpath { get { return databasepath + @"ATTACHMENTS\"; } }

        /// <summary>
        /// The folder of the database's supplemental files
        /// </summary>
        public string databasepath
        {
            get
            {
                // Taken from the supplemental file manager's workgroup, so it needs a live
                // framework; the cast throws InvalidCastException if the workgroup is not a
                // Workgroup.
                return ((Workgroup)actfwk.SupplementalFileManager.Workgroup).Path;
            }
        }

        /// <summary>
        /// SUBFOLDER is placed right after FILES with no separator, so it has to bring its own
        /// leading backslash: an empty value gives &lt;db&gt;FILES\ and \Quotes gives
        /// &lt;db&gt;FILES\Quotes\.
        /// </summary>
        public string GetDatabaseFilesFolder(string SUBFOLDER)
        {
            return String.Format(@"{0}FILES{1}\", databasepath, SUBFOLDER);
        }

        /// <summary>
        /// Built on installpath, which already ends with a backslash.
        /// </summary>
        public string PluginsFolder
        {
            get { return String.Format(@"{0}Plugins\", installpath); }
        }

        /// <summary>
        /// Static, so it works without a session; the file goes in an ACT4WEB folder under the
        /// current user's roaming application data, which is created on first use.
        /// </summary>
        public static string getAppDataFileName(string filename)
        {
            string appdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = string.Format(@"{0}\ACT4WEB\", appdatapath);

            if (!Directory.Exists(path)) //this will attempt to map the path, and will fail if it cannot create this folder
                Directory.CreateDirectory(path);

            return string.Format(@"{0}{1}", path, filename);
        }

        /// <summary>
        /// Uses FILES directly under the database folder; GetDatabaseFilesFolder builds subfolders
        /// of it.
        /// </summary>
        public string getDBFilesFileName(string filename)
        {
            return String.Format(@"{0}FILES\{1}", databasepath, filename);
        }

        public string getTemplateFileName(string filename)
        {
            return String.Format(@"{0}{1}", templatepath, filename);
        }

        public string getReportFileName(string filename)
        {
            return String.Format(@"{0}{1}", reportpath, filename);
        }

        public string getAttachmentsFileName(string filename)
        {
            return String.Format(@"{0}{1}", attachmentpath, filename);
        }

        /// <summary>
        /// Splitting on every invalid file-name character and joining the pieces deletes those
        /// characters, e.g. a/b:c.txt becomes abc.txt before the temp folder is prefixed.
        /// </summary>
        public static string getTempFileName(string filename)
        {
            string _strippedname = string.Join("", filename.Split(Path.GetInvalidFileNameChars()));
            return String.Format(@"{0}{1}", Path.GetTempPath(), _strippedname);
        }

        /// <summary>
        /// Returns the path of the exact file when it exists. Otherwise it looks for files whose names start
        /// the same way, so "Quote.docx" searches for "Quote*.docx" and a name without a dot
        /// searches for "Name*.*". It returns the last match after sorting by modified date, or
        /// null when nothing matches.
        /// </summary>
        public string getTemplateFileName(string filename, bool checkstartswith)
        {
            string _temp = string.Format(@"{0}{1}", templatepath, filename);

            if (File.Exists(_temp))
                return _temp;

            // The star goes just before the last dot, so Quote.docx becomes Quote*.docx; with no
            // dot the pattern is Name*.*.
            int idx = filename.LastIndexOf('.');
            string searchString = (idx > -1 && idx < filename.Length) ? filename.Insert(idx, "*") : filename + "*.*";
            DirectoryInfo mydir = new DirectoryInfo(templatepath);
            // Only the template folder itself is searched; the pattern also matches names that
            // merely start with the stem, e.g. Quote_v2.docx.
            FileInfo[] foundFiles = mydir.GetFiles(searchString, SearchOption.TopDirectoryOnly);

            if (foundFiles.Length == 0)
                return null;

            List<FileInfo> fileList = new List<FileInfo>(foundFiles);
            // Sorting uses SortFileInfo_ByModifiedDate, and the last element after that sort is
            // the one returned.
            fileList.Sort(new SortFileInfo_ByModifiedDate());
            return fileList[fileList.Count - 1].FullName;

        }

        /// <summary>
        /// Plugin and tool files are resolved under the install folder, not the database folder.
        /// </summary>
        public string getPluginsFileName(string filename)
        {
            return String.Format(@"{0}Plugins\{1}", installpath, filename);
        }

        public string getToolsFileName(string filename)
        {
            return String.Format(@"{0}Tools\{1}", installpath, filename);
        }


        /// <summary>
        /// Invalid file-name characters are removed as in getTempFileName before the name is
        /// appended to the current user's desktop folder.
        /// </summary>
        public string getDesktopFileName(string filename)
        {
            var _strippedname = string.Join("", filename.Split(Path.GetInvalidFileNameChars()));

            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + @"\" + _strippedname;
        }

        /// <summary>
        /// Keeps only the digits, then groups them by count. Eleven digits become 2-3-3-3, e.g.
        /// 12345678901 gives 12 345 678 901, and ten digits become 4-3-3, e.g. 0123456789 gives
        /// 0123 456 789. Any other count returns the original input untouched, spaces and symbols
        /// included; null or empty gives an empty string.
        /// </summary>
        public static string Format_Phone(string PHONE)
        {
            if (string.IsNullOrEmpty(PHONE))
                return "";

            string number = PHONE;

            StringBuilder retStr = new StringBuilder();
            for (int i = 0; i < number.Length; i++)
            {
                char letter = number[i];
                if (Char.IsDigit(letter))
                    retStr.Append(letter);
            }
            number = retStr.ToString();

            if (!string.IsNullOrEmpty(number) && number.Length == 11)
            {
                string ret = "" +
                        number.Substring(0, 2) + " " +
                        number.Substring(2, 3) + " " +
                        number.Substring(5, 3) + " " +
                        number.Substring(8);
                return ret;
            }

            if (string.IsNullOrEmpty(number) || number.Length != 10)
                return PHONE;

            return number.Substring(0, 4) + " " +
                    number.Substring(4, 3) + " " +
                    number.Substring(7, 3);

        }


        /// <summary>
        /// Looks up the country code and default mask through the framework's PhoneManager, with an
        /// empty name defaulting to Australia. Leading spaces are trimmed. With removeCountryCode,
        /// a number that starts with the code's digits loses them, e.g. code 61 turns 61212345678
        /// into 212345678. The untouched rawNumber is passed alongside the trimmed number, and a
        /// null rawNumber throws.
        /// </summary>
        public Act.Framework.Phones.PhoneNumber formatPhone(string rawNumber, string countryName, bool removeCountryCode)
        {
            int countryCode;
            Act.Framework.Phones.Mask mask;
            string number;
            Act.Framework.Phones.PhoneManager pm = actfwk.PhoneManager;

            if (string.IsNullOrEmpty(countryName))
            {
                countryName = "Australia";
            }

            countryCode = pm.GetCountryCodeFromCountry(countryName);
            mask = new Act.Framework.Phones.Mask();
            mask = pm.GetDefaultMask(countryName, true);
            number = rawNumber.TrimStart(new char[] { ' ' });
            if (removeCountryCode)
                if (number.StartsWith(countryCode.ToString()))
                    number = number.Substring(countryCode.ToString().Length);
            Act.Framework.Phones.PhoneNumber newPhone = new Act.Framework.Phones.PhoneNumber(number, rawNumber, mask, countryCode);
            return newPhone;
        }

        /// <summary>
        /// Same steps as formatPhone but starts from a numeric code. Blank text gives 61, and other
        /// text goes through Convert.ToInt16, which throws for non-numeric text or values outside
        /// the Int16 range; the country is then looked up from the code.
        /// </summary>
        public Act.Framework.Phones.PhoneNumber formatPhoneNumber(string rawNumber, string countryCodeString, bool removeCountryCode)
        {
            Act.Framework.Phones.PhoneManager pm;
            int countryCode;
            string country;
            Act.Framework.Phones.Mask mask;
            string number;

            pm = actfwk.PhoneManager;
            countryCode = !string.IsNullOrWhiteSpace(countryCodeString) ? Convert.ToInt16(countryCodeString) : 61;
            country = pm.GetCountryFromCountryCode(countryCode);

            mask = new Act.Framework.Phones.Mask();
            mask = pm.GetDefaultMask(country, true);
            number = rawNumber.TrimStart(new char[] { ' ' });

            if (removeCountryCode)
                if (number.StartsWith(countryCode.ToString()))
                    number = number.Substring(countryCode.ToString().Length);

            Act.Framework.Phones.PhoneNumber newPhoneNumber = new Act.Framework.Phones.PhoneNumber(number, rawNumber, mask, countryCode);
            return newPhoneNumber;
        }


        /// <summary>
        /// Moves one calendar day at a time and counts only weekdays. Forward, a step landing on
        /// Saturday jumps two more days and one landing on Sunday jumps one more, both reaching
        /// Monday, so Friday plus 1 gives Monday. Backward, Saturday steps one more and Sunday two
        /// more, both reaching Friday. Zero returns STARTDATE unchanged, even on a weekend.
        /// </summary>
        public static DateTime AddBusinessDays(DateTime STARTDATE, int ADD_DAYS)
        {
            DateTime startDate = STARTDATE;
            int t, added_days = 0;
            if (ADD_DAYS < 0) // add days backwards
                while (added_days > ADD_DAYS)
                {
                    startDate = startDate.AddDays(-1);
                    if (startDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        startDate = startDate.AddDays(-1);
                    }
                    else if (startDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        startDate = startDate.AddDays(-2);
                    }
                    added_days--;
                }
            else
            {
                for (t = 0; t < ADD_DAYS; t++)
                {
                    startDate = startDate.AddDays(1);
                    if (startDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        startDate = startDate.AddDays(2);
                    }
                    else if (startDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        startDate = startDate.AddDays(1);
                    }
                }
            }
            return startDate;
        }

        /// <summary>
        /// parses a ACT Duration string into a timespan
        /// </summary>
        /// <param name="DURATION_STRING"></param>
        /// <returns></returns>
        public static TimeSpan ParseDuration(string DURATION_STRING)
        {
            // Delegates to the Act library's activity duration parser, so the accepted formats are
            // the ones it supports.
            return ActivityDateTimeUtilities.ParseDurationString(DURATION_STRING);
        }

        /// <summary>
        /// converts a duration in the form of a timespan to a friendly string
        /// </summary>
        /// <param name="DURATION"></param>
        /// <returns></returns>
        public string Time_ToString(TimeSpan DURATION)
        {
            return ActivityDateTimeUtilities.DurationString(DURATION, false);
        }

        /// <summary>
        /// Tries each listed pattern under en-AU culture, allowing white space; any parse failure
        /// returns null instead of throwing. A year below actMinDate's year keeps only its last two
        /// digits behind a 20 prefix, e.g. 1023 becomes 2023.
        /// </summary>
        public DateTime? parseDate(string dateStr)
        {
            try
            {
                IFormatProvider culture = new CultureInfo("en-AU", true);
                string[] formats = {"dd-MM-yyyy", "ddMMMyyyy", "d-M-yyyy", "dd/MM/yyyy", "ddMMMyy",
                                    "d/M/yyyy", "dd MMM yyyy", "d.M.yyyy", "ddMMM", "ddMM", "ddmm" };
                DateTime d = DateTime.ParseExact(dateStr, formats, culture, DateTimeStyles.AllowWhiteSpaces);
                if (d.Year < actMinDate.Year)
                {
                    int y = Convert.ToInt32("20" + d.Year.ToString().Substring(2));
                    d = d.AddYears(y - d.Year);
                }
                return d;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// With a format, only that exact pattern is tried under the current culture; with a null
        /// or empty format, DateTime.Parse applies the current culture's general rules. The year
        /// adjustment and null-on-failure work as in the other overload.
        /// </summary>
        public DateTime? parseDate(string dateStr, string dateFormat)
        {
            try
            {
                string[] formats = { dateFormat };
                DateTime d = (!string.IsNullOrEmpty(dateFormat)) ? DateTime.ParseExact(dateStr, formats, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces) : DateTime.Parse(dateStr);
                if (d.Year < actMinDate.Year)
                {
                    int y = Convert.ToInt32("20" + d.Year.ToString().Substring(2));
                    d = d.AddYears(y - d.Year);
                }
                return d;
            }
            catch
            {
                return null;
            }
        }
                       
        /// <summary>
        /// Accepts 12- and 24-hour forms with or without a colon, e.g. 09:30 or 0930. The patterns
        /// hold no date, so the result carries today's date and only its time part comes from the
        /// input.
        /// </summary>
        public DateTime? parseTime(string dateStr)
        {
            try
            {
                IFormatProvider culture = new CultureInfo("en-AU", true);
                string[] formats = {"h:mm", "hmm", "HH:mm", "HHmm"};
                DateTime t = DateTime.ParseExact(dateStr, formats, culture, DateTimeStyles.AllowWhiteSpaces);
                return t;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// calculate the difference between two dates in decimal units of 1 month
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        /// <returns>decimal representing difference in months</returns>
        public static double ReturnDiffereceBetweenTwoDatesInMonths(DateTime startDateTime, DateTime endDateTime)
        {
            double wholeMonths = 0.0, days = 0.0, ret;
            DateTime tempDate = startDateTime;
            while (endDateTime >= tempDate.AddMonths(1))
            {
                wholeMonths++;
                tempDate = tempDate.AddMonths(1);
            }
            if (endDateTime > tempDate)
            {
                TimeSpan span = endDateTime.Subtract(tempDate);
                days = span.TotalDays;
            }
            ret = wholeMonths + days / DateTime.DaysInMonth(endDateTime.Year, endDateTime.Month);
            return ret;
        }
               
        /// <summary>
        /// Only Saturday and Sunday count; holidays are not considered.
        /// </summary>
        public bool isWeekend(DateTime _date)
        {
            bool ret;

            if (_date.DayOfWeek == DayOfWeek.Saturday)
                ret = true;
            else if (_date.DayOfWeek == DayOfWeek.Sunday)
                ret = true;
            else
                ret = false;

            return ret;
        }

        public bool isWorkDay(DateTime _date)
        {
            return !isWeekend(_date);
        }

        /// <summary>
        /// Matches case-insensitively through ToUpper, so weeks and Weeks both give WEEKS. Any
        /// unrecognised text falls back to DAYS, while null throws on the ToUpper call.
        /// </summary>
        public TimeUnits getTimeUnit(string _tu)
        {
            string s;
            TimeUnits ret;

            s = _tu.ToUpper();
            switch (s)
            {
                case "YEARS":
                    ret = TimeUnits.YEARS;
                    break;
                case "MONTHS":
                    ret = TimeUnits.MONTHS;
                    break;
                case "WEEKS":
                    ret = TimeUnits.WEEKS;
                    break;
                case "DAYS":
                    ret = TimeUnits.DAYS;
                    break;
                case "HOURS":
                    ret = TimeUnits.HOURS;
                    break;
                case "MINUTES":
                    ret = TimeUnits.MINUTES;
                    break;
                case "SECONDS":
                    ret = TimeUnits.SECONDS;
                    break;
                default:
                    ret = TimeUnits.DAYS;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Returns the single suffix when count is one, otherwise the plural suffix
        /// </summary>
        /// <param name="count">integer value</param>
        /// <param name="singleSuffix">first param that determines result for "pluralisation"</param>
        /// <param name="puralSuffix">second param that determines result for "pluralisation"</param>
        /// <returns>string</returns>
        public static string Plural(int count, string singleSuffix = "", string puralSuffix = "s")
        {
            return (count == 1) ? singleSuffix : puralSuffix;
        }

        /// <summary>
        /// Strips out invalid path characters from an arbitrary file name
        /// </summary>
        /// <param name="FILENAME"></param>
        /// <returns>the FILENAME with any invalid path character removed</returns>
        public static string CleanFilename(string FILENAME)
        {
            string ret;
            List<char> invalids = new List<char>(Path.GetInvalidPathChars());
            invalids.Add('/'); //adding forward slash to the invalids list
            string s = FILENAME;
            int i = 0;
            ret = "";
            while (i < s.Length)
            {
                char c = s[i];
                if (!invalids.Contains(c))
                    ret += c;
                i += 1;
            }
            return ret;
        }

        /// <summary>
        /// Strips out invalid path characters from an arbitrary file name
        /// </summary>
        /// <param name="FILENAME"></param>
        /// <param name="REPLACE_CHAR"></param>
        /// <returns>the FILENAME with any invalid path character removed and replaced with the passed char</returns>
        public static string CleanFilename(string FILENAME, string REPLACE_CHAR)
        {
            string ret;
            List<char> invalids = new List<char>(Path.GetInvalidPathChars());
            invalids.Add('/'); //adding forward slash to the invalids list

            string s = FILENAME;
            int i = 0;
            ret = "";

            while (i < s.Length)
            {
                char c = s[i];
                if (!invalids.Contains(c))
                    ret += c;
                else
                    if (!string.IsNullOrEmpty(REPLACE_CHAR))
                        ret += REPLACE_CHAR;
                i += 1;
            }
            return ret;
        }

        /// <summary>
        /// Converts a List of string into a semi colon delimited string
        /// </summary>
        /// <param name="OBJECTS"></param>
        /// <returns>string</returns>
        public static string ListToString(List<string> OBJECTS)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string O in OBJECTS)
            {
                try
                {
                    sb.AppendFormat(@"{0}; ", O);
                }
                catch { }
            }

            return sb.ToString().TrimEnd(new char[] { ';', ' ' });
        }

        /// <summary>
        /// Splits on semicolons only and drops empty pieces before trimming, so "a; ;b" gives a, an
        /// empty string and b. Null input throws.
        /// </summary>
        public static List<string> StringToList(string STRING)
        {
            List<string> ret = new List<string>();

            string[] strings = STRING.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string S in strings)
            {
                try
                {
                    ret.Add(S.Trim());
                }
                catch { }
            }

            return ret;
        }

        /// <summary>
        /// Cuts to the first LENGTH characters only when the text is longer. Null and empty pass
        /// through unchanged, and a negative LENGTH throws from Substring for non-empty text.
        /// </summary>
        public string TrimToLength(string TEXT, int LENGTH)
        {
            if (!string.IsNullOrEmpty(TEXT) && TEXT.Length > LENGTH)
                return TEXT.Substring(0, LENGTH);
            else
                return TEXT;
        }

        /// <summary>
        /// Groups exactly eleven characters as 2-3-3-3, e.g. 12345678901 gives 12 345 678 901.
        /// Spaces are not stripped first, so input that is already spaced, or of any other length,
        /// is returned as given.
        /// </summary>
        public static string Format_ABN(string RAW_ABN)
        {
            string ret;

            if (!string.IsNullOrEmpty(RAW_ABN) && RAW_ABN.Length == 11)
                ret = RAW_ABN.Substring(0, 2) + " " + RAW_ABN.Substring(2, 3)
                    + " " + RAW_ABN.Substring(5, 3) + " " + RAW_ABN.Substring(8);
            else
                ret = RAW_ABN;

            return ret;
        }


        /// <summary>
        /// Input of one to three characters is taken as already abbreviated. Longer or empty input
        /// is matched exactly against the item descriptions of the States pick list, and the
        /// matching item's value is returned; with no list or no match the input comes back
        /// unchanged.
        /// </summary>
        public string Get_AbbrieviatedState(string STATE)
        {
            if (!string.IsNullOrEmpty(STATE) && STATE.Length <= 3)
            {
                return STATE;
            }
            else
            {
                PickList _state_list = this.PickLists.getPickList("States", false);

                if (_state_list != null)
                {
                    foreach (PickListItem pli in _state_list.Items)
                    {
                        if (pli.Description == STATE)
                        {
                            return pli.Value.ToString();
                        }
                    }
                    return STATE;
                }
                else
                {
                    return STATE;
                }
            }
        }



        /// <summary>
        /// Joins the non-empty parts in order with a bare comma and skips empty ones without
        /// doubling commas. Line1, empty, empty, Town, ST, 1234, Country gives
        /// Line1,Town,ST,1234,Country, and all parts empty gives an empty string.
        /// </summary>
        public static string Format_Address_SingleLine(string ADDRESS1, string ADDRESS2, string ADDRESS3, string SUBURB, string STATE, string POSTCODE, string COUNTRY)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(ADDRESS1))
                sb.Append(ADDRESS1);

            if (!string.IsNullOrEmpty(ADDRESS2))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(ADDRESS2);
            }

            if (!string.IsNullOrEmpty(ADDRESS3))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(ADDRESS3);
            }

            if (!string.IsNullOrEmpty(SUBURB))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(SUBURB);
            }

            if (!string.IsNullOrEmpty(STATE))
            {
                if (!string.IsNullOrEmpty(SUBURB))
                    sb.Append(",");
                else if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(STATE);
            }

            if (!string.IsNullOrEmpty(POSTCODE))
            {
                if (!string.IsNullOrEmpty(SUBURB) || !string.IsNullOrEmpty(STATE))
                    sb.Append(",");
                else if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(POSTCODE);
            }

            if (!string.IsNullOrEmpty(COUNTRY))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(COUNTRY);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Separates address lines, suburb and country with a comma and space, but state and
        /// postcode with a single space. Line1, Town, ST, 1234, Country gives Line1, Town ST 1234,
        /// Country. A separator is added only when text already precedes it.
        /// </summary>
        public static string Format_Address_CommaSeparated(string ADDRESS1, string ADDRESS2, string ADDRESS3, string SUBURB, string STATE, string POSTCODE, string COUNTRY)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(ADDRESS1))
                sb.Append(ADDRESS1);

            if (!string.IsNullOrEmpty(ADDRESS2))
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(ADDRESS2);
            }

            if (!string.IsNullOrEmpty(ADDRESS3))
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(ADDRESS3);
            }

            if (!string.IsNullOrEmpty(SUBURB))
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(SUBURB);
            }

            if (!string.IsNullOrEmpty(STATE))
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(STATE);
            }

            if (!string.IsNullOrEmpty(POSTCODE))
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(POSTCODE);
            }

            if (!string.IsNullOrEmpty(COUNTRY))
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(COUNTRY);
            }
            return sb.ToString();
        }


        // Conversion methods
        /// <summary>
        /// Converts a string to an int
        /// </summary>
        /// <param name="_StringValue"></param>
        /// <param name="_DefaultValue"></param>
        /// <returns></returns>
        public static int convert_StringToInt(string _StringValue, int _DefaultValue)
        {
            int ret;
            if (int.TryParse(_StringValue, out ret))
                return ret;
            else
                return _DefaultValue;
        }

        /// <summary>
        /// Scans a value in the format of $#.##* and returns the value.
        /// Returns null if no value is found.
        /// </summary>
        /// <param name="STR"></param>
        /// <returns></returns>
        public static decimal? ExtractDollarValue(string STR)
        {
            string temp = string.Empty;
            bool start = false;
            bool point = false;
            decimal value;

            foreach (char c in STR)
            {
                if (c == '$')
                {
                    start = true;
                }
                else if (start)
                {
                    if (Char.IsDigit(c))
                    {
                        temp += c.ToString();
                    }
                    else if (c == '.' && !point)
                    {
                        temp += c.ToString();
                        point = true;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(temp) && decimal.TryParse(temp.TrimEnd(new char[] { '.' }), out value))
                return value;
            else
                return null;
        }

        /// <summary>
        /// Same scan as ExtractDollarValue, parsed as a double instead of a decimal.
        /// </summary>
        public static double? ExtractDollarValue_AsDouble(string STR)
        {
            string temp = string.Empty;
            bool start = false;
            bool point = false;
            double value;

            foreach (char c in STR)
            {
                if (c == '$')
                {
                    start = true;
                }
                else if (start)
                {
                    if (Char.IsDigit(c))
                    {
                        temp += c.ToString();
                    }
                    else if (c == '.' && !point)
                    {
                        temp += c.ToString();
                        point = true;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(temp) && double.TryParse(temp.TrimEnd(new char[] { '.' }), out value))
                return value;
            else
                return null;
        }

        /// <summary>
        /// Scans a value in the format of $#.##* and returns the value.
        /// Returns null if no value is found.
        /// </summary>
        /// <param name="STR"></param>
        /// <returns></returns>
        public static decimal? ExtractDollarValue(string STR, out string STR_WITHOUTDOLLAR)
        {
            string temp = STR_WITHOUTDOLLAR = string.Empty;
            bool start = false;
            bool point = false;
            decimal value;

            foreach (char c in STR)
            {
                if (c == '$')
                {
                    start = true;
                    temp = "";
                }
                else if (start)
                {
                    if (Char.IsDigit(c))
                    {
                        temp += c.ToString();
                    }
                    else if (c == '.' && !point)
                    {
                        temp += c.ToString();
                        point = true;
                    }
                    else
                    {
                        start = false;
                        STR_WITHOUTDOLLAR += c.ToString();
                    }
                }
                else
                    STR_WITHOUTDOLLAR += c.ToString();
            }

            if (!string.IsNullOrEmpty(STR_WITHOUTDOLLAR))
                STR_WITHOUTDOLLAR = STR_WITHOUTDOLLAR.Trim();

            if (!string.IsNullOrEmpty(temp) && decimal.TryParse(temp.TrimEnd(new char[] { '.' }), out value))
                return value;
            else
                return null;
        }

        /// <summary>
        /// Converts a string to a decimal, with a default value inserted.
        /// </summary>
        /// <param name="_StringValue"></param>
        /// <param name="_DefaultValue"></param>
        /// <returns></returns>
        public static decimal convert_StringToDecimal(string _StringValue, decimal _DefaultValue)
        {

            decimal result;
            bool ret;
            decimal value;

            ret = !decimal.TryParse(_StringValue.Replace("n/a", ""), out result);

            if (ret)
                value = _DefaultValue;
            else
                value = result;

            return value;
        }

        /// <summary>
        /// Zero becomes an empty string and any other value is returned as the boxed decimal, so
        /// callers receive either a string or a decimal.
        /// </summary>
        public static object formatDecimalValue(decimal _Value)
        {
            object ret;

            if (_Value == decimal.Zero)
            {
                ret = "";
            }
            else
            {
                ret = _Value;
            }
            return ret;
        }

        /// <summary>
        /// Only DateTime.MinValue and MaxValue count as empty; the bounds actMinDate and actMaxDate
        /// are formatted like any other date.
        /// </summary>
        public static object formatDateValue(DateTime _Value)
        {
            object ret;

            if (_Value == DateTime.MinValue || _Value == DateTime.MaxValue)
                ret = string.Empty;
            else
                ret = _Value.ToString("dd-MMM-yyyy");

            return ret;
        }

        /// <summary>
        /// Same empty rule as formatDateValue, with the time in 24-hour form down to milliseconds.
        /// </summary>
        public static object formatDateTimeValue(DateTime _Value)
        {
            object ret;

            if (_Value == DateTime.MinValue || _Value == DateTime.MaxValue)
                ret = string.Empty;
            else
                ret = _Value.ToString("dd-MMM-yyyy HH:mm:ss.fff");

            return ret;
        }

        /// <summary>
        /// Same empty rule, using the current culture's short time pattern.
        /// </summary>
        public static object formatTimeValue(DateTime _Value)
        {
            object ret;

            if (_Value == DateTime.MinValue || _Value == DateTime.MaxValue)
                ret = string.Empty;
            else
                ret = _Value.ToShortTimeString();

            return ret;
        }

        /// <summary>
        /// Days and seconds of the span are not included, and a zero span gives an empty string.
        /// </summary>
        public static string formatTimeValue(TimeSpan _Value)
        {
            string s;
            s = string.Empty;
            if (_Value.Hours != 0)
            {
                s = string.Format("{0}:", _Value.Hours);
            }
            if (_Value.Minutes != 0)
            {
                s = s + string.Format("{0}{1}", _Value.Minutes, (_Value.Minutes > 1) ? "mins" : "");
            }
            return s;
        }

        /// <summary>
        /// validates an email address and returns a boolean; an empty address counts as valid
        /// </summary>
        /// <param name="_EmailAddress"></param>
        /// <returns></returns>
        public static bool validate_EmailAddress(object _EmailAddress)
        {
            string pattern;
            Regex emailPattern;
            bool ret = true;

            if (_EmailAddress != null && _EmailAddress.ToString() != string.Empty)
            {
                pattern = @"^([0-9a-zA-Z]+[-._+&amp;])*[0-9a-zA-Z]+@([-0-9a-zA-Z]+[.])+[a-zA-Z]{2,6}$";
                emailPattern = new Regex(pattern);
                if (emailPattern.IsMatch(_EmailAddress.ToString()))
                    ret = true;
                else
                    ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Picks the converter by inspecting the text: a leading {\ means RTF, and an &lt;HTML
        /// anywhere in any case, or a leading &lt;, means HTML. Anything else, including null or
        /// white space, is returned unchanged.
        /// </summary>
        public static string clean_Details(string formattedText)
        {
            string purifiedDetails;

            if (string.IsNullOrWhiteSpace(formattedText))
            {
                purifiedDetails = formattedText;
            }
            else if (formattedText.StartsWith(@"{\"))
            {
                // convert to precise plain text from RTF
                purifiedDetails = Converters.RTFToPlainText(formattedText);
            }
            else if (formattedText.IndexOf("<HTML", StringComparison.OrdinalIgnoreCase) > -1 || formattedText.StartsWith("<"))
            {
                // convert to precise plain text
                purifiedDetails = Converters.HTMLToPlainText(formattedText);
            }
            else
            {
                purifiedDetails = formattedText;
            }
            return purifiedDetails;
        }

        /// <summary>
        /// Uses the same detection as clean_Details but reports what happened. It returns true only
        /// when a conversion ran; htmlRemoved is true for HTML, false for RTF and null when the
        /// text was left as is.
        /// </summary>
        public static bool PlainTextDetails(string formattedText, out string plainText, out bool? htmlRemoved)
        {
            // Used to convert any possible rtf or html formating into a plain text version of
            // the Details string (Body/note etc.)
            bool ret;
            if (!string.IsNullOrWhiteSpace(formattedText) && !string.IsNullOrEmpty(formattedText))
            {
                if (formattedText.StartsWith(@"{\"))
                {
                    plainText = Converters.RTFToPlainText(formattedText);
                    htmlRemoved = false;
                    ret = true;
                }
                else if (formattedText.IndexOf("<HTML", StringComparison.OrdinalIgnoreCase) > -1 || formattedText.StartsWith("<"))
                {
                    plainText = Converters.HTMLToPlainText(formattedText);
                    htmlRemoved = true;
                    ret = true;
                }
                else
                {
                    plainText = formattedText;
                    htmlRemoved = default(bool?);
                    ret = false;
                }
            }
            else
            {
                plainText = formattedText;
                htmlRemoved = default(bool?);
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Lower-cases everything, then capitalises the first letter of each piece split on single
        /// spaces. A space follows every piece, so the result always ends with one, e.g. hELLO
        /// world gives "Hello World ". Null input throws.
        /// </summary>
        public static string ToProperCase(string s)
        {
            //Converts a string to proper case format

            string ret;

            s = s.ToLower();
            ret = "";

            char[] delimiters = new char[] { ' ' };
            string[] pieces = s.Split(delimiters);

            //check each string and change them to proper case and reconstruct the preceeding string
            for (int i = 0; i < pieces.Length; i++)
            {
                string w = pieces[i];
                if (w.Length == 0)
                {
                    ret = ret + " ";
                    continue;
                }
                ret = ret + char.ToUpper(w[0]) + w.Substring(1, w.Length - 1) + " ";
            }
            return ret;
        }

        /// <summary>
        /// Lower-cases first because TextInfo.ToTitleCase leaves words written entirely in upper
        /// case unchanged; en-US rules apply whatever the current culture is.
        /// </summary>
        public static string ToInitialCaps(string strText)
        {
            TextInfo txtInfo;
            string ret;
            txtInfo = new CultureInfo("en-us").TextInfo;
            ret = txtInfo.ToTitleCase(strText.ToLower());
            return ret;
        }

        /// <summary>
        /// True when ActForWeb.dll.config sits in installpath; any exception while reading the
        /// registry or file system gives false.
        /// </summary>
        public bool isActForWebInstallation()
        {
            try
            {
                return File.Exists(installpath + "ActForWeb.dll.config");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// HTML details are chosen for databases whose major version is 22 or higher.
        /// </summary>
        public bool UseHTMLDetails()
        {
            return (actDB.Version.Major >= 22);
        }
        /// <summary>
        /// Each non-blank line becomes one paragraph from htmlLineTemplate. Splitting on both CR
        /// and LF with empty entries removed keeps a CRLF pair from making an empty paragraph, but
        /// drops blank lines too. Besides escaping, each line has N'T lowered to n't and two
        /// accented characters turned into apostrophes; null or white-space input gives an empty
        /// string.
        /// </summary>
        public string FormatHTMLDetails(string plainText)
        {
            string[] lines;
            StringBuilder sb;
            string ret;

            if (!string.IsNullOrWhiteSpace(plainText))
            {
                lines = plainText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                sb = new StringBuilder();
                foreach (string line in lines)
                {
                    // '&' is escaped before '<' so that the ampersand of "&lt;" is not escaped a
                    // second time.
                    sb.Append(string.Format(htmlLineTemplate, line.Replace("&", "&amp;").Replace("<", "&lt;").Replace("N'T", "n't").Replace("´", "'").Replace("Á", "'")));
                }
                ret = sb.ToString();
            }
            else
            {
                ret = "";
            }
            return ret;
        }

        /// <summary>
        /// Sets the passed in access level on all standard-role calendar delegations and saves them for the passed in user
        /// </summary>
        /// <param name="USER"></param>
        /// <param name="ACCESSLEVEL"></param>
        public void setCalendarPermissions(User USER, CalendarAccessLevel ACCESSLEVEL)
        {
            UserCalendarDelegate[] calDeleg_list;
            UserCalendarDelegate[] calDeleg_listupdate; 
            int j;
            UserCalendarDelegate calDelegArray;

            calDeleg_list = actfwk.CalendarDelegates.UserDelegateList();
            // Assigns the same array reference, not a copy, so the loop walks calDeleg_list
            // itself.
            calDeleg_listupdate = calDeleg_list;

            for (j = 0; j < calDeleg_listupdate.Length; j++)
            {
                calDelegArray = calDeleg_listupdate[j];
                if (calDelegArray.RoleID == actfwk.Roles.Role_Standard.RoleID)
                    calDelegArray.CalendarAccessLevel = ACCESSLEVEL;
            }
            actfwk.CalendarDelegates.UpdateDelegateAccess(USER.ID, calDeleg_list);
        }

        /// <summary>
        /// Sets the passed in access level on the standard-role delegations of the passed in array and saves them for the passed in user
        /// </summary>
        /// <param name="USER"></param>
        /// <param name="ACCESSLEVEL"></param>
        /// <param name="DELEGATEARRAY"></param>
        public void setCalendarPermissions(User USER, CalendarAccessLevel ACCESSLEVEL, UserCalendarDelegate[] DELEGATEARRAY)
        {
            UserCalendarDelegate[] calDeleg_listupdate;
            int j;
            UserCalendarDelegate calDelegArray;

            calDeleg_listupdate = DELEGATEARRAY;

            for (j = 0; j < calDeleg_listupdate.Length; j++)
            {
                calDelegArray = calDeleg_listupdate[j];
                if (calDelegArray.RoleID == actfwk.Roles.Role_Standard.RoleID)
                    calDelegArray.CalendarAccessLevel = ACCESSLEVEL;
            }
            actfwk.CalendarDelegates.UpdateDelegateAccess(USER.ID, DELEGATEARRAY);
        }
        /// <summary>
        /// Grant permission to view the users by delegation to the passed in list of users
        /// </summary>
        /// <param name="USERS"></param>
        public void grantCalendarPermissions(User[] USERS)
        {
            UserCalendarDelegate[] calDeleg_list;
            User[] users;
            int i;

            calDeleg_list = actfwk.CalendarDelegates.UserDelegateList();
            users = USERS;
            i = 0;
            while (i < users.Length)
            {
                User u = users[i];
                setCalendarPermissions(u, CalendarAccessLevel.MODIFY, calDeleg_list);
                i += 1;
            }
        }

        /// <summary>
        /// Windows API call that returns the system default locale identifier.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultLCID")]
        private static extern uint GetSystemDefaultLCID();

        /// <summary>
        /// requests the system's regional settings
        /// </summary>
        /// <returns></returns>
        public static CultureInfo getSystemRegionalSettings()
        {
            uint lcid = GetSystemDefaultLCID();
            return new CultureInfo((int)lcid);
        }

        /// <summary>
        /// Round the given number to the nearest multiple.
        /// </summary>
        /// <param name="_Value"></param>
        /// <param name="_Multiple"></param>
        public static decimal MRound(decimal _Value, decimal _Multiple)
        {
            decimal roundFactor = System.Math.Round(_Value / _Multiple, 0);
            return roundFactor * _Multiple;
        }

        #endregion

        /// <summary>
        /// Runs once before the class is first used and sets the shared date bounds; the fields
        /// stay public and writable, so other code can still change them later.
        /// </summary>
        static ActLibrary()
        {
            actMinDate = new DateTime(1754, 1, 1, 0, 30, 0);
            actMaxDate = new DateTime(3000, 1, 1, 0, 30, 0);
            actSmallDateMin = new DateTime(1900, 1, 2);
        }

    }
}
