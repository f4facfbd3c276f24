/*
 * Checkbox-list filter over either a set of users or one picklist, depending on which public
 * constructor runs. Both paths fill an internal ListItemCollection of display text plus ID string
 * with nothing selected; InitFromString then selects items, and each selection change goes through
 * SetItemSelected, which keeps _preEditFilterValue as a comma-joined list of selected texts in
 * selection order. CreateContent renders the items as checkboxes under Clear All and Check All
 * buttons, plus a current-user button for user pickers, each tagged with attributes carrying this
 * control's ID, item count and hidden field id for the client handlers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.Security;

using Act.Framework.PickLists;
using Act.Framework.Users;

namespace DataChartContent
{
	public class PickerControl : FilterControl
	{
		// either array of users or a single picklist will be passed into constructor or other methods
        private ListItemCollection _items;
        /// <summary>
        /// Only one of _allUsers and _picklist is set per instance; the other stays null.
        /// </summary>
        private User[] _allUsers;
		private PickList _picklist;

		private string _filterKey;

		// ID of current user (GUID as string)
        private string _currUserId;

        /// <summary>
        /// Comma-joined texts of selected items, e.g. "Ann,Bob"; reset to empty whenever the item
        /// list is rebuilt.
        /// </summary>
        private string _preEditFilterValue;

		// label that will be displayed on PickerControl GUI
		private string _labelText;

		// name of hidden field which stores the calculated filter value that will be sent to server
		// when the OK button is clicked
		private string _hdnValFieldId;

		// use member vars to keep track of whether this instance of the PickerControl represents
		// a user list or a picklist
		private bool _isUserPicker;

        /// <summary>
        /// Private, so each instance goes through one of the typed constructors, which still run
        /// the base constructor's GUID assignment.
        /// </summary>
        private PickerControl() : base() { }

		/// <summary>
		/// PickerControl constructor to create a control to filter based on user values
		/// </summary>
		/// <param name="allUsers">Users with which to populate the GUI</param>
		/// <param name="currUserId">ID of current user</param>
		public PickerControl( User[] allUsers, string currUserId ) : this()
		{
			this._allUsers = allUsers;
			this.IsUserPicker = true;
			this._currUserId = currUserId;
			// _currUserId is read only in CreateCheckboxList, where it flags the matching
			// checkbox.
			this.BuildListItems();
		}

		/// <summary>
		/// PickerControl constructor to create a control to filter based on given picklist
		/// </summary>
		/// <param name="picklist">Picklist from which to generate filter content</param>
        public PickerControl(PickList picklist)
            : this()
		{
            this._picklist = picklist;
            this.IsUserPicker = false;
            this.BuildListItems();
        }

        private Boolean IsUserPicker
        {
            get
            {
                return this._isUserPicker;
            }
            set
            {
                this._isUserPicker = value;
            }
        }

        private ListItemCollection Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }

        /// <summary>
        /// Built fresh on each read, in list order; gives an empty array when nothing is selected.
        /// </summary>
        private ListItem[] SelectedItems
        {
            get 
            { 
                ArrayList list = new ArrayList();
                foreach (ListItem item in this.Items)
                {
                    if (item.Selected)
                    {
                        list.Add(item);
                    }
                }
                return (ListItem[])list.ToArray( typeof( ListItem ) );
            }
        } 

        private void BuildListItems()
        {
            // A new collection drops all earlier selections, which is why the value string is
            // cleared at the end to match.
            this._items = new ListItemCollection();
            if ( this.IsUserPicker )
            {
                foreach( User u in this._allUsers)
                {
                    // Text is the display name and value the user ID as a string; that value is
                    // what gets compared with _currUserId.
                    this.AddItem( u.DisplayName, u.ID.ToString() );
                } // for
            }
            else
            {
                for ( int i = 0; i < this._picklist.Items.Count; i++ )
                {
                    // Picklist items use their Value as the display text and their ID as the list
                    // value.
                    this.AddItem( this._picklist.Items[i].Value.ToString(), this._picklist.Items[i].ID.ToString() );
                } // for
            }

            this._preEditFilterValue = string.Empty;
        }

        private void AddItem( string text, string value )
        {
            ListItem newItem = new ListItem( text, value );
            // Items start unselected and are added directly, not through SetItemSelected, so the
            // value string is untouched.
            newItem.Selected = false;
            this.Items.Add( newItem );
        }

        /// <summary>
        /// Returns the first match, so with duplicate texts the later items with the same text are
        /// never found.
        /// </summary>
        private ListItem GetItemByText( string text )
        {
            foreach( ListItem item in this.Items )
            {
                if ( item.Text == text )
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan that returns the first item whose value matches, or null.
        /// </summary>
        private ListItem GetItemByValue( string value )
        {
            foreach( ListItem item in this.Items )
            {
                if ( item.Value == value )
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Goes item by item through SetItemSelected, so with nothing selected beforehand, items A,
        /// B and C leave the value string as "A,B,C".
        /// </summary>
        private void CheckAll()
        {
            foreach( ListItem item in this.Items )
            {
                this.SetItemSelected( item, true );
            }
        }

        private void UncheckAll()
        {
            foreach( ListItem item in this.Items )
            {
                this.SetItemSelected( item, false );
            }
        }

        /// <summary>
        /// Texts with no matching item are skipped without error; selection order, and so the order
        /// in the value string, follows the input array.
        /// </summary>
        private void SelectItemsByText( string[] itemsToSelect )
        {
            foreach( string itemSelect in itemsToSelect )
            {
                ListItem item = this.GetItemByText( itemSelect );
                if ( item != null )
                {
                    this.SetItemSelected( item, true );
                }
            }
        }

        /// <summary>
        /// Sets the flag and keeps _preEditFilterValue in step by appending or removing this item's
        /// text.
        /// </summary>
        private void SetItemSelected( ListItem item, bool selected )
        {
            item.Selected = selected;
            string itemText = item.Text.ToString();
            string fullItemText = "," + item.Text;

            // already have one selected?
            if ( selected )
            {
                // The first selection sets the string outright and later ones append ",text", so
                // selecting "A" then "B" gives "A,B".
                if (this._preEditFilterValue == string.Empty)
                {
                    this._preEditFilterValue = itemText;
                }
                else
                {
                    this._preEditFilterValue += fullItemText;
                }
            }
            else 
            { // deselecting
                // are we deselecting our own text?
                if( this._preEditFilterValue == itemText )
                {
                    // The deselected text was the whole string, e.g. "A" with A deselected becomes
                    // empty.
                    this._preEditFilterValue = string.Empty;
                }
                else if( this._preEditFilterValue.StartsWith( itemText + "," ) )
                { // is our text first in the list?
                    // The text comes first, e.g. "A,B,C" minus A: skipping "A" and its comma
                    // leaves "B,C".
                    this._preEditFilterValue = this._preEditFilterValue.Substring( itemText.Length + 1 );
                }
                else
                { // not first or only selected
                    // A trailing comma lets the search for ",text," also hit the last entry, and
                    // ordinal matching keeps it exact; e.g. "A,B,C" becomes "A,B,C,", ",C," is
                    // found at 3, removing the two characters ",C" leaves "A,B," and dropping the
                    // final comma gives "A,B".
                    string padded = this._preEditFilterValue + ",";
                    int index = padded.IndexOf( fullItemText + ",", StringComparison.Ordinal );
                    if ( index >= 0 )
                    {
                        padded = padded.Remove( index, fullItemText.Length );
                    }
                    // If the text was not found, this only strips the padding comma and leaves the
                    // string as it was.
                    this._preEditFilterValue = padded.Substring( 0, padded.Length - 1 );
                }
            }
        }

		/// <summary>
		/// Identifies names of filter values that were serialized with a single quote instead of two
		/// </summary>
		/// <param name="origStrs">Array of values to analyze for single quotes</param>
		/// <returns>Fixed array of names</returns>
		private static string[] RestoreSingleQuotes( string[] origStrs )
		{
            // Each doubled quote collapses to one, e.g. "O''Brien" becomes "O'Brien", so it can
            // match an item's display text in SelectItemsByText.
            string[] retVal = new string[origStrs.Length];

			for ( int i = 0; i < origStrs.Length; i++ )
			{
				retVal[ i ] = origStrs[ i ].Replace( "''", "'" );
			}
			return retVal;
		}

		#region FilterControl overridden members
		public override string FilterKey
		{
			get
			{
				return this._filterKey;
			}
			set
			{
				this._filterKey = value;
			}
		}

		public override string PreEditFilterValue
		{
			get
			{
				return this._preEditFilterValue;
			}
		}

		public override string HiddenValueFieldId
		{
			get
			{
				return this._hdnValFieldId;
			}
			set
			{
				this._hdnValFieldId = value;
			}
		}

		public override string Label
		{
			get
			{
				return this._labelText;
			}
			set
			{
				this._labelText = value;
			}
		}

		public override void InitFromString(string initVal)
		{
			// Both "%" and blank or whitespace-only input mean select every item.
			if( initVal == "%" || initVal.Trim() == string.Empty )
			{	// will be default case, except when loading fromdiabled filter
				this.CheckAll();
			}
			else
			{
				// hard-coded single quote in next line is legit -- server filters just use single quotes
				// no matter what culture is involved
				string[] filterVals = initVal.TrimStart( char.Parse( "'" ) ).TrimEnd( char.Parse( "'" ) ).Split( new string[] { "','" }, StringSplitOptions.RemoveEmptyEntries );
				// The split above turns "'A','B''s'" into "A" and "B''s" by trimming the outer
				// quotes and splitting on the quote-comma-quote separators; this call then turns
				// the second one into "B's".
				filterVals = RestoreSingleQuotes( filterVals );
				// Selection follows the filter's order, so the value string lists texts in that
				// order rather than list order.
				this.SelectItemsByText( filterVals );
			}
		}

		/// <summary>
		/// Builds a new control tree on each call from the current items and their Selected flags,
		/// so it shows whatever InitFromString did beforehand.
		/// </summary>
		public override HtmlContainerControl CreateContent()
		{
			HtmlGenericControl fieldSet = new HtmlGenericControl( "fieldset" );
			fieldSet.Style[ HtmlTextWriterStyle.MarginRight ] = "0px";
			fieldSet.Style[ HtmlTextWriterStyle.MarginLeft ] = "0px";
			HtmlGenericControl legend = new HtmlGenericControl( "legend" );
			fieldSet.Controls.Add( legend );
			Label lbl = new Label();
			lbl.Text = this.Label;
			legend.Controls.Add( lbl );
			HtmlTable outerTable = new HtmlTable();
			outerTable.CellPadding = 0;
			outerTable.CellSpacing = 0;
			fieldSet.Controls.Add( outerTable );
			HtmlTableRow buttonRow = new HtmlTableRow();
			buttonRow.Style[ HtmlTextWriterStyle.PaddingTop ] = "8px";
			outerTable.Rows.Add( buttonRow );
			HtmlTableCell buttonCell = new HtmlTableCell();
			buttonRow.Cells.Add( buttonCell );
			buttonCell.Align = "right";
			buttonCell.Controls.Add( this.CreateButtonTable() );
			HtmlTableRow listRow = new HtmlTableRow();
			outerTable.Rows.Add( listRow );
			HtmlTableCell listCell = new HtmlTableCell();
			listCell.Style[ HtmlTextWriterStyle.PaddingTop ] = "5px";
			listRow.Cells.Add( listCell );
			HtmlGenericControl listDiv = new HtmlGenericControl( "div" );
			// Fixed 100px height with overflow auto, so long lists scroll instead of growing the
			// fieldset.
			listDiv.Style[ HtmlTextWriterStyle.Height ] = "100px";
			listDiv.Style[ HtmlTextWriterStyle.Width ] = "270px";
			listDiv.Style[ HtmlTextWriterStyle.Overflow ] = "auto";
			listDiv.Style[ HtmlTextWriterStyle.BackgroundColor ] = "#FFFFFF";
			listCell.Controls.Add( listDiv );
			listDiv.Controls.Add( this.CreateCheckboxList() );
			return fieldSet;
		}

		#endregion

		/// <summary>
		/// Constructs a table containing any of the following buttons:
		/// 1. "Set Filter to Current User" (user picker only)
		/// 2. "Clear All"
		/// 3. "Check All"
		/// </summary>
		/// <returns>The constructed table</returns>
		private HtmlTable CreateButtonTable()
		{
			HtmlTable outerTable = new HtmlTable();
			outerTable.CellPadding = 0;
			outerTable.CellSpacing = 0;
			outerTable.Border = 0;
			// The item count is taken once and written onto every button as itemcount.
			string numItems = this._items.Count.ToString();

			HtmlTableRow buttonRow = new HtmlTableRow();
			outerTable.Rows.Add( buttonRow );

			HtmlTableCell setUserCell;
			// Only user pickers get the current-user button, and in that case the clear button is
			// centred between it and the check button.
			if ( this.IsUserPicker )
			{
				setUserCell = new HtmlTableCell();
				buttonRow.Cells.Add( setUserCell );
				setUserCell.Align = "left";
				setUserCell.Style[ HtmlTextWriterStyle.PaddingRight ] = "4px";
				HtmlInputButton currUserButton = new HtmlInputButton();
				AccessKeyHelper.InitHtmlInputButton( currUserButton, LocStrings.CurrentUser );
				// The handlePickerButtonPressed handler receives the button itself, with ctrlId,
				// itemcount, action and hdnValFldId attributes; action tells curruser, clearall
				// and checkall apart.
				currUserButton.Attributes.Add( "ctrlId", this.ID );
				currUserButton.Attributes.Add( "itemcount", numItems );
				currUserButton.Attributes.Add( "class", "pickerBtn" );
				currUserButton.Attributes.Add( "action", "curruser" );
				currUserButton.Attributes.Add( "onclick", "handlePickerButtonPressed(this);" );
				currUserButton.Attributes.Add( "hdnValFldId", this.HiddenValueFieldId );
				setUserCell.Controls.Add( currUserButton );
			}

			HtmlTableCell clearButtonCell = new HtmlTableCell();
			buttonRow.Cells.Add( clearButtonCell );
			clearButtonCell.Style[ HtmlTextWriterStyle.PaddingRight ] = "4px";
			clearButtonCell.Style[ HtmlTextWriterStyle.PaddingLeft ] = "4px";
			if ( this.IsUserPicker )
			{
				clearButtonCell.Align = "center";
			}
			else
			{
				clearButtonCell.Align = "left";
			}
			HtmlInputButton clearButton = new HtmlInputButton();
			// User pickers use the _U variants of the LocStrings texts.
			string clearButtonText = ( this.IsUserPicker ? LocStrings.ClearAll_U : LocStrings.ClearAll );
			AccessKeyHelper.InitHtmlInputButton( clearButton, clearButtonText );
			clearButton.Attributes.Add( "ctrlId", this.ID );
			clearButton.Attributes.Add( "itemcount", numItems );
			clearButton.Attributes.Add( "class", "pickerBtn" );
			clearButton.Attributes.Add( "action", "clearall" );
			clearButton.Attributes.Add( "onclick", "handlePickerButtonPressed(this);" );
			clearButton.Attributes.Add( "hdnValFldId", this.HiddenValueFieldId );
			clearButtonCell.Controls.Add( clearButton );

			HtmlTableCell checkButtonCell = new HtmlTableCell();
			buttonRow.Cells.Add( checkButtonCell );
			checkButtonCell.Style[ HtmlTextWriterStyle.PaddingLeft ] = "4px";
			checkButtonCell.Align = "right";
			HtmlInputButton checkButton = new HtmlInputButton();
			string checkButtonText = ( this.IsUserPicker ? LocStrings.CheckAll_U : LocStrings.CheckAll );
			AccessKeyHelper.InitHtmlInputButton( checkButton, checkButtonText );
			checkButton.Attributes.Add( "ctrlId", this.ID );
			checkButton.Attributes.Add( "itemcount", numItems );
			checkButton.Attributes.Add( "class", "pickerBtn" );
			checkButton.Attributes.Add( "action", "checkall" );
			checkButton.Attributes.Add( "onclick", "handlePickerButtonPressed(this);" );
			checkButton.Attributes.Add( "hdnValFldId", this.HiddenValueFieldId );
			checkButtonCell.Controls.Add( checkButton );

			return outerTable;
		}

		private HtmlTable CreateCheckboxList()
		{
			HtmlTable checkboxTable = new HtmlTable();
			checkboxTable.CellPadding = 0;
			checkboxTable.CellSpacing = 0;
			checkboxTable.Border = 0;
			checkboxTable.Style[ HtmlTextWriterStyle.BorderCollapse ] = "collapse";
			// The row counter gives each checkbox a unique id such as <ID>_cb0, <ID>_cb1, which
			// the label's for attribute reuses.
			int rows = 0;
			foreach ( ListItem item in this._items)
			{
				HtmlTableRow row = new HtmlTableRow();
				HtmlTableCell cell = new HtmlTableCell();
				checkboxTable.Rows.Add( row );
				row.Cells.Add( cell );

				HtmlInputCheckBox cb = new HtmlInputCheckBox();
				cb.Attributes[ "id" ] = this.ID + "_cb" + rows.ToString();
				cb.Attributes[ "hdnValFldId" ] = this.HiddenValueFieldId;
				cb.Attributes[ "itemtext" ] = item.Text;
				cb.Attributes[ "onclick" ] = "handleCbClick(this);";
				if ( this.IsUserPicker )
				{   // to maintain a list of user guids 
					// Flags the checkbox whose user ID string equals _currUserId exactly; the
					// string comparison is case-sensitive.
					cb.Attributes[ "iscurrentuser" ] = ( item.Value == this._currUserId ? "true" : "false" );
				}
				// The rendered checked state comes from the item's Selected flag, set through
				// InitFromString or the check helpers.
				cb.Checked = item.Selected;
				cell.Controls.Add( cb );

				HtmlGenericControl label = new HtmlGenericControl( "label" );
				label.Attributes[ "for" ] = cb.Attributes[ "id" ];
				label.InnerText = item.Text;
				cell.Controls.Add( label );

				rows += 1;
			}
			return checkboxTable;
		}
	}
}
