/*
 * Parses one pipe-separated filter definition into a control type, a filter key, a label, an
 * optional default value and, for picklists, a name and possibly a GUID. All parsing happens in
 * the constructor, and the properties only return its results.
 */
using System;

namespace DataChartContent
{
	/// <summary>
	/// Data structure that reflects a row of cell XML used to construct filters for DataChart content
	/// </summary>
	public class FilterDefinition
	{
		private FilterControlType _ctrlType;
		private string _filterKey;
		private string _ctrlLabel;
		private string _defaultVal = string.Empty;
		private string _picklistName;
		private Guid _picklistID;

		/// <summary>
		/// Matched case-insensitively anywhere in the second field, but the picklist name is then
		/// cut from the start of the field by this prefix's length.
		/// </summary>
		const string PLDEF = "PICKLIST:";

		internal FilterDefinition( string filterDefnString, string compName )
		{
			string[] parts = filterDefnString.Split( new char[] {'|'} );
			// Fewer than two fields means no control type was given, so a definition such as
			// "Owner" alone throws.
			if ( parts.Length < 2 )
			{
				throw new ApplicationException( "Unexpected filter definition encountered - TODO: Localize" );
			}
			_ctrlLabel = parts[ 0 ];
			// Example: label "Due Date" with compName "chart1" gives the key "chart1_duedate".
			_filterKey = compName + "_" + _ctrlLabel.Replace(" ", "").ToLower();
			string ctrlKey = parts[ 1 ];
			int idx = ctrlKey.ToUpper().IndexOf( ( FilterDefinition.PLDEF ) );
			if ( idx != -1)
			{
				this._ctrlType = FilterControlType.Picklist;
                _picklistName = ctrlKey.Substring(PLDEF.Length).Trim();
                // If the name is not a GUID, the parse failure is swallowed, _picklistID keeps its
                // default Guid.Empty and _picklistName still holds the text.
                try
                {
                    Guid g = new Guid(_picklistName);
                    _picklistID = g;
                }
                catch
                {
                    // _picklistID is a guid and thus cannot be null, it will be Guid.Empty
                }
            }
            else
            {
                // Case-insensitive, so "bool", "Bool" and "BOOL" all map to Bool; any other token
                // throws.
                switch (parts[1].ToUpper())
                {
                    case "BOOL":
                        this._ctrlType = FilterControlType.Bool;
                        break;
                    case "CHECKINT":    // used for picklist related columns
                        this._ctrlType = FilterControlType.CheckInt;
                        break;
                    case "DATE":
                        this._ctrlType = FilterControlType.DatePicker;
                        break;
                    case "STRING":
                        this._ctrlType = FilterControlType.TextInput;
                        break;
                    case "USERS":
                        this._ctrlType = FilterControlType.UserPicker;
                        break;
                    default:
                        throw new ApplicationException("Unexpected filter definition encountered - TODO: Localize");
                } // switch
            } // if-else
            // A third field, when present, is the default value; any fields after the third are
            // ignored.
            if ( parts.Length > 2 )
			{
				this._defaultVal = parts[ 2 ];
			}
            

		} // ctor

		public FilterControlType ControlType
		{
			get
			{
				return this._ctrlType;
			}
		}

		public string ControlLabel
		{
			get
			{
				return this._ctrlLabel;
			}
		}

		public string FilterKey
		{
			get
			{
				return this._filterKey;
			}
		}

		public string DefaultValue
		{
			get
			{
				return this._defaultVal;
			}
		}

		public string PicklistName
		{
			get
			{
				return this._picklistName;
			}
		}

        public Guid PicklistID
        {
            get 
            {
                // Guid will never be null
                return this._picklistID;
            }
        }

	} // FilterDefinition class
}
