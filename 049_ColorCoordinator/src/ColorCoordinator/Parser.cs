using System;
using System.Globalization;  //*** Added for DateTime.ParseExact method

namespace ColorCoordinator
{
    /// <summary>
    /// Generic parsing class for dealing with data to and from a database.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Converts a null reference to DBNull.Value for a database parameter. Any other value,
        /// including an empty string, passes through unchanged.
        /// </summary>
        public static object GetDBNull(object valueIn)
        {
            if (valueIn is null)
            {
                return DBNull.Value;
            }//if

            return valueIn;
        }//GetDBNull

        /// <summary>
        /// Adding for use in trimming string output.
        /// </summary>
        /// <param name="valueIn"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetStringValue(object valueIn, string defaultValue)
        {
            if (valueIn is null || valueIn == DBNull.Value)
            {
                // The default is returned as given and is not trimmed.
                return defaultValue;
            }//if

            return valueIn.ToString().Trim();
        }//GetStringValue

        /// <summary>
        /// Newly added for replacing the ToProper in Strings deprecated VB.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToTitleCase(string str)
        {
            TextInfo txtInfo = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo;
            // Lowering first is needed because TextInfo.ToTitleCase leaves all-capital words
            // unchanged. With it, "JOHN SMITH" becomes "John Smith". A null str throws here.
            return txtInfo.ToTitleCase(str.ToLower());
        }//ToTitleCase

        public static string CleanInput(object strIn)
        {
            if (strIn is null)
            {
                return string.Empty;
            }//if

            //replace any of the contraband characters
            return System.Text.RegularExpressions
                .Regex.Replace(strIn.ToString(), "[^.a-zA-Z0-9_.%]", string.Empty).Trim();
        }//CleanInput

        /// <summary>
        /// ParseDoubleValue deals out conversions from a generic object to Double
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static double GetDouble(object valueIn)
        {
            if (valueIn is null || valueIn == DBNull.Value || valueIn.ToString() == string.Empty)
            {
                return 0;
            }//if

            try
            {
                // Parsing uses the current culture, so "1.5" and "1,5" read differently depending
                // on the machine. Whitespace-only text passes the empty check, fails here and
                // returns 0.
                return double.Parse(valueIn.ToString());
            }
            catch
            {
                return 0;
            }//catch
        }//GetDouble

        /// <summary>
        /// ParseDecimalValue deals out conversions from a generic object to decimal
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static decimal GetDecimal(object valueIn)
        {
            if (valueIn is null || valueIn == DBNull.Value || valueIn.ToString() == string.Empty)
            {
                return 0;
            }//if

            try
            {
                // decimal.Parse rejects a currency symbol but accepts group separators under the
                // current culture, so removing "$" lets "$1,250.50" read as 1250.50 on a
                // US-culture machine. Other currency symbols still fail and give 0.
                return decimal.Parse(valueIn.ToString().Replace("$", string.Empty));
            }
            catch
            {
                return 0;
            }//catch
        }//GetDecimal

        public static string GetStringFromGUID(Guid guidIn)
        {
            // Guid.ToString() with no format gives the hyphenated 8-4-4-4-12 form.
            string strValue = guidIn.ToString().Replace("{", "");
            return strValue.Replace("}", "");
        }//GetStringFromGUID

        /// <summary>
        /// Return the guid value from the database
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static Guid GetGuid(string valueIn)
        {
            // A null string is not equal to string.Empty, so it reaches Guid.Parse. The exception
            // that raises is caught below and Guid.Empty is returned.
            if (valueIn == string.Empty)
            {
                return Guid.Empty;
            }//if

            try
            {
                return Guid.Parse(valueIn);
            }
            catch
            {
                return Guid.Empty;
            }//catch
        }//GetGuid

        public static Guid GetGuid(object valueIn)
        {
            if (valueIn is null || valueIn == DBNull.Value)
            {
                return Guid.Empty;
            }//if

            try
            {
                return Guid.Parse(valueIn.ToString());
            }
            catch
            {
                return Guid.Empty;
            }//catch
        }//GetGuid

        public static string GetString(object valueIn)
        {
            if (valueIn is null || valueIn == DBNull.Value)
            {
                return string.Empty;
            }//if

            return valueIn.ToString().Trim();
        }//GetString

        /// <summary>
        /// By default forces a string for VARCHAR fields
        /// </summary>
        /// <param name="valueIn">the object to be sent to the database</param>
        /// <param name="charLength">the length of the character</param>
        /// <returns></returns>
        public static string GetCorrectedString(object valueIn, int charLength)
        {
            string strValue;

            if (valueIn is null || valueIn == DBNull.Value)
            {
                return string.Empty;
            }//if
            else
            {
                strValue = valueIn.ToString();
            }//else

            // Substring at charLength already meets the loop condition, so this runs at most once.
            // A charLength of zero or less means no truncation. Trim runs after the cut, so the
            // result can be shorter than charLength: "Hello World" with width 6 becomes "Hello "
            // and then "Hello".
            while (strValue.Length > charLength && charLength > 0)
            {
                strValue = strValue.Substring(0, charLength);
            }//while

            return strValue.Trim();
        }//GetCorrectedString

        /// <summary>
        /// Determines if the value given correspones to a generic data type and returns a corrected value.
        /// </summary>
        /// <param name="valueIn">the object to be sent to the database</param>
        /// <param name="dataTypeIn">the generic data type</param>
        /// <param name="charLength">the length of the character - only applied to a string type</param>
        /// <returns></returns>
        public static object SetRecordValue(object valueIn, string dataTypeIn, int charLength)
        {
            // A missing value yields null, not DBNull.Value. Pass the result through GetDBNull
            // before handing it to a database parameter.
            if (valueIn is null || valueIn == DBNull.Value)
            {
                return null;
            }//if

