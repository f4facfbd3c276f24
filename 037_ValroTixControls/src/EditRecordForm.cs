/*
 * Configures every editor on the record form's data layout according to the custom field it shows.
 * Each layout item's Tag, once stripped of its prefix, is matched against customTable.CustomFields
 * and customTable.ExtendedFieldProperties. The match then picks a setup path: fixed user fields,
 * child grids, links to parents, activities or other records, or typed editors for time, boolean,
 * date, picture, text-like and numeric fields. IsEditing decides throughout whether a new record
 * gets default values or the loaded values are left alone. Pick lists that drive a cascade get
 * OnCascadeChanged, which rebuilds the dependent pick lists from cascadingDropdowns and, once
 * isInitialized is set, puts back the dependent's previous value.
 */
using System;
using DevExpress.XtraEditors;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using ValroTix.Core;
using ValroTix.Utilities;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Layout;
using Act.Framework.Users;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using System.Data;
using DevExpress.XtraPivotGrid.Data;
using System.Windows.Forms;
using Act.Framework.Security;
using ValroTix.Lang;
using ValroTix.Scripting;
using DevExpress.XtraDataLayout;

namespace ValroTix.Controls
{
    public partial class EditRecordForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Visits each layout item once and sets up its hosted control from the field it shows. It
        /// relies on customTable, TableSettings, tableManager and dataLayout being ready. Most
        /// editors end up wired to ValueChanged. Items whose field cannot be found are logged and
        /// skipped.
        /// </summary>
        private void ConfigureEditors()
        {
            // For marked fields this holds the field's display name; for ordinary fields it holds
            // the stripped tag name used to find the extended properties.
            string EditorFieldName = "";

            foreach (var ctrit in dataLayout.Items)
            {

                // Reset for every item so a name left by the previous item never steers the
                // branches for this one.
                EditorFieldName = "";

                // Spacers and groups host no editor, so only items that can carry a control go
                // further.
                if (ctrit == null || ctrit is EmptySpaceItem || ctrit is LayoutControlGroup) continue;

                // Only a LayoutControlItem exposes a Control and a Tag; any other item kind is
                // passed over untouched.
                if (ctrit is LayoutControlItem)
                {

                    var ctritem = (LayoutControlItem)ctrit;

                    // The stripped tag is the key for every lookup below; the branches that follow
                    // write the bare field name back into Tag.
                    var sFieldName = StripPrefix((string)ctritem.Tag);

                    // Tags carrying the Strings.UNIQUE marker take their own path: the marker is
                    // removed and the rest must equal a FieldName exactly.
                    if (sFieldName.Contains(Strings.UNIQUE))
                    {

                        var EditorSysFieldName = sFieldName.Replace(Strings.UNIQUE, "");

                        var sysf = customTable.CustomFields.Where(f => f.FieldName == EditorSysFieldName).FirstOrDefault();

                        // From here the Tag holds the bare field name instead of the marked form.
                        ctritem.Tag = sysf.FieldName;

                        // Among these marked fields the editor's behaviour is chosen by display
                        // name, not by field name.
                        EditorFieldName = (string)sysf.DisplayName;

                        // The email field shows the current user's name on a new record and is
                        // read-only in both new and edit modes.
                        if (EditorFieldName.EqualsTo(Strings.EMAIL_ADDRESS))
                        {
                            var emedit = ctritem.Control as TextEdit;
                            if (!IsEditing)
                                emedit.Text = tableManager.User.UserName.ToString();

                            emedit.ReadOnly = true;
                        }
                        else if (EditorFieldName.EqualsTo(Strings.ASSIGNED_SALESMAN))
                        {
                            // Only active users are offered; with text editing disabled the combo
                            // accepts nothing but one of these user names.
                            var UsersArray = tableManager.DbContainer.Where(x => x.UserIsActive).ToArray();

                            var edit = ctritem.Control as ComboBoxEdit;

                            edit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

                            foreach (var user in UsersArray)
                            {
                                edit.Properties.Items.Add(user.UserName.ToString());
                            }
                            // A new record starts assigned to the current user; an edited record
                            // keeps its loaded value.
                            if (!IsEditing)
                                edit.Text = tableManager.User.UserName.ToString();

                            // Of the three marked fields, only this one can change, so only it
                            // reports changes through ValueChanged.
                            edit.EditValueChanged += ValueChanged;
                        }
                        else if (EditorFieldName.EqualsTo(Strings.CREATED_BY))
                        {

                            // Same handling as the email field: the current user's name on a new
                            // record, and never editable.
                            var edit = ctritem.Control as TextEdit;

                            if (!IsEditing)
                                edit.Text = tableManager.User.UserName.ToString();

                            edit.ReadOnly = true;

                        }

                    }
                    else
                    {
                        // A child grid needs no field setup; the form only listens for record
                        // changes inside it.
                        if (sFieldName.Contains(Strings.CHILD_VIEW))
                        {

                            var subDataGridView = ctritem.Control as ValroTixCustomTableGridView;

                            subDataGridView.RecordChanged += ChildViewRecordChanged;

                        }
                        else
                        {


                            // For the image and date field names the control is treated as a
                            // DateEdit that a new record stamps with the current time, read-only
                            // either way. There is no continue here, so the item still goes
                            // through the field lookup below.
                            if (sFieldName.EqualsTo(imageFieldName) || sFieldName.EqualsTo(dateFieldName))
                            {
                                var DateEdit = ctritem.Control as DateEdit;
                                if (!IsEditing)
                                    DateEdit.EditValue = DateTime.Now;

                                DateEdit.ReadOnly = true;
                            }

                            // Finds the custom field whose FieldName equals the stripped tag; a
                            // tag with no matching field is logged with its name and the item is
                            // skipped.
                            var actField =
                                customTable.CustomFields.Where(f => f.FieldName == sFieldName).FirstOrDefault();

                            if (actField == null)
                            {
                                logger.Write(Strings.FIELD_OBJECT_WAS_NOT_FOUND + sFieldName, LogLevel.Error);
                                continue;
                            }

                            // The tag name is kept for the extended-properties lookup while
                            // sFieldName switches to the field's own name.
                            EditorFieldName = sFieldName;
                            sFieldName = (string)actField.FieldName;

                            // The control is renamed to the field name. OnCascadeChanged depends
                            // on this name, both to identify the source field and to find target
                            // editors through Controls.Find.
                            ctritem.Control.Name = sFieldName;

                            // A field without extended properties gets no further setup: no
                            // read-only state, no defaults and no change events.
                            ExtendedFieldProperties parent = customTable.ExtendedFieldProperties.Where(x => x.FieldName == EditorFieldName).FirstOrDefault();

                            if (parent != null)
                            {

                                ctritem.Tag = actField.FieldName;

                                // A LINK_TO value is looked up in ParentTableLinks. When an entry
                                // exists, the control is set up as a parent link and the item ends
                                // there. A LINK_TO value with no entry falls through, which is how
                                // a pick field with a LINK_TO value reaches the cascade wiring
                                // further down.
                                if ((string)actField.GetValue(Strings.LINK_TO) != null)
                                {
                                    var pltable = (ParentTableLinkSettings)TableSettings.ParentTableLinks[(string)actField.GetValue(Strings.LINK_TO)];

                                    if (pltable != null)
                                    {
                                        ctritem.Tag = actField.FieldName;

                                        var parentLink = ctritem.Control as ucLinkToParent;

                                        parentLink.ParentTablename = (string)pltable.ParentTableName;

                                        // The link control is disabled whenever the extended
                                        // properties mark the field read-only.
                                        parentLink.Enabled = !parent.IsReadOnly;
                                        parentLink.LinkTableName = TableName;

                                        parentLink.GridReader = null;

                                        continue;
                                    }
                                }

                                // Activity link fields are set up the same way but are not ended
                                // with continue. Because the branches below are else branches,
                                // nothing more happens for them.
                                if (TableSettings.ActivityFields.Keys.Contains((string)actField.FieldName))
                                {

                                    ctritem.Tag = actField.FieldName;

                                    var linkedActivity = ctritem.Control as ucLinkToActivity;

                                    linkedActivity.Enabled = !parent.IsReadOnly;

                                    linkedActivity.GridReader = null;

                                }
                                else if (TableSettings.LinkFields.Keys.Contains((string)actField.FieldName))
                                {

                                    // LinkFields entries are matched by key, and PickFrom decides
                                    // which link control the item hosts. A PickFrom value outside
                                    // the four handled here leaves the control untouched. None of
                                    // these link controls is wired to ValueChanged.
                                    ctritem.Tag = actField.FieldName;

                                    var res = TableSettings.LinkFields.Where(x => x.Key == (string)actField.FieldName).FirstOrDefault();

                                    if (res.Value.PickFrom == Strings.CONTACTS)
                                    {
                                        var linkcontacts = ctritem.Control as ucLinkToContacts;

                                        linkcontacts.IsSingleRecord = true;
                                        linkcontacts.Enabled = !parent.IsReadOnly;

                                    }

                                    else if (res.Value.PickFrom == Strings.COMPANIES)
                                    {
                                        var linkcompanies = ctritem.Control as ucLinkToCompanies;

                                        linkcompanies.IsForLeadCompany = true;
                                        linkcompanies.Enabled = !parent.IsReadOnly;

                                    }
                                    else if (res.Value.PickFrom == Strings.FINANCIAL_SERVICE_GROUPS)
                                    {
                                        var linkgroups = ctritem.Control as ucLinkToGroups;

                                        linkgroups.IsSingleRecord = true;
                                        linkgroups.Enabled = !parent.IsReadOnly;

                                    }
                                    else if (res.Value.PickFrom == Strings.OPPORTUNITIES)
                                    {
                                        var linkopportunities = ctritem.Control as ucLinkToOpporunities;

                                        linkopportunities.IsSingleRecord = true;
                                        linkopportunities.Enabled = !parent.IsReadOnly;

                                    }
                                }
                                else
                                {

                                    // The field type picks the editor setup. A continue inside
                                    // this switch moves on to the next layout item, while break
                                    // only leaves the switch.
                                    switch (actField.FieldType)
                                    {

                                        case FieldDataType.Time:

                                            var ncob = ctritem.Control as TimeEdit;

                                            // If the control is not a TimeEdit, the item is
                                            // skipped with no setup at all.
                                            if (ncob == null) continue;

                                            // Null input is allowed so that an empty time stays
                                            // empty instead of being forced to a value.
                                            ncob.Properties.AllowNullInput = DefaultBoolean.True;

                                            ncob.ReadOnly = parent.IsReadOnly;

                                            // Display format and edit mask use the same Strings
                                            // pattern, so the text shown matches the text being
                                            // typed. Time editors get no ValueChanged handler.
                                            ncob.Properties.DisplayFormat.FormatType = FormatType.Custom;
                                            ncob.Properties.DisplayFormat.FormatString = Strings.TWELVE_HR_TIME_FORMAT;
                                            ncob.Properties.Mask.EditMask = Strings.TWELVE_HR_TIME_FORMAT;
                                            ncob.Properties.TimeEditStyle = TimeEditStyle.TouchUI;


                                            break;

                                        case FieldDataType.Boolean:

                                            var boolcb = ctritem.Control as CheckEdit;

                                            // A checkbox needs only the change notification;
                                            // continue ends this item without further setup.
                                            if (boolcb == null) continue;

                                            boolcb.EditValueChanged += ValueChanged;
                                            continue;

                                        case FieldDataType.Date:
                                        case FieldDataType.DateTime:
                                        case FieldDataType.Period:

                                            // Date, date-time and period fields share one DateEdit
                                            // setup. A control of any other type is skipped.
                                            var dob = ctritem.Control as DateEdit;

                                            if (dob == null) continue;

                                            // The image and date fields stay read-only here too,
                                            // matching the DateTime.Now stamping done above.
                                            dob.ReadOnly = parent.IsReadOnly || EditorFieldName.EqualsTo(imageFieldName) || EditorFieldName.EqualsTo(dateFieldName);

                                            ctritem.Tag = actField.FieldName;

                                            // With the mask used as the display format, the text
                                            // shown and the text edited follow one pattern. Date
                                            // and Period fields keep whatever EditMask the control
                                            // already has, because only DateTime sets a new one.
                                            dob.Properties.Mask.UseMaskAsDisplayFormat = true;
                                            dob.Properties.Mask.MaskType = MaskType.DateTime;
                                            if (actField.FieldType == FieldDataType.DateTime)
                                            {
                                                dob.Properties.Mask.EditMask = (string)Strings.DATE_TIME_MASK;
                                            }
                                            else if (actField.FieldType == FieldDataType.Time)
                                            {
                                                dob.Properties.Mask.EditMask = (string)Strings.TWELVE_HR_TIME_FORMAT;
                                            }
                                            dob.Name = (string)actField.FieldName;
                                            // The editor is loaded from the record here, not from
                                            // the default value, except for the image and date
                                            // fields on a new record.
                                            if (IsEditing || !(EditorFieldName.EqualsTo(imageFieldName) || EditorFieldName.EqualsTo(dateFieldName)))
                                                dob.EditValue = actField.GetValue(Record);
                                            // Display-text customisation and change notification
                                            // are attached after the value is loaded.
                                            dob.CustomDisplayText += OnCustomDisplayText;
                                            dob.EditValueChanged += ValueChanged;

                                            break;
                                        case FieldDataType.Picture:
                                            // Picture fields listed in PictureFields get a
                                            // PictureEdit: it is cleared on a new record, and
                                            // image changes raise both NoteEdit_Validated and
                                            // ValueChanged. In every other case the control is
                                            // treated as a MemoEdit.
                                            var ntpic = ctritem.Control as PictureEdit;
                                            
                                            if (ntpic != null)
                                            {
                                                if (TableSettings.PictureFields.Keys.Contains((string)parent.FieldName))
                                                {
                                                    if (!IsEditing)
                                                        ntpic.Image = null;

                                                    ntpic.ImageChanged += NoteEdit_Validated;
                                                    ntpic.EditValueChanged += ValueChanged;
                                                    ntpic.ReadOnly = parent.IsReadOnly;

                                                }
                                                else
                                                {
                                                    var notetxt = ctritem.Control as MemoEdit;
                                                    notetxt.EditValueChanged += ValueChanged;
                                                    notetxt.ReadOnly = parent.IsReadOnly;
                                                }
                                            }
                                            else
                                            {
                                                var notetxt = ctritem.Control as MemoEdit;
                                                notetxt.EditValueChanged += ValueChanged;
                                                notetxt.ReadOnly = parent.IsReadOnly;
                                            }
                                            break;
                                        case FieldDataType.Integer:
                                        case FieldDataType.Memo:
                                        case FieldDataType.EmailAddress:
                                        case FieldDataType.Text:
                                        case FieldDataType.InternetUrl:
                                        case FieldDataType.Phone:

                                            // Pick fields use a CheckedComboBoxEdit, and the
                                            // continue at the end of this block skips the plain
                                            // text setup below.
                                            if (parent.IsPickField)
                                            {
                                                var cb_pick = ctritem.Control as CheckedComboBoxEdit;

                                                // A new record starts with the default value as
                                                // text, and a null default becomes an empty string.
                                                if (!IsEditing)
                                                    cb_pick.Text = ToStringOrEmpty(parent.DefaultValue);


                                                cb_pick.Properties.AllowMultiSelect = parent.IsMultiSelect;
                                                // In multi-select mode the chosen values appear as
                                                // one string joined by ';'. The display length is
                                                // capped by the field's MaxLength.
                                                cb_pick.Properties.SeparatorChar = ';';
                                                cb_pick.Properties.MaxDisplayTextLength = parent.MaxLength;
                                                cb_pick.ReadOnly = parent.IsReadOnly;

                                                // The entry for this control's name is added if
                                                // absent and otherwise reset to empty, so running
                                                // setup again never adds the name twice.
                                                if (!CheckedValuesByControl.Keys.Contains((string)cb_pick.Name))
                                                    CheckedValuesByControl.Add((string)cb_pick.Name, "");
                                                else
                                                    CheckedValuesByControl[(string)cb_pick.Name] = "";

                                                // Type-ahead lists search while the user types, and
                                                // key releases go to HandleKeyDown.
                                                if (parent.IsTypeAhead)
                                                {
                                                    cb_pick.KeyUp += HandleKeyDown;
                                                    cb_pick.Properties.IncrementalSearch = true;
                                                }
                                                // Single-select lists hide the Select All item and
                                                // handle Popup with PickEdit_Popup.
                                                if (!parent.IsMultiSelect)
                                                {
                                                    cb_pick.Properties.SelectAllItemVisible = false;
                                                    cb_pick.Popup += PickEdit_Popup;
                                                }

                                                // An editable pick list gets a glyph button on the
                                                // left, captioned with the pick list name. Its
                                                // tooltip text is formatted with that same name, and
                                                // clicks go to B_Click.
                                                if (parent.IsEditable)
                                                {
                                                    EditorButton b = new EditorButton(ButtonPredefines.Glyph);
                                                    SuperToolTip tip = new SuperToolTip();
                                                    SuperToolTipSetupArgs args1 = new SuperToolTipSetupArgs();


                                                    args1.Title.Text = GetManualLayoutEditTitle();
                                                    args1.Contents.Text =
                                                        string.Format(GetDropdownClickHintText(), parent.PicklistName);

                                                    tip.Setup(args1);

                                                    b.Caption = parent.PicklistName;
                                                    b.IsLeft = true;
                                                    b.SuperTip = tip;
                                                    b.Image = GetHostServices();
                                                    b.Click += B_Click;

                                                    cb_pick.Properties.Buttons.Add(b);

                                                }

                                                // A list limited to its values blocks free typing;
                                                // otherwise the user may type text outside the list.
                                                if (parent.IsLimitedToList)
                                                {
                                                    cb_pick.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                                                }
                                                else
                                                {
                                                    cb_pick.Properties.TextEditStyle = TextEditStyles.Standard;

                                                }

                                                // When descriptions are shown, items keep their
                                                // descriptions and display text is customised.
                                                // SaveCheckedValues is subscribed before
                                                // ValueChanged, so it runs first on each change.
                                                if (parent.IsDescriptionVisible)
                                                {
                                                    foreach (var it in parent.PickListValues)
                                                    {
                                                        cb_pick.Properties.Items.Add(it);
                                                    }

                                                    cb_pick.CustomDisplayText += HandleCustomDisplayText;
                                                    cb_pick.EditValueChanged += SaveCheckedValues;
                                                    cb_pick.EditValueChanged += this.ValueChanged;
                                                }
                                                else
                                                {
                                                    // Otherwise each item's Description is blanked on
                                                    // the list item itself before it is added, so only
                                                    // the value remains.
                                                    foreach (var it in parent.PickListValues)
                                                    {
                                                        it.Description = "";

                                                        cb_pick.Properties.Items.Add(it);
                                                    }


                                                    cb_pick.EditValueChanged += this.ValueChanged;
                                                }

                                                if (parent.IsTypeAhead)
                                                {
                                                    // The autocomplete source holds every pick list
                                                    // value as a string, and suggestions are appended in
                                                    // the mask box as the user types.
                                                    AutoCompleteStringCollection employeeAutoCompletes = new AutoCompleteStringCollection();

                                                    cb_pick.MaskBox.AutoCompleteSource =
                                                        AutoCompleteSource.CustomSource;
                                                    cb_pick.MaskBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                                                    foreach (var it in parent.PickListValues)
                                                    {

                                                        employeeAutoCompletes.Add(it.Value.ToString());

                                                    }
                                                    cb_pick.MaskBox.AutoCompleteCustomSource = employeeAutoCompletes;

                                                }
                                                // Only a pick field that has a LINK_TO value and is
                                                // the source of some cascade gets OnCascadeChanged.
                                                // Removing the handler before adding it leaves
                                                // exactly one subscription, even if setup runs again
                                                // on the same control.
                                                if (actField.GetValue(Strings.LINK_TO) != null)
                                                {
                                                    if (cascadingDropdowns.FirstOrDefault(x => x.CascadedFieldName == actField.FieldName) != null)
                                                    {
                                                        cb_pick.EditValueChanged -= OnCascadeChanged;
                                                        cb_pick.EditValueChanged += OnCascadeChanged;
                                                    }
                                                }

                                                continue;
                                            }

                                            // Every non-pick text-like field needs a TextEdit; a
                                            // control of another type is skipped.
                                            var normaltxt = ctritem.Control as TextEdit;

                                            if (normaltxt == null) continue;

                                            // Input length is capped by the field's MaxLength. On
                                            // a new record the default value is shown, with null
                                            // becoming an empty string.
                                            normaltxt.Properties.MaxLength = parent.MaxLength;

                                            if (!IsEditing)
                                                normaltxt.Text = ToStringOrEmpty(parent.DefaultValue);
                                            normaltxt.ReadOnly = parent.IsReadOnly;

                                            // Casing follows the field type: plain text is forced
                                            // to upper case and email addresses to lower case.
                                            if (actField.FieldType == FieldDataType.Text)
                                            {
                                                normaltxt.Properties.CharacterCasing = CharacterCasing.Upper;
                                            }
                                            else if (actField.FieldType == FieldDataType.EmailAddress)
                                            {
                                                normaltxt.Properties.CharacterCasing = CharacterCasing.Lower;
                                            }
                                            else if (actField.FieldType == FieldDataType.InternetUrl)
                                            {
                                                // URL fields are styled like a hyperlink, with an
                                                // underlined copy of the current font, blue text and
                                                // a hand cursor. A double-click calls LinkToSite.
                                                var def_font = (System.Drawing.Font)normaltxt.Properties.Appearance.Font;
                                                normaltxt.ToolTip = (string)Strings.INTERNET_URL_MASK;
                                                normaltxt.DoubleClick += LinkToSite;
                                                normaltxt.Cursor = Cursors.Hand;
                                                normaltxt.MaskBox.Cursor = Cursors.Hand;
                                                normaltxt.Properties.Appearance.Font = new System.Drawing.Font(def_font.Name, def_font.SizeInPoints, System.Drawing.FontStyle.Underline);
                                                normaltxt.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
                                            }
                                            else if (actField.FieldType == FieldDataType.Integer && (TableSettings.EmailFields.Keys.Contains((string)parent.FieldName)))
                                            {
                                                // Integer fields listed in EmailFields get the same
                                                // hyperlink styling, but a double-click calls
                                                // LinkToSocialMediaHandle instead.
                                                var def_font = (System.Drawing.Font)normaltxt.Properties.Appearance.Font;
                                                normaltxt.ToolTip = (string)Strings.SOCIAL_MEDIA_MASK;
                                                normaltxt.DoubleClick += LinkToSocialMediaHandle;
                                                normaltxt.Cursor = Cursors.Hand;
                                                normaltxt.MaskBox.Cursor = Cursors.Hand;
                                                normaltxt.Properties.Appearance.Font = new System.Drawing.Font(def_font.Name, def_font.SizeInPoints, System.Drawing.FontStyle.Underline);
                                                normaltxt.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
                                            }

                                            // Every TextEdit that reaches this point, styled or
                                            // not, reports its changes.
                                            normaltxt.EditValueChanged += ValueChanged;

                                            break;

                                        case FieldDataType.WholeNumber:
                                        case FieldDataType.Money:
                                        case FieldDataType.Decimal:
                                            // Numeric fields listed in ProgressFields use a
                                            // ucPercentageEdit that only receives the default on a
                                            // new record. It gets no read-only setting and no
                                            // change handler.
                                            if (TableSettings.ProgressFields.Keys.Contains((string)parent.FieldName))
                                            {
                                                var ppe = ctritem.Control as ucPercentageEdit;
                                                if (!IsEditing)
                                                    ppe.EditValue = parent.DefaultValue;
                                            }
                                            else
                                            {
                                                // Other numeric fields use a SpinEdit opened to the
                                                // full decimal range. Money and Decimal fields then
                                                // narrow that range; WholeNumber keeps it and keeps
                                                // the control's existing mask.
                                                var nss = ctritem.Control as SpinEdit;
                                                nss.Properties.MinValue = decimal.MinValue;
                                                nss.Properties.MaxValue = decimal.MaxValue;
                                                if (!IsEditing)
                                                    nss.EditValue = parent.DefaultValue;
                                                nss.ReadOnly = parent.IsReadOnly;
                                                if (actField.FieldType == FieldDataType.Money || actField.FieldType == FieldDataType.Decimal)
                                                {
                                                    // With no decimal places, the maximum is MaxValue
                                                    // itself and the mask shows two decimals.
                                                    if (parent.RightDecimals == 0)
                                                    {
                                                        nss.Properties.MaxValue = parent.MaxValue;
                                                        nss.Properties.Mask.EditMask = "n2";
                                                    }
                                                    else
                                                    {
                                                        // Otherwise the maximum is the largest value below
                                                        // MaxValue + 1 at the given precision. For example,
                                                        // MaxValue 999 with RightDecimals 2 gives 1000 -
                                                        // 0.01 = 999.99, with mask "n2".
                                                        nss.Properties.MaxValue = (parent.MaxValue + decimal.One) - (new decimal(1.0 / Math.Pow(10.0, parent.RightDecimals)));
                                                        nss.Properties.Mask.EditMask = "n" + parent.RightDecimals;
                                                    }

                                                    // Money always takes its mask from RightDecimals, so
                                                    // a Money field with 0 decimals ends with "n0"
                                                    // rather than the "n2" set above.
                                                    if (actField.FieldType == FieldDataType.Money)
                                                    {
                                                        nss.Properties.Mask.EditMask = "n" + parent.RightDecimals;
                                                    }

                                                }
                                                nss.EditValueChanged += this.ValueChanged;
                                            }

                                            break;
                                    }

                                }

                            }

                        }

                    }

                }

            }
        }

