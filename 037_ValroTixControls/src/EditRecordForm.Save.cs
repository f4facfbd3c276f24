/*
 * Saves the edited record when the form's save action fires. If the layout has changed, close
 * scripts run first; a failure there is only logged and saving goes on. Each layout item that
 * holds a control is then written onto Record by its control name. Four link controls assign or
 * reset linked contacts, companies, groups or opportunities. One field sets the record manager,
 * but only for administrators and managers. Every other field goes through SetFieldValue, which
 * writes only changed, type-converted values. UpdateEntity then persists Record once, and any
 * exception during this stops the save, logs it and leaves the dialog open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Roles;
using Act.Framework.Users;
using Act.UI;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDataLayout;
using DevExpress.XtraLayout;

using ValroTix.Core;
using ValroTix.Utilities;
using ValroTix.Scripting;
using DevExpress.XtraEditors;
using ValroTix.DataViews;
using Act.Shared.Collections;

namespace ValroTix.Controls
{
    public partial class EditRecordForm : RibbonForm
    {
        #region Event Handlers

        private void HandleSaveClick(object sender, EventArgs e)
        {
            // Reassigned for every layout item, and read only within that iteration.
            string controlName;
            try
            {
                if (isLayoutChanged) { RunOnCloseScripts(scriptEngine, true); }
            }
            catch (Exception ex)
            {
                // Caught separately so that a failing script does not stop the record from being
                // saved.
                LogAndPromptError2(logger, "Pre-save script failed to execute." + ex.Message);
            }

            try
            {
                // Used only on the record-manager path, to reach the current user, the role
                // manager and the user list.
                ActApplication app = (ActApplication)Application;

                foreach (BaseLayoutItem baseItem in dataLayout.Items)
                {
                    // Only LayoutControlItems that host a control carry values; other layout
                    // elements are skipped.
                    LayoutControlItem item = baseItem as LayoutControlItem;
                    if (item == null) { continue; }
                    if (item.Control == null) { continue; }

                    controlName = (string)GetControlName(item.Control);
                    // Items for which dhd or dhc returns true are skipped before any name
                    // matching, so nothing is written for them.
                    if (dhd(item)) { continue; }
                    if (dhc(item)) { continue; }

                    // The name checks are chained with else-if, so the first matching branch wins
                    // and the generic field path is reached only when none of the four link names
                    // match.
                    if (dgq(controlName, dgh(17990)))
                    {
                        LogMessage(logger, dgh(19832));
                        ucLinkToContacts contactsLink = item.Control as ucLinkToContacts;
                        // An empty SortCriteria array asks for the linked contacts without any
                        // sort order.
                        ContactList existingContacts = (ContactList)GetCustomSubEntityContacts(Record, new SortCriteria[0]);
                        var selectedContacts = GetContactsLinkValue(contactsLink);

                        // On a record with no existing links and an empty selection, the item is
                        // skipped entirely, so neither assignment, reset nor the closing log
                        // message happens.
                        if (existingContacts == null)
                        {
                            if (selectedContacts == null) { continue; }
                            if (GetDataListCount((ContactList)selectedContacts) == 0) { continue; }
                        }

                        // A non-empty selection replaces the links. An empty selection clears them
                        // only when IsEditing is true, so a new record is never reset.
                        if (selectedContacts != null && GetDataListCount((ContactList)selectedContacts) > 0)
                        {
                            AssignContacts(Record, (ContactList)selectedContacts);
                        }
                        else if (IsEditing)
                        {
                            ResetContacts(Record);
                        }

                        LogMessage(logger, dgh(19872));
                    }
                    else if (dgq(controlName, dgh(18018)))
                    {
                        LogMessage(logger, dgh(19906));
                        ucLinkToCompanies companiesLink = item.Control as ucLinkToCompanies;
                        // Same pattern as the contacts branch: skip when both sides are empty,
                        // assign a non-empty selection, otherwise reset only while editing.
                        CompanyList existingCompanies = (CompanyList)GetCustomSubEntityCompanies(Record, new SortCriteria[0]);
                        var selectedCompanies = GetCompaniesLinkValue(companiesLink);

                        if (existingCompanies == null)
                        {
                            if (selectedCompanies == null) { continue; }
                            if (GetDataListCount((CompanyList)selectedCompanies) == 0) { continue; }
                        }

                        if (selectedCompanies != null && GetDataListCount((CompanyList)selectedCompanies) > 0)
                        {
                            AssignCompanies(Record, (CompanyList)selectedCompanies);
                        }
                        else if (IsEditing)
                        {
                            ResetCompanies(Record);
                        }

                        LogMessage(logger, dgh(19948));
                    }
                    else if (dgq(controlName, dgh(18046)))
                    {
                        LogMessage(logger, dgh(19984));
                        ucLinkToGroups groupsLink = item.Control as ucLinkToGroups;
                        // Same skip, assign or reset-while-editing pattern, here for group links.
                        GroupList existingGroups = (GroupList)GetCustomSubEntityGroups(Record, new SortCriteria[0]);
                        var selectedGroups = GetSelectedGroups(groupsLink);

                        if (existingGroups == null)
                        {
                            if (selectedGroups == null) { continue; }
                            if (GetDataListCount(selectedGroups) == 0) { continue; }
                        }

                        if (selectedGroups != null && GetDataListCount(selectedGroups) > 0)
                        {
                            AssignGroups(Record, selectedGroups);
                        }
                        else if (IsEditing)
                        {
                            ResetGroups(Record);
                        }

                        LogMessage(logger, dgh(20020));
                    }
                    else if (dgq(controlName, dgh(18070)))
                    {
                        LogMessage(logger, dgh(20050));
                        ucLinkToOpporunities opportunitiesLink = item.Control as ucLinkToOpporunities;
                        // Same skip, assign or reset-while-editing pattern, here for opportunity
                        // links.
                        OpportunityList existingOpportunities = (OpportunityList)GetCustomSubEntityOpportunities(Record, new SortCriteria[0]);
                        var selectedOpportunities = GetSelectedOpportunities(opportunitiesLink);

                        if (existingOpportunities == null)
                        {
                            if (selectedOpportunities == null) { continue; }
                            if (GetDataListCount(selectedOpportunities) == 0) { continue; }
                        }

                        if (selectedOpportunities != null && GetDataListCount(selectedOpportunities) > 0)
                        {
                            AssignOpportunities(Record, selectedOpportunities);
                        }
                        else if (IsEditing)
                        {
                            ResetOpportunities(Record);
                        }

                        LogMessage(logger, dgh(20082));
                    }
                    else if (!dgq(controlName, dgh(17954)))
                    {
                        FieldContext fieldContext = new FieldContext();
                        fieldContext.sFieldName = controlName;

                        if (dgq(dgl(fieldContext.sFieldName), dgh(18168)))
                        {
                            // Within this outer name match, only the name that also passes the
                            // inner check is handled; every other such item is skipped.
                            if (!dgq(dgl(fieldContext.sFieldName), dgh(17918))) { continue; }

                            UserLookupState userLookup = new UserLookupState();
                            Guid userRoleId = GetRoleId(GetUserRole(app.ActFramework.CurrentUser));
                            RoleManager roles = (RoleManager)GetFrameworkRoles(app.ActFramework);

                            // Role gate: a user whose role is neither Administrator nor Manager
                            // skips this item, so the record manager stays unchanged.
                            if (AreGuidsDifferent(userRoleId, GetRoleId(roles.Role_Administrator)))
                            {
                                if (AreGuidsDifferent(userRoleId, GetRoleId(roles.Role_Manager))) { continue; }
                            }

                            userLookup.oVal = CreateFieldEditor(bindingName, item);
                            // The editor value kept in userLookup.oVal feeds the dzp filter, and
                            // the first matching framework user becomes the new record manager.
                            User recordManager = ((IEnumerable<User>)dhs(dhr(app.ActFramework))).Where(userLookup.dzp).FirstOrDefault();

                            if (recordManager != null)
                            {
                                AssignRecordManager(Record, recordManager);
                            }
                            else
                            {
                                // No match only logs an error with the looked-up value; the save
                                // continues with the record manager unchanged.
                                WriteLog(logger, dgh(20108) + userLookup.oVal?.ToString(), LogLevel.Error);
                            }
                            // Keeps this field away from the generic SetFieldValue path below.
                            continue;
                        }

                        ExtendedFieldState fieldState = new ExtendedFieldState();
                        var oVal = CreateFieldEditor(fieldContext.sFieldName, item);
                        // FirstOrDefault returns null when no custom field or extended property
                        // matches the control name.
                        fieldState.fd = customTable.CustomFields.Where(fieldContext.dzg).FirstOrDefault();
                        ExtendedFieldProperties extendedProperties = customTable.ExtendedFieldProperties.Where(fieldState.dzy).FirstOrDefault();

                        object fieldName = dhg(fieldState.fd);
                        string upperName = fieldName != null ? (string)ToUpperText(fieldName) : null;

                        // On this name match the raw editor value is set directly through the
                        // descriptor. Execution still continues to the read-only check and
                        // SetFieldValue below.
                        if (upperName == (string)dgh(20190))
                        {
                            SetPropertyDescriptorValue(fieldState.fd, Record, oVal);
                        }
                        else if (extendedProperties != null && !IsEmptyAllowed(GetFieldDescriptor(extendedProperties)))
                        {
                            // For a required field, a null value or one whose text is empty
                            // throws. This aborts the whole loop, so UpdateEntity is not reached.
                            if (oVal == null || oVal.ToString() == "")
                            {
                                throw new Exception((string)ConcatThreeStrings(dgh(20212), fieldState.fd.Name, dgh(20236)));
                            }
                        }

                        // Read-only fields are skipped only after the required-value check has
                        // run.
                        if (IsPropertyReadOnly(fieldState.fd)) { continue; }

                        SetFieldValue(Record, fieldState.fd, oVal);
                    }
                }

                LogMessage(logger, "All fields saved, now saving...");
                // Record is persisted once, after every item has been applied.
                UpdateEntity(Record);
                LogMessage(logger, "Save complete, now running post processing...");
                DisposeScriptEngine(scriptEngine);

                // Reached only when nothing threw. Setting DialogResult closes the modal form; on
                // failure the form stays open for correction.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                LogAndPromptError2(logger, "Record was not saved to database properly, see error log for more details. Details: " + ex.Message);
                LogMessage(logger, "Saving has failed. Opening debugger window...");
                WriteLog(logger, ex.ToString(), LogLevel.Error);
            }

            return;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the field's current value and compares it with the new one using a type-specific
        /// rule, then writes only on a difference. Field types not listed in the switch are never
        /// written.
        /// </summary>
        private void SetFieldValue(CustomSubEntity oDest, MutableEntityFieldDescriptor oFieldDesc, object Value)
        {
            try
            {
                var check_val = GetDescriptorValue(oFieldDesc, oDest);

                // On object operands this is reference equality, so it mostly catches both values
                // being null. Boxed equal values fall through to the typed comparisons below.
                if (check_val == Value) { return; }

                FieldDataType ft = oFieldDesc.FieldType;

                switch (ft)
                {
                    case FieldDataType.Currency:
                    case FieldDataType.Decimal:
                        {
                            // Value must be a boxed decimal; any other type or null makes the
                            // unbox throw, which is rewrapped below.
                            var val = (decimal)Value;
                            if (check_val != null && AreDecimalsEqual((decimal)check_val, val)) { return; }
                            SetPropertyDescriptorValue(oFieldDesc, oDest, (decimal)Value);
                        }
                        break;
                    case FieldDataType.Boolean:
                        {
                            // A null current value counts as false, so writing false to an unset
                            // boolean field is skipped.
                            var val = check_val != null && (bool)check_val;
                            if (val == (bool)Value) { return; }
                            SetPropertyDescriptorValue(oFieldDesc, oDest, (bool)Value);
                        }
                        break;
                    case FieldDataType.CharacterVariable:
                    case FieldDataType.CharacterFixed:
                    case FieldDataType.CharacterCaseSensitiveFixed:
                    case FieldDataType.CharacterCaseSensitiveVariable:
                    case FieldDataType.Memo:
                    case FieldDataType.EncryptedMemo:
                    case FieldDataType.Password:
                    case FieldDataType.DropDown:
                    case FieldDataType.TableLookUp:
                        // Null and "" are treated alike, so clearing a text field that is already
                        // null writes nothing.
                        String oVal = ToStringOrEmpty(check_val);
                        String sVal = ToStringOrEmpty(Value);
                        if (oVal == sVal)
                        {
                            return;
                        }
                        SetPropertyDescriptorValue(oFieldDesc, oDest, (string)Value);
                        break;
                    case FieldDataType.Integer:
                        {
                            // The value is parsed from its text as a decimal and then converted,
                            // so a value of "42" is stored as 42. A null Value throws here.
                            int val = DecimalToInt(ParseDecimal(Value.ToString()));
                            if (check_val != null && (int)check_val == val) { return; }
                            SetPropertyDescriptorValue(oFieldDesc, oDest, val);
                        }
                        break;
                    //set empty dates to null
                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                        {
                            // A null current date counts as DateTime.MinValue, and a new MinValue
                            // means "empty". An unset field given MinValue is equal and skipped;
                            // MinValue over a real date stores null.
                            DateTime val = check_val == null ? DateTime.MinValue : (DateTime)check_val;
                            DateTime newVal = (DateTime)Value;
                            if (AreDatesEqual(val, newVal)) { return; }
                            if (AreDatesEqual(newVal, DateTime.MinValue))
                            {
                                SetPropertyDescriptorValue(oFieldDesc, oDest, null);
                            }
                            else
                            {
                                SetPropertyDescriptorValue(oFieldDesc, oDest, (DateTime)Value);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Wraps with the field name, so the error prompt in HandleSaveClick shows which
                // field failed.
                throw new Exception("Error writing data to field " + oFieldDesc.Name + "\n\n" + ex.Message);
            }
        }

        private string ToStringOrEmpty(object oValue)
        {
            // Gives null the same text as an empty string, so the text comparison treats both
            // alike.
            if(oValue == null) { return ""; }
            return oValue?.ToString();
        }

        #endregion
    }
}