            // Matching is exact and case-sensitive. Unknown type names fall to the default and are
            // sent as text. The date cases return a DateTimeReturn object, not a DateTime.
            switch (dataTypeIn)
            {
                case "CHAR":
                case "UNIQUE":
                    return GetCorrectedString(valueIn, charLength);
                case "MASTER":
                    return GetCorrectedString(valueIn.ToString(), charLength);
                case "CHAR(6)":
                    return GetCorrectedString(valueIn, charLength);
                case "MONEY":
                    return GetDecimal(valueIn);
                case "DATE":
                case "DATETIME":
                case "||DATETIME||DATETIME":
                    return GetDateValueExact(valueIn);
                case "NUMERIC":
                    return GetIntValue(valueIn);
                case "TINYINT":
                    return GetTinyIntValue(valueIn);
                case "YESNONE":
                    return GetBoolValue(valueIn);
                case "GUID":
                    return valueIn.ToString();
                case "INT":
                    return valueIn.ToString();
                case "KEYCLEARANCE":
                    return valueIn;
                case "PATIENT":
                    return valueIn;
                default:
                    return valueIn.ToString();
            }//switch
        }//SetRecordValue

        /// <summary>
        /// Return the bool value from the Database
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static bool GetBoolValue(object valueIn)
        {
            string strValue;

            if (valueIn is null || valueIn == DBNull.Value)
            {
                return false;
            }//if
            else
            {
                // The input is not trimmed, so " yes" or "Yes " matches no case and falls through
                // to false. Any unlisted text also gives false, so false cannot be told apart from
                // bad input.
                strValue = valueIn.ToString().ToUpper();
            }//else

            switch (strValue)
            {
                case "0":
                case "F":
                case "N":
                case "NO":
                case "FALSE":
                    return false;
                case "1":
                case "T":
                case "Y":
                case "YES":
                case "TRUE":
                    return true;
            }//switch

            return false;
        }//GetBoolValue

        /// <summary>
        /// Return the datetime value from the database
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static DateTimeReturn GetDateValue(object valueIn)
        {
            DateTimeReturn returnValue = new DateTimeReturn();

            returnValue.DateTimeValue = new DateTime(1980, 1, 1);
            returnValue.IsValidDateTime = false;

            if (valueIn is null || valueIn == DBNull.Value)
            {
                return returnValue;
            }//if

            try
            {
                returnValue.DateTimeValue = DateTime.Parse(valueIn.ToString());
                returnValue.IsValidDateTime = true;

                return returnValue;
            }
            catch
            {
                return returnValue;
            }//catch
        }//GetDateValue

        /// <summary>
        /// Return the datetime value from the database using an exact format
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static DateTimeReturn GetDateValueExact(object valueIn)
        {
            DateTimeReturn returnValue = new DateTimeReturn();

            returnValue.DateTimeValue = new DateTime(1980, 1, 1);
            returnValue.IsValidDateTime = false;

            if (valueIn is null || valueIn == DBNull.Value)
            {
                return returnValue;
            }//if

            try
            {
                // Only the US month/day/year pattern with a 12-hour clock, seconds and AM/PM
                // parses here, such as "3/7/2021 1:05:09 PM". ISO text or a 24-hour time fails and
                // returns the 1980-01-01 default with IsValidDateTime false. The fixed culture
                // keeps the result independent of the machine's regional settings.
                returnValue.DateTimeValue = DateTime.ParseExact(valueIn.ToString(), "M/d/yyyy h:mm:ss tt", CultureInfo.GetCultureInfo("en-US"));
                returnValue.IsValidDateTime = true;

                return returnValue;
            }
            catch
            {
                return returnValue;
            }//catch
        }//GetDateValueExact

        public static int GetIntValue(object valueIn)
        {
            return GetIntValue(valueIn, 0);
        }//GetIntValue

        /// <summary>
        /// Return the integer value from the database
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static int GetIntValue(object valueIn, int intDefaultValue)
        {
            if (valueIn is null || valueIn == DBNull.Value)
            {
                return intDefaultValue;
            }//if

            try
            {
                // Decimal text like "3.5" and values beyond the int range throw. Both return the
                // caller's default, not 0.
                return int.Parse(valueIn.ToString());
            }
            catch
            {
                return intDefaultValue;
            }//catch
        }//GetIntValue

        /// <summary>
        /// Return the tinyint value from the database
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static short GetTinyIntValue(object valueIn)
        {
            if (valueIn is null || valueIn == DBNull.Value)
            {
                return 0;
            }//if

            try
            {
                // Text outside -32768 to 32767 overflows short, and non-integer text such as "2.0"
                // fails. Both are caught and give 0.
                return short.Parse(valueIn.ToString());
            }
            catch
            {
                return 0;
            }//catch
        }//GetTinyIntValue

        #region Helper Methods
        /// <summary>
        /// GetRawPhoneNumber removes all non numeric characters from a string
        /// </summary>
        /// <param name="valueIn"></param>
        /// <returns></returns>
        public static string GetRawPhoneNumber(string valueIn)
        {
            System.Text.StringBuilder returnBuilder;
            string raw = valueIn;

            returnBuilder = new System.Text.StringBuilder();

            // A null valueIn throws on Length. For example, "(555) 123-4567 x2" gives
            // "55512345672", since extension digits are kept as well.
            for (int i = 0; i < raw.Length; i++)
            {
                char current = raw[i];

                // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
                if (char.IsDigit(current))
                {
                    _ = returnBuilder.Append(current);
                }//if
            }

            return returnBuilder.ToString();
        }//GetRawPhoneNumber
        #endregion
    }
}