        /// <summary>
        /// Rebuilds the pick lists of every field that cascades from the changed editor. The
        /// sender's Name, set to its field name during setup, identifies the source field. Each
        /// cascade entry whose CascadedFieldName matches names a target field through
        /// ReligatedFieldName, and the target editor is found by that name anywhere in the layout.
        /// </summary>
        private void OnCascadeChanged(object a, EventArgs b)
        {
            var src_edit = (CheckedComboBoxEdit)a;

            var src_field = customTable.CustomFields.FirstOrDefault(f => f.FieldName == src_edit.Name);

            var cascadings = cascadingDropdowns.Where(x => x.CascadedFieldName == src_field.FieldName);

            foreach (var cascading in cascadings)
            {
                var tarField =
                    customTable.CustomFields.FirstOrDefault(x => x.FieldName == (string)cascading.ReligatedFieldName);

                // The search includes nested controls; when no control has that name, the cascade
                // entry is skipped.
                var result = dataLayout.Controls.Find((string)tarField.FieldName, true);

                if (result != null && result.Count() > 0)
                {
                    // A target that is not a CheckedComboBoxEdit is left alone.
                    var piCkEdit = result[0] as CheckedComboBoxEdit;

                    if (piCkEdit != null)
                    {

                        // Both values are read as strings: the source's new value to choose a
                        // setting, and the target's current value so it can be restored after the
                        // rebuild.
                        var curVal = src_edit.EditValue?.ToString();

                        var cur_edit_val = piCkEdit.EditValue?.ToString();

                        // The setting whose CascadeByValue equals the source value decides which
                        // target items stay. When no setting matches, a fresh setting with
                        // DisplayAllValues set is used.
                        var cas_setting =
                            cascading.CascadeValueSettings.FirstOrDefault(x =>
                                x.CascadeByValue.Equals(curVal));

                        if (cas_setting == null)
                        {
                            cas_setting = new CascadeValueSettings {DisplayAllValues = true};
                        }

                        // Every rebuild starts from an empty item list, so items filtered out by
                        // an earlier source value do not linger.
                        piCkEdit.Properties.Items.Clear();

                        piCkEdit.Properties.DropDownRows = 19;

                        var pis = customTable.ExtendedFieldProperties.FirstOrDefault(tf => tf.FieldName == (string)tarField.FieldName);

                        // Items are filtered only when DisplaySelectedValues is set. For example,
                        // a ValuesList of "A" and "C" leaves only those two values from the
                        // target's pick list. The description rule is the same as in
                        // ConfigureEditors: shown descriptions are kept, and otherwise they are
                        // blanked before the item is added.
                        if (pis.IsDescriptionVisible)
                        {
                            foreach (var itx in pis.PickListValues)
                            {
                                if (cas_setting.DisplaySelectedValues &&
                                    !cas_setting.ValuesList.Contains(itx.Value.ToString())) continue;

                                piCkEdit.Properties.Items.Add(itx);
                            }

                        }
                        else
                        {
                            foreach (var itx in pis.PickListValues)
                            {
                                if (cas_setting.DisplaySelectedValues &&
                                    !cas_setting.ValuesList.Contains(itx.Value.ToString())) continue;

                                itx.Description = "";

                                piCkEdit.Properties.Items.Add(itx);

                            }
                        }


                        // During initial loading the rebuilt list is left without its previous
                        // value. After isInitialized is set, the value captured before the rebuild
                        // is put back and passed to ApplyCheckedItems.
                        if (isInitialized)
                        {
                            piCkEdit.EditValue = cur_edit_val;
                            ApplyCheckedItems(pis, piCkEdit, cur_edit_val);
                        }

                    }

                }
            }

        }

        /// <summary>
        /// Has the standard event-handler signature. With a script engine present it raises a field
        /// change whose three arguments are all empty strings; without one it does nothing.
        /// </summary>
        private void RunScripts(object sender, EventArgs e)
        {
            if (scriptEngine != null) scriptEngine.RaiseFieldChange("", "", "");

        }
    }
}
