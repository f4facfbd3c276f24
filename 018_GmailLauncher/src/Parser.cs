using System;
using System.Text;

using System.Text.RegularExpressions;
using System.Globalization;
using GmailLauncher;
using DateTimeReturn = ColorCoordinator.DateTimeReturn;

namespace GmailLauncher
{
	/// <summary>
	/// Static conversion helpers. Each method treats null and DBNull.Value alike, and most return a
	/// fixed default instead of throwing.
	/// </summary>
	public class Parser
	{
		/// <summary>Returns a true DB NUll for db insert statements when null is passed in</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static object GetDBNull(object valueIn)
		{
			if(valueIn == null)
			{
				// Database parameters expect DBNull.Value rather than a C# null to store an empty
				// column.
				return DBNull.Value;
			}
			return valueIn;
		}//end: GetDBNull()

		/// <summary>Returns a trimmed string value for the passed in object.  If object value is 
		/// null the defaultValue passed in will be returned.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetStringValue(object valueIn, string defaultValue)
		{
			if(valueIn != null && valueIn != DBNull.Value)
			{
				return valueIn.ToString().Trim();
			}
			return defaultValue;
		}//end: GetStringValue()

		/// <summary>Converts a string to title case that is Pascal and proper case.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ToTitleCase(string str)
		{
			// Lowering first is needed because TextInfo.ToTitleCase leaves all-capital words as
			// they are. For example, "JOHN SMITH" becomes "John Smith".
			return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
		}//end: ToTitleCase()

		/// <summary>Removes market types of control characters and trims.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string CleanInput(object strIn)
		{ 
			if(strIn == null)
			{
				return "";
			}
			// Replace invalid characters with empty strings.
			return Regex.Replace(strIn.ToString(), @"[^\w\.@-]", "").Trim();
		}//end: CleanInput()

		/// <summary>Determines if string value is passed in and returns double value of '0' 
		/// if no value is passed<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double GetDouble(object valueIn)
		{
			// Only an exactly empty string is caught here. Whitespace or non-numeric text reaches
			// Convert, fails, and falls to the catch.
			if(valueIn == null || valueIn == DBNull.Value || valueIn.ToString() == "")
			{
				return 0;
			}
			try
			{ 
				// Parsing uses the current culture, so the decimal and group separators depend on
				// the machine's settings.
				return Convert.ToDouble(valueIn.ToString());
			}
			catch
			{
				return 0;
			}
		}//end: GetDouble()

		/// <summary>Determines if string value is passed in and returns decimal value of '0' 
		/// if no value is passed<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static decimal GetDecimal(object valueIn)
		{
			if(valueIn == null || valueIn == DBNull.Value || valueIn.ToString() == "")
			{
				return decimal.Zero;
			}
			try
			{ 
				// A dollar sign is stripped before parsing, so "$12.50" gives 12.50 under a
				// culture that uses "." for decimals.
				return Convert.ToDecimal(valueIn.ToString().Replace("$",""));
			}
			catch
			{
				return decimal.Zero;
			}
		}//end: GetDecimal()

		/// <summary>Formats GUID string for storage into database as string.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetStringFromGUID(Guid guidIn)
		{
			// The result is the hyphenated 36-character form without braces.
			return guidIn.ToString().Replace("{","").Replace("}","");
		}//end: GetStringFromGUID()

		/// <summary>Converts and returns a valid GUID from the passed in string<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Guid GetGuid(string valueIn)
		{
			// A null string is not caught here. The Guid constructor then throws, and the catch
			// returns Guid.Empty.
			if(valueIn == "")
			{
				return Guid.Empty;
			}
			try
			{ 
				return new Guid(valueIn);
			}
			catch
			{
				return Guid.Empty;
			}
		}//end: GetGuid()

		/// <summary>Converts and returns a valid GUID from the passed in object<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Guid GetGuid(object valueIn)
		{
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return Guid.Empty;
			}
			try
			{ 
				return new Guid(valueIn.ToString());
			}
			catch
			{
				return Guid.Empty;
			}
		}//end: GetGuid()

