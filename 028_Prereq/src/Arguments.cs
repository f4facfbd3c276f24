using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions; 

namespace Prereq
{
	/// <summary>
	/// Arguments class
	/// </summary>
	public class Arguments
	{
		// Variables
		private StringDictionary Parameters;

		// Constructor
		public Arguments(string[] Args)
		{
			Parameters = new StringDictionary();
			// Split with a limit of 3 yields 1 part for a bare value, 2 for "-name" (empty leading
			// part plus name) and 3 for "-name=value" or "/name:value".
			Regex Spliter = new Regex(@"^-{1,2}|^/|=|:", 
				RegexOptions.IgnoreCase|RegexOptions.Compiled);

			// Strips one optional quote from each end, so "'x'" becomes x.
			Regex Remover = new Regex(@"^['""]?(.*?)['""]?$", 
				RegexOptions.IgnoreCase|RegexOptions.Compiled);

			string Parameter = null;
			string[] Parts;

			// Valid parameters forms:
			// {-,/,--}param{ ,=,:}((",')value(",'))
			// Examples: 
			// -param1 value1 --param2 /param3:"Test-:-work" 
			//   /param4=happy -param5 '--=nice=--'
			foreach(string Txt in Args)
			{
				// Look for new parameters (-,/ or --) and a
				// possible enclosed value (=,:)
				Parts = (Parameter != null && !Regex.IsMatch(Txt, @"^-|^/"))
					? new string[] { Txt }
					: Spliter.Split(Txt,3);

				switch(Parts.Length)
				{
					// Found a value (for the last parameter 
					// found (space separator))
					case 1:
						if(Parameter != null)
						{
							// The first occurrence of a parameter wins; later duplicates are
							// ignored.
							if(!Parameters.ContainsKey(Parameter)) 
							{
								Parts[0] = 
									Remover.Replace(Parts[0], "$1");

								Parameters.Add(Parameter, Parts[0]);
							}
							Parameter=null;
						}
						// else Error: no parameter waiting for a value (skipped)
						break;

						// Found just a parameter
					case 2:
						// The last parameter is still waiting. 
						// With no value, set it to true.
						if(Parameter!=null)
						{
							// A switch followed directly by another switch is stored as "true".
							if(!Parameters.ContainsKey(Parameter)) 
								Parameters.Add(Parameter, "true");
						}
						Parameter=Parts[1];
						break;

						// Parameter with enclosed value
					case 3:
						// The last parameter is still waiting. 
						// With no value, set it to true.
						if(Parameter != null)
						{
							if(!Parameters.ContainsKey(Parameter)) 
								Parameters.Add(Parameter, "true");
						}

						Parameter = Parts[1];

						// Remove possible enclosing characters (",')
						if(!Parameters.ContainsKey(Parameter))
						{
							Parts[2] = Remover.Replace(Parts[2], "$1");
							Parameters.Add(Parameter, Parts[2]);
						}

						Parameter=null;
						break;
				}
			}
			// In case a parameter is still waiting
			if(Parameter != null)
			{
				if(!Parameters.ContainsKey(Parameter)) 
					Parameters.Add(Parameter, "true");
			}
		}

		// Retrieve a parameter value if it exists 
        public string this[string Param]
		{	get
			{
                // StringDictionary returns null for an absent parameter and compares keys
                // case-insensitively.
                return(Parameters[Param]);
			}
		}
	}
}
