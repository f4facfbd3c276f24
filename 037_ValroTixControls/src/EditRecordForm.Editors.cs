/*
 * Reads the values shown in a record form's layout editors back into field values, and saves the
 * chosen layout as the user's default for the table. Each column's alias, data type and table
 * settings decide which control type is read and how its value is turned into a stored value.
 * Checked combo boxes share state through CheckedValuesByControl: SaveCheckedValues writes each
 * control's comma-joined text under its name, and HandleCustomDisplayText reads it back. So a
 * control's entry must be stored before its display text is asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraBars.Ribbon;

using Act.Framework;
using Act.Framework.Database;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Scripting;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;

namespace ValroTix.Controls
{
	public partial class EditRecordForm : RibbonForm
	{
		/// <summary>
		/// Components are released only when disposing. The script engine, Record and
		/// ParentRecordEntity are disposed after base disposal on either path, then set to null so
		/// a repeated call skips them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Components != null)
					Components.Dispose();
			}
			base.Dispose(disposing);
			if (scriptEngine != null)
				scriptEngine.Dispose();
			scriptEngine = null;
			if (Record != null)
				Record.Dispose();
			Record = null;
			if (ParentRecordEntity != null) ParentRecordEntity.Dispose();
			ParentRecordEntity = null;
		}

		#region Functions
		/// <summary>
		/// Returns the value to store for the field whose alias is tag, taken from the control in
		/// layoutControlItem. Picture fields and parent links are checked before the data-type
		/// switch. It returns null for an unknown alias, for memo fields, and when a long text,
		/// numeric, date or time control is not of the expected type.
		/// </summary>
		private object CreateFieldEditor(string tag, LayoutControlItem layoutControlItem)
		{
			// Find the column by its alias
			MutableEntityFieldDescriptor column = customTable.CustomFields.Where(arg => arg.Alias == tag).FirstOrDefault();
			if (column == null)
			{
				logger.LogMessage("Unable to find the field " + tag);
				return null;
			}

			// Pictures are stored in long text fields
			if (column.Type == FieldDataType.LongText && TableSettings.PictureFields.Keys.Contains(column.Guid.ToString()))
			{
				PictureEdit pictureEdit = layoutControlItem.Control as PictureEdit;
				// The picture is stored as base64 text in the long text field.
				return ImageToBase64Text(pictureEdit.Image);
			}

			// When linking to a parent record we need to ensure we get the correct control.
			if (column.Name != null && TableSettings.GetParentRecordLink(column.Name) != null)
			{
				ucLinkToParent ucLink = layoutControlItem.Control as ucLinkToParent;
				// An empty selection is returned as "" rather than null, so the field is cleared.
				if (string.IsNullOrEmpty(ucLink.SelectedParentRecord))
					return "";
				return ucLink.SelectedParentRecord;
			}

			// Based on the column datatype convert it from the edit control to the value
			switch (column.Type)
			{
				// Numeric and String
				case FieldDataType.Int16:
				case FieldDataType.Int32:
				case FieldDataType.Int64:
				case FieldDataType.VarChar:
				case FieldDataType.Text:
				case FieldDataType.Numeric:
				case FieldDataType.DropDown:
				case FieldDataType.TableLookUp:
					// If it is one of the special activity fields then we should get the value from the activity record that is linked to
					if (TableSettings.ActivityFields.Keys.Contains(column.Guid.ToString()))
					{
						ucLinkToActivity ucLink = layoutControlItem.Control as ucLinkToActivity;
						if (ucLink.ActivityEntity != null)
						{
							return ucLink.ActivityEntity.Guid.ToString();
						}
						return "";
					}

					// Handle different links.
					if (TableSettings.LinkFields.Keys.Contains(column.Guid.ToString()))
					{
						// The settings are matched by the Guid held in the value, while the check
						// above tests the key string.
						KeyValuePair<string, LinkFieldProperties> kvp = TableSettings.LinkFields.FirstOrDefault(arg => arg.Value.Guid == column.Guid);

						if (kvp.Value.LinkType.Guid == Act.Framework.Database.LinkType.TypeContactLink.Guid)
						{
							ucLinkToContacts ucLink = layoutControlItem.Control as ucLinkToContacts;
							if (ucLink.SelectedContacts != null)
							{
								// Only the first selected contact's ID is stored. The same
								// first-item rule holds for companies, opportunities and groups
								// below.
								Guid entityGuid = ((ContactList)ucLink.SelectedContacts)[0].ID;
								return entityGuid.ToString();
							}
						}
						else if (kvp.Value.LinkType.Guid == Act.Framework.Database.LinkType.TypeCompanyLink.Guid)
						{
							ucLinkToCompanies ucLink = layoutControlItem.Control as ucLinkToCompanies;
							if (ucLink.SelectedCompanies != null)
							{
								Guid entityGuid = ((CompanyList)ucLink.SelectedCompanies)[0].ID;
								return entityGuid.ToString();
							}
						}
						else if (kvp.Value.LinkType.Guid == Act.Framework.Database.LinkType.TypeOpportunityLink.Guid)
						{
							ucLinkToOpporunities ucLink = layoutControlItem.Control as ucLinkToOpporunities;
							if (ucLink.SelectedOpportunities != null)
							{
								Guid entityGuid = ucLink.SelectedOpportunities[0].ID;
								return entityGuid.ToString();
							}
						}
						else if (kvp.Value.LinkType.Guid == Act.Framework.Database.LinkType.TypeGroupLink.Guid)
						{
							ucLinkToGroups ucLink = layoutControlItem.Control as ucLinkToGroups;
							if (ucLink.Groups != null)
							{
								Guid entityGuid = ucLink.Groups[0].ID;
								return entityGuid.ToString();
							}
						}
						// Reached when the link type matches none of the four, or when nothing is
						// selected.
						return "";
					}

					// Plain numeric and text types are read as the editor's text, so numbers come
					// back as strings.
					TextEdit textBox = layoutControlItem.Control as TextEdit;
					return textBox.Text;

				// Long text (Memos). Ensure the multiline is done properly.
				case FieldDataType.LongText:
					MemoEdit textEdit = layoutControlItem.Control as MemoEdit;
					if (textEdit!=null)
						return textEdit.Text;
					// A long text field whose control is not a MemoEdit falls through to null.
					break;

				// Memo fields
				case FieldDataType.MemoField:
					// Memo fields produce no value here and end as null.
					break;

				// Check box fields.
				case FieldDataType.Checkbox:
					CheckEdit checkEdit = layoutControlItem.Control as CheckEdit;
					return checkEdit.Checked;

				// Percentage count, currency and decimal
				case FieldDataType.Currency:
				case FieldDataType.Decimal:
				case FieldDataType.Percentage:
				case FieldDataType.Precent:
				case FieldDataType.PrecentWithoutSymbol:
					// A percentage editor is tried first, then a SpinEdit. Both give the editor's
					// Value.
					ucPercentageEdit percentageEdit = layoutControlItem.Control as ucPercentageEdit;
					if (percentageEdit != null)
						return percentageEdit.Value;
					SpinEdit spinEdit = layoutControlItem.Control as SpinEdit;
					if (spinEdit != null)
						return spinEdit.Value;
					break;

				// Date fields
				case FieldDataType.DateOnly:
				case FieldDataType.DateTime:
				case FieldDataType.Timeless:
					DateEdit dateEdit = layoutControlItem.Control as DateEdit;
					if (dateEdit != null)
						return dateEdit.DateTime;
					break;

				// Time fields
				case FieldDataType.Time:
					TimeEdit timeEdit = layoutControlItem.Control as TimeEdit;
					if (timeEdit != null)
						return timeEdit.Time;
					break;
			}
			return (null);
		}
		#region Check Controls
		/// <summary>
		/// Makes the list behave like a single choice. For example, with items 0 and 2 checked,
		/// checking item 1 gives e.Index 1, so items 0 and 2 are collected and unchecked.
		/// Unchecking raises no further work here because only the Checked state is handled.
		/// </summary>
		private void HandleItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Only remove the other checked values when an item gets checked so that only one stays checked.
			if (e.State == CheckState.Checked)
			{
				CheckedListBoxControl checkedListBoxControl = sender as CheckedListBoxControl;

				// Get a list of all checkboxes items that are currently checked
				var checkedIndexes = checkedListBoxControl.CheckedIndices;
				// Items are gathered first and unchecked afterwards, so CheckedIndices is not
				// changed while it is being enumerated.
				List<CheckedListBoxItem> checkedItems = new List<CheckedListBoxItem>();
				foreach (int index in checkedIndexes)
				{
					if (index != e.Index)
						checkedItems.Add(checkedListBoxControl.Items[index]);
				}

				// Then remove them
				foreach (CheckedListBoxItem checkedItem in checkedItems)
					checkedItem.CheckState = CheckState.Unchecked;
			}
		}

		private void HandleCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			CheckedComboBoxEdit ccb = sender as CheckedComboBoxEdit;
			// Shows the cached joined text instead of the editor's own display text.
			e.DisplayText = CheckedValuesByControl[ccb.Name];
		}

		/// <summary>
		/// Joins the checked pick-list values with ", ". For example, checked values A, B and C
		/// give "A, B, C". A null list stores "".
		/// </summary>
		private void SaveCheckedValues(object sender, EventArgs e)
		{
			CheckedComboBoxEdit ccb = sender as CheckedComboBoxEdit;
			List<object> objects = ccb.Properties.Items.GetCheckedValues();
			string checkResults = "";
			if (objects != null)
			{
				for (int itemIndex = 0; itemIndex < objects.Count; itemIndex++)
				{
					PickListItemValue value = (PickListItemValue)objects[itemIndex];
					checkResults += value.Value;
					if (itemIndex != objects.Count - 1)
						checkResults += ", ";
				}
				CheckedValuesByControl[ccb.Name] = checkResults;
			}
			else
				CheckedValuesByControl[ccb.Name] = "";
		}
		#endregion
		/// <summary>
		/// Removes a leading "Found: " (7 characters), so "Found: Smith" becomes "Smith". Null or
		/// empty input gives "".
		/// </summary>
		private string StripPrefix(String html)
		{
			if (String.IsNullOrEmpty(html))
				return "";

			if (html.StartsWith("Found: "))
			{
				return html.Substring(7, html.Length - 7);
			}
			return html;
		}
		#endregion

		#region Actions	
		/// <summary>
		/// Stores LayoutSelector.Text as the default layout name for TableName in the personal
		/// settings file under the user's application data folder. The entry is created when
		/// missing and updated otherwise. Any exception is shown to the user in a message box and
		/// not rethrown.
		/// </summary>
		private void SaveLayout(object sender, EventArgs e)
		{
			try
			{
				// Get the user settings
				PersonalSettingsManager settingsManager = new PersonalSettingsManager(PhysicalFileLayout.GetUserApplicationDataFolder());
				PersonalSettingsObject settingsObject = (PersonalSettingsObject)settingsManager.ReadPersonalSettings();

				// In the case where the user settings don't exist, add them.
				if (settingsObject == null)
					settingsObject = new PersonalSettingsObject();

				// Get the default layout
				DefaultLayout defaultLayout = settingsObject.DefaultLayouts.FirstOrDefault(arg => arg.TableName == TableName);
				if (defaultLayout == null)
				{
					// The first save for a table adds a new entry rather than replacing settings
					// for other tables.
					DefaultLayout newDefaultLayout = new DefaultLayout()
					{
						DefaultLayoutName = LayoutSelector.Text,
						TableName = TableName
					};
					settingsObject.DefaultLayouts.Add(newDefaultLayout);
				}
				else
				{
					defaultLayout.DefaultLayoutName = LayoutSelector.Text;
					defaultLayout.TableName = TableName;
				}
				
				// Write the personal settings
				settingsManager.WritePersonalSettings(settingsObject);
				// Set only after the write succeeds, so a failed save leaves the reload flag
				// untouched.
				ReloadLayout = true;
				MessageBox.Show(ValroTix.Lang.Strings.ResourceManager.GetString("StringLayoutSaved"), ValroTix.Lang.Strings.ResourceManager.GetString("TitleEditRecord"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ValroTix.Lang.Strings.ResourceManager.GetString("TitleEditRecord"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void HandleKeyDown(object sender, KeyEventArgs e)
		{

		}

		private void HandleNoOp(object sender, EventArgs e)
		{

		}
		#endregion	
	}
}
