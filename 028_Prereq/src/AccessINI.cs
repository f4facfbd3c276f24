using System;
using System.IO;
using System.Collections;
using Prereq.Exceptions;
namespace Prereq	
{
	/// <summary>
	/// class for accessing INI files
	/// </summary>
	public class AccessINI
	{
		/// <summary>
		/// Dictionary for Keys (sections)
		/// </summary>
		private Hashtable Keys;

		/// <summary>
		/// Dictionary for orphant Values
		/// </summary>
		private Hashtable Values;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public AccessINI()
		{
			Keys =  new Hashtable();
			Values = new Hashtable();
		}

		/// <summary>
		/// Constructor from TextReader
		/// </summary>
		/// <param name="tr">Text reader</param>
		public AccessINI(TextReader tr)
		{
			Keys =  new Hashtable();
			Values = new Hashtable();
			
			// Parse throws InvalidInputException on a malformed line, so this constructor can fail
			// part way through.
			Parse(tr);
		}

		/// <summary>
		/// Query for ini key value
		/// </summary>
		/// <param name="Key">Section name</param>
		/// <param name="ValueName">Value name</param>
		/// <returns>Value</returns>
		public String GetValue(String Key, String ValueName)
		{
			// Sections are a Hashtable of Hashtables keyed by exact section name; a missing
			// section or value throws rather than returning null.
			Hashtable KeyValues = (Hashtable) Keys[Key];
			if (KeyValues != null)
			{
				if (KeyValues.ContainsKey(ValueName))
				{
					return (String) KeyValues[ValueName];
				}
				else
				{
                    throw new ValueDoesntExistException();
				}
			}
			else
			{
                throw new KeyDoesntExistException();
			}
		}

		/// <summary>
		/// Query for ini key value without key
		/// </summary>
		/// <param name="ValueName">Value name</param>
		/// <returns>Value</returns>
		public String GetValue(String ValueName)
		{
			if (Values.ContainsKey(ValueName))
			{
				return (String) Values[ValueName];
			}
			else
			{
                throw new ValueDoesntExistException();
			}
		}

		/// <summary>
		/// Inspect if the section exists
		/// </summary>
		/// <param name="KeyName">KeyName</param>
		/// <returns>If exists</returns>
		private bool KeyExists(String KeyName)
		{
			return Keys.Contains(KeyName);
		}

		/// <summary>
		/// Inspect if the key exists
		/// </summary>
		/// <param name="KeyName">Section name</param>
		/// <param name="ValueName">Key name</param>
		/// <returns>If exists</returns>
		private bool ValueExists(String KeyName, String ValueName)
		{
			Hashtable KeyValues = (Hashtable) Keys[KeyName];

			if (KeyValues != null)
			{
				return KeyValues.Contains(ValueName);
			}
			else
			{
				throw new KeyDoesntExistException();
			}
		}

		/// <summary>
		/// Inspect if the orphant key exists
		/// </summary>
		/// <param name="ValueName">Key name</param>
		/// <returns>If exists</returns>
		private bool ValueExists(String ValueName)
		{
			return Values.Contains(ValueName);
		}

		/// <summary>
		/// Write a value in an existing section
		/// </summary>
		/// <param name="Key">Section name</param>
		/// <param name="ValueName">Key name</param>
		/// <param name="Value">Value</param>
		
		public void SetValue(String Key, String ValueName, String Value)
		{
			Hashtable KeyValues = (Hashtable) Keys[Key];
			if (KeyValues != null)
			{
				KeyValues[ValueName] = Value;
			}
			else
			{
				throw new KeyDoesntExistException();
			}
		}

		/// <summary>
		/// Write an orphant value
		/// </summary>
		/// <param name="ValueName">Value name</param>
		/// <param name="Value">Value</param>
		public void SetValue(String ValueName, String Value)
		{
			Values[ValueName] = Value;
		}

		/// <summary>
		/// Add a new section
		/// </summary>
		/// <param name="NewKey">Name for new section</param>
		public void AddKey(String NewKey)
		{
			Hashtable SubValues = new Hashtable();

			// Replaces any existing section of the same name with an empty one; Parse checks
			// ContainsKey first so repeated headers merge instead.
			Keys[NewKey] = SubValues;
		}

		/// <summary>
		/// Save INI back to TextWriter
		/// </summary>
		/// <param name="sw">TextWriter</param>
		public void Save(TextWriter sw)
		{
			// Orphan values are written before any section so they read back as orphans; Hashtable
			// order means key order is not preserved.
			IDictionaryEnumerator enm = Values.GetEnumerator();

			while (enm.MoveNext())
			{
				sw.WriteLine("{0} = {1}", enm.Key, enm.Value);
			}

			enm = Keys.GetEnumerator();
			
			while (enm.MoveNext())
			{
				IDictionaryEnumerator enm2 = ((Hashtable) enm.Value).GetEnumerator();

				sw.WriteLine("[{0}]", enm.Key);

				while (enm2.MoveNext())
				{
					sw.WriteLine("{0} = {1}", enm2.Key, enm2.Value);
				}
			}
		}
		
		/// <summary>
		/// Parse the INI text reader
		/// </summary>
		/// <param name="sr">Stream reader</param>
		void Parse(TextReader sr)
		{

			Hashtable CurrentSection = null;
			string s;
			string value1, value2;
			IniParamReader reader = new IniParamReader(sr);

			while ((s = reader.ReadNext()) != null)
			{
				//move past whitespace
				int start = 0;
				// Whitespace-only lines and lines starting with ';' are skipped.
				while (start < s.Length && Char.IsWhiteSpace(s, start))
					start++;

				if (start < s.Length
					&& s[start] != ';') //ignore comments & whitespace lines
				{
					int end;
					if (s[start] == '[')
					{
						//this is a section
						end = s.IndexOf(']', start);
						if (end == -1)
						{
                            throw new InvalidInputException();
						}

						// For "[ Main ] ; note" the section name is "Main"; text after ']' must be
						// whitespace or a ';' comment or the line is rejected.
						string key = s.Substring(start + 1, end - start - 1).Trim();

						if (!Keys.ContainsKey(key))
						{
							AddKey(key);
						}

						// Later values go into this section until the next header; values before
						// any header go to the orphan table.
						CurrentSection = (Hashtable) Keys[key];

						do
						{
							end++;
						}while (s.Length > end && Char.IsWhiteSpace(s, end));

						// Ignore comments
						if (s.Length > end && s[end] != ';')
						{
							throw new InvalidInputException();
						}
					}
					else
					{
						//this is a value
						//get the '=' inside the current string
						end = s.IndexOf('=', start);

						if (end == -1)
						{
                            throw new InvalidInputException();
						}

						//get value name
						value1 = s.Substring(start, end - start).Trim();

						//get actual value
						start = s.IndexOf(';', end + 1);

						if (start != -1) {    //there is a comment
							value2 = s.Substring(end + 1, start - (end+1)).Trim();
						}
						else {
							value2 = s.Substring(end + 1).Trim();
						}

						if (CurrentSection != null)
						{
							// A repeated name overwrites the earlier value.
							CurrentSection[value1] = value2;
						}
						else
						{
							Values[value1] = value2;
						}						
					}
				}
			}
		}

        public void WriteToINIFile(string message, string outputFile)
        {
            // Appends to the file, creating it if needed.
            StreamWriter sw = File.AppendText(outputFile);
            sw.WriteLine (message );
            sw.Flush();
            sw.Close();
        }
	}
}