		/// <summary>Determines if string value IS passed in and returns string object as a string.
		/// If NO string can be found an EMPTY string will be returned.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetString(object valueIn)
		{
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return string.Empty;
			}
			return valueIn.ToString().Trim();
		}//end: GetString()

		/// <summary>Determines if string value IS passed in and returns string object as a string,
		/// cut to the given number of characters when that number is greater than '0'.
		/// If no string can be found an EMPTY string will be returned.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetCorrectedString(object valueIn, int charLength)
		{
			string strValue;
			// Null and DBNull give an empty string before any length rule applies.
			if(valueIn != null && valueIn != DBNull.Value)
			{
				strValue = valueIn.ToString();
			}
			else
			{
				return string.Empty;
			}

			// A zero or negative length means no limit.
			if(charLength > 0)
			{
				if(strValue.Length > charLength)
				{
					// Cutting happens before trimming, so the result can be shorter than
					// charLength. For example, "  abc" with length 4 becomes "  ab" and then "ab".
					strValue = strValue.Substring(0,charLength);
				}
			}
			return strValue.Trim();
		}//end: GetCorrectedString()

		/// <summary>Takes the data type, passed in object and value passed and returns the 
		/// new value to be set.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static object SetRecordValue(object valueIn, string dataTypeIn, int charLength)
		{
			int pos;
			char type;

			// Empty input maps to null, not DBNull. Callers that write to the database may need
			// GetDBNull on the result.
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return null;
			}

			// Without a type name, the value is passed on as plain text.
			if(dataTypeIn == null)
			{
				return valueIn.ToString();
			}

			// The outer switch picks branches by the type name's length and the inner switch by
			// its first character. Only a full string comparison decides the conversion, so a new
			// type name must be added under its real length and first letter.
			pos = dataTypeIn.Length;

			switch(pos)
			{
				case 5:
					if(dataTypeIn == "money")
					{	
						return GetDecimal(valueIn);
					}
					break;

				case 6:
					if(dataTypeIn == "unique")
					{	
						return GetCorrectedString(valueIn, charLength);
					}
					break;

				case 7:
					type = dataTypeIn[0];
					switch(type)
					{
						case 'i':
							if(dataTypeIn == "integer")
							{
								return GetIntValue(valueIn);
							}
							break;

						case 'b':
							if(dataTypeIn == "boolean")
							{	
								return GetBoolValue(valueIn);
							}
							break;

						case 'd':
							if(dataTypeIn == "decimal")
							{	
								return GetDecimal(valueIn);
							}
							break;

						default:
							break;
					}
					//end select

					break;

				case 8:
					type = dataTypeIn[0];
					switch(type)
					{
						case 'i':
							if(dataTypeIn == "identity")
							{	
								return valueIn;
							}
							break;

						case 's':
							if(dataTypeIn == "smallint")
							{	
								return GetTinyIntValue(valueIn);
							}
							break;

						case 'd':
							if(dataTypeIn == "dateTime")
							{
								return GetDateValueExact(valueIn);
							}
							break;

						default:
							break;
					}
					//end select

					break;

				case 9:
					type = dataTypeIn[0];
					switch(type)
					{
						case 'd':
							if(dataTypeIn == "dateValue")
							{	
								return GetDateValueExact(valueIn);
							}
							break;

						case 't':
							if(dataTypeIn == "textValue")
							{	
								return GetCorrectedString(valueIn.ToString(), charLength);
							}
							break;

						case 'c':
							if(dataTypeIn == "character")
							{	
								// This is to set max characters that can be returned
								return GetCorrectedString(valueIn, charLength);
							}
							break;

						default:
							break;
					}
					//end select

					break;

				case 11:
					if(dataTypeIn == "stringValue")
					{	
						return valueIn.ToString();
					}
					break;

				case 12:
					if(dataTypeIn == "varchar(max)")
					{	
						return valueIn.ToString();
					}
					break;

				case 13:
					type = dataTypeIn[0];
					switch(type)
					{
						case 'n':
							if(dataTypeIn == "nvarchar(max)")
							{	
								return valueIn;
							}
							break;

						case 'd':
							if(dataTypeIn == "datetime(max)")
							{	
								return GetDateValueExact(valueIn);
							}
							break;

						default:
							break;
					}
					//end select

					break;

				default:
					break;
			}
			//end select

			return valueIn.ToString();
		}//end: SetRecordValue()

		/// <summary>Determines if a BOOL value is passed in and returns TRUE, '1' or 'Y'.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetBoolValue(object valueIn)
		{
			string strValue;
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return false;
			}

			// Upper-casing makes the tokens case-insensitive, so "yes", "Yes" and "YES" all match.
			strValue = valueIn.ToString().ToUpper();
			int pos = strValue.Length;
			char letter;

			switch(pos)
			{
				case 0:
					break;
				case 1:
					letter = strValue[0];
					switch(letter)
					{
						case '1':
							return true;

						case '0':
							return false;

						case 'Y':
							return true;

						case 'N':
							return false;

						case 'F':
							return false;

						case 'T':
							return true;

						default:
							break;
					}
					break;

				case 2:
					if(strValue == "OF")
					{
						return false;
					}
					break;

				case 3:
					if(strValue == "YES")
					{
						return true;
					}
					break;

				case 4:
					if(strValue == "TRUE")
					{
						return true;
					}
					break;

				case 5:
					if(strValue == "FALSE")
					{
						return false;
					}
					break;

				default:
					break;
			}
			// Any text not listed above, including empty text, counts as false.
			return false;
		}//end: GetBoolValue()

		/// <summary>Determines if a DateTime value is passed in and returns a verified DateTime object.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DateTimeReturn GetDateValue(object valueIn)
		{
			DateTimeReturn dtrReturn = new DateTimeReturn();
			// When the value is missing or cannot be parsed, callers get this fallback date with
			// IsValidDateTime false, so they should check the flag rather than the date.
			dtrReturn.DateTimeValue = new DateTime(1980, 01, 01);
			dtrReturn.IsValidDateTime = false;

			if(valueIn == null || valueIn == DBNull.Value)
			{
				return dtrReturn;
			}
			try
			{ 
				// DateTime.Parse follows the current culture, so day and month order can differ
				// between machines.
				dtrReturn.DateTimeValue = DateTime.Parse(valueIn.ToString());
				dtrReturn.IsValidDateTime = true;
				return dtrReturn;
			}
			catch
			{
				return dtrReturn;
			}
		}//end: GetDateValue()

		/// <summary>Determines if a DateTime value is passed in and returns a verified DateTime object.<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DateTimeReturn GetDateValueExact(object valueIn)
		{
			DateTimeReturn dtrReturn = new DateTimeReturn();
			dtrReturn.DateTimeValue = new DateTime(1980, 01, 01);
			dtrReturn.IsValidDateTime = false;

			if(valueIn == null || valueIn == DBNull.Value)
			{
				return dtrReturn;
			}
			try
			{ 
				// Only the year/month/day form with slashes is accepted, for example "2001/02/03".
				// Any other layout, including one with a time part, leaves the result invalid.
				dtrReturn.DateTimeValue = DateTime.ParseExact(valueIn.ToString(), "yyyy/MM/dd", CultureInfo.GetCultureInfo("en-GB"));
				dtrReturn.IsValidDateTime = true;
				return dtrReturn;
			}
			catch
			{
				return dtrReturn;
			}
		}//end: GetDateValueExact()

		/// <summary>Used to set the GetIntValue with an inline default int value<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int GetIntValue(object valueIn)
		{
			return GetIntValue(valueIn, 0);
		}//end: GetIntValue

		/// <summary>Determines if integer value is passed in and returns '0' 
		/// if no value is passed<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int GetIntValue(object valueIn, int intDefaultValue)
		{
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return intDefaultValue;
			}
			try
			{ 
				// Text with a fractional part or beyond the Int32 range throws and yields the
				// default.
				return Convert.ToInt32(valueIn.ToString());
			}
			catch
			{
				return intDefaultValue;
			}
		}//end: GetIntValue()

		/// <summary>Determines if tinyint value is passed in and returns '0' 
		/// if no value is passed<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static short GetTinyIntValue(object valueIn)
		{
			if(valueIn == null || valueIn == DBNull.Value)
			{
				return 0;
			}
			try
			{ 
				// The result must fit Int16, from -32768 to 32767. Values outside that range, or
				// with a fraction, give 0.
				return Convert.ToInt16(valueIn.ToString());
			}
			catch
			{
				return 0;
			}
		}//end: GetTinyIntValue()

		/// <summary>Determines if there is any other digits other than the 0-9 fromt the inputted 
		/// valur and returns those digits as a single string<summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetRawPhoneNumber(string valueIn)
		{
			StringBuilder strRawNumber = new StringBuilder();
			string strPhone = valueIn;
			char chVal;
			int inPos = 0;

			while(inPos < strPhone.Length)
			{
				chVal = Convert.ToChar(strPhone[inPos]);
				// char.IsDigit accepts any Unicode decimal digit, not only ASCII 0 to 9. An input
				// such as "(555) 123-4567" gives "5551234567".
				if(char.IsDigit(chVal))
				{
					strRawNumber.Append(chVal);
				}
				inPos++;
			}
			return strRawNumber.ToString();
		} //end: GetRawPhoneNumber()

	}//end class
}//end namespace
