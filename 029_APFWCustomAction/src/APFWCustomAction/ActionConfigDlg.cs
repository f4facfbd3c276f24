/*
 * Shows a form where the user picks a database, chooses whether history is private, picks the
 * history format and chooses whether contacts are created. Separately, it turns a
 * semicolon-delimited settings string back into those same choices. The constructor fills every
 * caption from the customization object and places that object's database picker over a
 * placeholder label. Check-box and radio-button handlers copy each choice into fields, which the
 * Operations methods return once the form closes; the picker's selection is read back through the
 * customization object. ParseSettingsString is static and matches each field against localized
 * keywords cached in static fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;

namespace APFWCustomAction
{
	/// <summary>
	/// Dialog for allowing the user to choose which ACT! database to
	/// which to add a history item, whether the history item should
	/// be private, in what format the history item should be, and
	/// whether contacts should be created.
	/// </summary>
	internal partial class ActionConfigDlg : System.Windows.Forms.Form
	{
		IACTCustomActionCustomization customizationClass;
		private System.ValueType dataInfoGuid;
        private Act.Outlook.Service.Shared.SelectActDatabaseControl pickerControl;

        #region Instance Data

        #region Private members

        private bool m_bPrivate = false;
		private bool m_bCreateContact = false;
		private System.Windows.Forms.CheckBox historyPrivateCB;
		private System.Windows.Forms.GroupBox historyFormatOptionsGroup;
		private System.Windows.Forms.RadioButton asAttachmentRB;
		private System.Windows.Forms.RadioButton dateTimeSubjectMessageRB;
		private System.Windows.Forms.RadioButton dateTimeSubjectRB;
		private System.Windows.Forms.Label label1;
		private Act.Outlook.Service.Interfaces.HistoryFormatOptions m_nFormatOption = Act.Outlook.Service.Interfaces.HistoryFormatOptions.DateTimeSubject;
		private System.Windows.Forms.CheckBox createContacts;
		private System.Windows.Forms.Label selectActDatabaseControlPlaceholder;
		private string userSettingValue;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton;
		private System.ComponentModel.Container components = null;

		#endregion Private members

		#endregion Instance Data

		#region Construction

		public ActionConfigDlg(string origSettingValue, IACTCustomActionCustomization customizationClass)
			: base()
		{
			// Set only after every step succeeds; if any step throws, the finally block disposes
			// the half-built form and the exception still propagates.
			bool bOK = false;

			try
			{
				this.customizationClass = customizationClass;

				var newGuid = Guid.NewGuid();
				dataInfoGuid = newGuid;

				LoadStaticStrings(this.customizationClass);

				InitializeComponent();

				this.Text = this.customizationClass.dialogText;
				label1.Text = this.customizationClass.label1Text;
				historyPrivateCB.Text = this.customizationClass.historyPrivateCBText;
				createContacts.Text = this.customizationClass.createContactsText;
				historyFormatOptionsGroup.Text = this.customizationClass.historyFormatOptionsGroupText;
				dateTimeSubjectRB.Text = this.customizationClass.dateTimeSubjectRBText;
				dateTimeSubjectMessageRB.Text = this.customizationClass.dateTimeSubjectMessageRBText;
				asAttachmentRB.Text = this.customizationClass.asAttachmentRBText;
				OKButton.Text = this.customizationClass.OKButtonText;
				CancelButton.Text = this.customizationClass.CancelButtonText;

                // The picker comes from the customization object rather than the designer, so it
                // copies the placeholder label's position, size, tab order and anchoring to appear
                // where the designer laid out that label.
                pickerControl = this.customizationClass.DatabasePicker;
				pickerControl.Left = selectActDatabaseControlPlaceholder.Left;
				pickerControl.Top = selectActDatabaseControlPlaceholder.Top;
				pickerControl.Width = selectActDatabaseControlPlaceholder.Width;
				pickerControl.Height = selectActDatabaseControlPlaceholder.Height;
				pickerControl.TabIndex = selectActDatabaseControlPlaceholder.TabIndex;
				pickerControl.Anchor = selectActDatabaseControlPlaceholder.Anchor;
				pickerControl.Text = this.customizationClass.selectActDatabaseControlText;
				Controls.Add(pickerControl);

				// Stored exactly as given; the constructor does not parse it.
				userSettingValue = origSettingValue;

				bOK = true;
			}
			finally
			{
				if(!bOK)
				{
					this.Dispose();
				}
			}
		}

		/// <summary>
		/// Localized keywords shared by every instance and by ParseSettingsString, filled by
		/// LoadStaticStrings and compared case-insensitively against the settings fields.
		/// </summary>
		private static string historyPrivate = string.Empty;
		private static string historyPublic = string.Empty;
		private static string formatDateTimeSubject = string.Empty;
		private static string formatDateTimeSubjectMessage = string.Empty;
		private static string formatEmailAsAttachment = string.Empty;
		private static string createContact = string.Empty;
		private static string doNotCreateContact = string.Empty;
		private static void LoadStaticStrings(IACTCustomActionCustomization customizationClass)
		{
			// historyPrivate doubles as the loaded flag. All seven strings load together, taken
			// from whichever customizationClass makes the first call, and they load again on every
			// call for as long as that string comes back empty.
			if(string.IsNullOrEmpty(historyPrivate))
			{
				historyPrivate = LoadStringFromID(103, customizationClass);
				historyPublic = LoadStringFromID(102, customizationClass);
				formatDateTimeSubject = LoadStringFromID(104, customizationClass);
				formatDateTimeSubjectMessage = LoadStringFromID(105, customizationClass);
				formatEmailAsAttachment = LoadStringFromID(106, customizationClass);
				createContact = LoadStringFromID(107, customizationClass);
				doNotCreateContact = LoadStringFromID(108, customizationClass);
			}
		}
        /// <summary>
        /// Splits stringParse into up to four semicolon-separated fields: private flag, format,
        /// create-contacts and database name. Each non-null pointer receives a value, falling back
        /// to private, DateTimeSubject and no contact creation when its field is missing or
        /// unrecognized. databaseInfo and dataInfoGuid pass by reference to Module1 for database
        /// lookups.
        /// </summary>
        public unsafe static void ParseSettingsString(string stringParse, bool* p_privateOption,
            HistoryFormatOptions* p_formatOption, bool* p_createContacts, IACTCustomActionCustomization customizationClass,
            ref Act.Outlook.Service.Interfaces.IDatabaseInfo databaseInfo, ref ValueType dataInfoGuid)
		{
			int nLength = stringParse.Length;
			int nPos;
			int nNextSemicolon;
			string strPrivate = string.Empty;
			string strFormatOption = string.Empty;
			string strCreateContactsOption = string.Empty;
			string strDatabaseName = string.Empty;

			LoadStaticStrings(customizationClass);

			// Example with "a;b;c;d;": the first ';' is at 1, so strPrivate is "a". The next ';'
			// is at 3, giving strFormatOption "b" and nPos 3; the one at 5 gives "c" and nPos 5;
			// the one at 7 gives "d". A string with no ';' leaves every field empty, so only the
			// defaults apply.
			nPos = stringParse.IndexOf(";");
			if(nPos >= 0)
			{
				if(nPos > 0)
				{
					strPrivate = stringParse.Substring(0, nPos);
				}
				else
				{
					strPrivate = string.Empty;
				}

				if(nPos < stringParse.Length - 1)
				{
					nNextSemicolon = stringParse.IndexOf(";", nPos + 1);
					if(nNextSemicolon < 0)
					{
						// The format field may run to the end of the string without a closing ';'.
						nNextSemicolon = stringParse.Length;
					}

					strFormatOption = stringParse.Substring(nPos + 1, nNextSemicolon - nPos - 1);

					nPos = nNextSemicolon;
				}
				else
				{
					strFormatOption = string.Empty;
				}

				if(nPos < stringParse.Length - 1)
				{
					// Unlike the format field, the create-contacts and database fields are taken
					// only when a later ';' closes them, so "a;b;c;d" yields no database name.
					int nTempPos = stringParse.IndexOf(";", nPos + 1);
					if(nTempPos > nPos)
					{
						strCreateContactsOption = stringParse.Substring(nPos + 1, nTempPos - nPos - 1);
						nPos = nTempPos;
					}
				}

				if(nPos < stringParse.Length - 1)
				{
					int nTempPos = stringParse.IndexOf(";", nPos + 1);
					if(nTempPos > nPos)
					{
						strDatabaseName = stringParse.Substring(nPos + 1, nTempPos - nPos - 1);
					}
				}
			}

			// Defaults are written before any field is matched, so an unrecognized value leaves
			// its default in place.
			if(p_privateOption != null)
			{
				*p_privateOption = true;
			}

			if(p_formatOption != null)
			{
				*p_formatOption = HistoryFormatOptions.DateTimeSubject;
			}

			if(p_createContacts != null)
			{
				*p_createContacts = false;
			}

			// With p_privateOption null the first field is not examined at all, not even as a
			// database name.
			if(p_privateOption != null &&
				!string.IsNullOrEmpty(strPrivate))
			{
				if(0 == string.Compare(strPrivate, historyPrivate, true))
				{
					*p_privateOption = true;
				}
				else if(0 == string.Compare(strPrivate, historyPublic, true))
				{
					*p_privateOption = false;
				}
				else
				{
					// We have to clear out everything else inasmuch as this is simply the name
					// of a database and not any formatting information.
					strFormatOption = string.Empty;
					strCreateContactsOption = string.Empty;
					strDatabaseName = string.Empty;

					// We must have a database name if we don't have the magic strings,
					// so retrieve it and set the history and/or create options as well (if
					// the passed-in variables are not null).
					Module1.RetrieveDatabasePlusSettings(strPrivate, ref databaseInfo, ref dataInfoGuid,
						p_privateOption, p_formatOption, p_createContacts);
				}
			}

			if(p_formatOption != null &&
				!string.IsNullOrEmpty(strFormatOption))
			{
				// Compare with ignoreCase true makes matching case-insensitive; a value matching
				// none of the three keywords keeps DateTimeSubject.
				if(0 == string.Compare(strFormatOption, formatDateTimeSubject, true))
				{
					*p_formatOption = HistoryFormatOptions.DateTimeSubject;
				}
				else if(0 == string.Compare(strFormatOption, formatDateTimeSubjectMessage, true))
				{
					*p_formatOption = HistoryFormatOptions.DateTimeSubjectMessage;
				}
				else if(0 == string.Compare(strFormatOption, formatEmailAsAttachment, true))
				{
					*p_formatOption = HistoryFormatOptions.EmailAsAttachment;
				}
			}

			if(p_createContacts != null &&
				!string.IsNullOrEmpty(strCreateContactsOption))
			{
				if(0 == string.Compare(strCreateContactsOption, createContact, true))
				{
					*p_createContacts = true;
				}
				else if(0 == string.Compare(strCreateContactsOption, doNotCreateContact, true))
				{
					*p_createContacts = false;
				}
			}

			// Runs whenever a fourth field was read, whatever the pointers are. It is empty after
			// the first field was treated as a database name, so no second lookup happens then.
			if(!string.IsNullOrEmpty(strDatabaseName))
			{
				Module1.RetrieveDatabase(strDatabaseName, ref databaseInfo, ref dataInfoGuid);
			}
		}
		#endregion Construction

		#region Operations

		/// <summary>
		/// These return what the check-box and radio-button handlers last recorded; if the user
		/// changes nothing, the two flags stay false.
		/// </summary>
		public bool CreateContact()
		{
			return m_bCreateContact;
		}

		public bool HistoryPrivate()
		{
			return m_bPrivate;
		}

		public Act.Outlook.Service.Interfaces.HistoryFormatOptions FormatOption()
		{
			return m_nFormatOption;
		}

		/// <summary>
		/// Reads the current selection through the customization object, whose cached picker is the
		/// control this constructor placed on the form.
		/// </summary>
		public Act.Outlook.Service.Interfaces.IDatabaseInfo SelectedDatabase()
		{
			return customizationClass.SelectedDatabase;
		}

		#endregion Operations

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// base.Dispose runs in finally, so the form and its child controls are released even
			// if disposing components throws.
			try
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionConfigDlg));
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.historyPrivateCB = new System.Windows.Forms.CheckBox();
			this.historyFormatOptionsGroup = new System.Windows.Forms.GroupBox();
			this.asAttachmentRB = new System.Windows.Forms.RadioButton();
			this.dateTimeSubjectMessageRB = new System.Windows.Forms.RadioButton();
			this.dateTimeSubjectRB = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.createContacts = new System.Windows.Forms.CheckBox();
			this.selectActDatabaseControlPlaceholder = new System.Windows.Forms.Label();
			this.historyFormatOptionsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton
			// 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CancelButton, "CancelButton");
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// historyPrivateCB
			// 
			resources.ApplyResources(this.historyPrivateCB, "historyPrivateCB");
			this.historyPrivateCB.Name = "historyPrivateCB";
			this.historyPrivateCB.UseVisualStyleBackColor = true;
			this.historyPrivateCB.CheckedChanged += new System.EventHandler(this.historyPrivateCB_CheckedChanged);
			// 
			// historyFormatOptionsGroup
			// 
			this.historyFormatOptionsGroup.Controls.Add(this.asAttachmentRB);
			this.historyFormatOptionsGroup.Controls.Add(this.dateTimeSubjectMessageRB);
			this.historyFormatOptionsGroup.Controls.Add(this.dateTimeSubjectRB);
            this.historyFormatOptionsGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.historyFormatOptionsGroup, "historyFormatOptionsGroup");
			this.historyFormatOptionsGroup.Name = "historyFormatOptionsGroup";
			this.historyFormatOptionsGroup.TabStop = false;
			// 
			// asAttachmentRB
			// 
			resources.ApplyResources(this.asAttachmentRB, "asAttachmentRB");
			this.asAttachmentRB.Name = "asAttachmentRB";
			this.asAttachmentRB.UseVisualStyleBackColor = true;
			this.asAttachmentRB.CheckedChanged += new System.EventHandler(this.asAttachmentRB_CheckedChanged);
			// 
			// dateTimeSubjectMessageRB
			// 
			resources.ApplyResources(this.dateTimeSubjectMessageRB, "dateTimeSubjectMessageRB");
			this.dateTimeSubjectMessageRB.Name = "dateTimeSubjectMessageRB";
			this.dateTimeSubjectMessageRB.UseVisualStyleBackColor = true;
			this.dateTimeSubjectMessageRB.CheckedChanged += new System.EventHandler(this.dateTimeSubjectMessageRB_CheckedChanged);
			// 
			// dateTimeSubjectRB
			// 
			resources.ApplyResources(this.dateTimeSubjectRB, "dateTimeSubjectRB");
			this.dateTimeSubjectRB.Checked = true;
			this.dateTimeSubjectRB.Name = "dateTimeSubjectRB";
			this.dateTimeSubjectRB.TabStop = true;
			this.dateTimeSubjectRB.UseVisualStyleBackColor = true;
			this.dateTimeSubjectRB.CheckedChanged += new System.EventHandler(this.dateTimeSubjectRB_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// createContacts
			// 
			resources.ApplyResources(this.createContacts, "createContacts");
			this.createContacts.Name = "createContacts";
			this.createContacts.UseVisualStyleBackColor = true;
			this.createContacts.CheckedChanged += new System.EventHandler(this.createContacts_CheckedChanged);
			// 
			// selectActDatabaseControlPlaceholder
			// 
			resources.ApplyResources(this.selectActDatabaseControlPlaceholder, "selectActDatabaseControlPlaceholder");
			this.selectActDatabaseControlPlaceholder.Name = "selectActDatabaseControlPlaceholder";
			// 
			// ActionConfigDlg
			// 
			this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.selectActDatabaseControlPlaceholder);
			this.Controls.Add(this.createContacts);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.historyPrivateCB);
			this.Controls.Add(this.historyFormatOptionsGroup);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);            
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActionConfigDlg";
			this.historyFormatOptionsGroup.ResumeLayout(false);
			this.historyFormatOptionsGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The button's DialogResult of OK is applied to the form when it is clicked, so a caller
		/// can still tell OK apart from Cancel after this Close.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void historyPrivateCB_CheckedChanged(object sender, System.EventArgs e)
		{
			m_bPrivate = historyPrivateCB.Checked;
		}

		/// <summary>
		/// Each radio handler assigns its own format; dateTimeSubjectRB starts checked, which
		/// matches the initial value of m_nFormatOption.
		/// </summary>
		private void dateTimeSubjectRB_CheckedChanged(object sender, System.EventArgs e)
		{
			m_nFormatOption = Act.Outlook.Service.Interfaces.HistoryFormatOptions.DateTimeSubject;
		}

		private void dateTimeSubjectMessageRB_CheckedChanged(object sender, System.EventArgs e)
		{
			m_nFormatOption = Act.Outlook.Service.Interfaces.HistoryFormatOptions.DateTimeSubjectMessage;
		}

		private void asAttachmentRB_CheckedChanged(object sender, System.EventArgs e)
		{
			m_nFormatOption = Act.Outlook.Service.Interfaces.HistoryFormatOptions.EmailAsAttachment;
		}

		/// <summary>
		/// Mirrors the check box into m_bCreateContact, which CreateContact returns.
		/// </summary>
		private void createContacts_CheckedChanged(object sender, System.EventArgs e)
		{
			m_bCreateContact = createContacts.Checked;
		}
	}
}
