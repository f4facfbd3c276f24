/*
 * Runs the toolbar actions and mouse or filter events of a grid that shows custom table records in
 * a main view and a secondary child view. The append, copy and swap field handlers each collect
 * record Guids from the focused view, pick the main or child entity manager and table name by
 * comparing the view's Name, load those entities and open a modal form on them. The duplicate
 * handler turns on framework batch mode, copies the visible fields, linked contacts, companies,
 * groups, opportunities and record manager of each selected record onto a new record, and can
 * renumber sequential fields. Batch mode is switched off again in its finally block. SelectRows
 * and the mouse-up handler deal with range selection, and the filter handler refreshes a record
 * count caption.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using ValroTix.Core;
using ValroTix.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ValroTix.Controls
{
    /// <summary>
    /// A control for the GUI that displays 
    /// all Table records of all entity types in <see cref="ValroTix"/>.
    /// </summary>
    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Selects the rows.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="startRow">The start row.</param>
        /// <param name="endRow">The end row.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectRows(GridView view, int startRow, int endRow)
        {
            // Both bounds must be non-negative, because -1 is the marker for "no row". If either
            // is -1 the selection is left as it was.
            if (startRow > -1 && endRow > -1)
            {
                // The Begin/EndSelection pair wraps SelectRange, so the grid applies the whole
                // range as one selection update instead of one row at a time.
                view.BeginSelection();
                view.SelectRange(startRow, endRow);
                view.EndSelection();
            }
        }

        /// <summary>
        /// Handles the all rows mouse up event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView1_MouseUp(object sender, MouseEventArgs e)
        {
            // Sets the stored mouse-down cell to -1, the same "no position" value that SelectRows
            // refuses, so a later mouse action does not reuse a stale start cell.
            mouseDownRow = -1;
            mouseDownColumn = -1;
        }

        /// <summary>
        /// Handles the all entities column filter changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            //change counter in toolstrip
            filterStatusItem.Caption = GetReloadDgvRecordCountLabel() + mainGridView.DataRowCount.ToString();
        }

        /// <summary>
        /// Handles the ItemClick event of the btnAppentField control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAppentField_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Any exception thrown while the ids are gathered or the form is built ends up in the
            // empty catch below, so the click then does nothing visible.
            try
            {
                //control which entity is chosen
                var view = this.gridControl.FocusedView as GridView;
                // A HashSet keeps each record id once, even if the same record shows up in several
                // selected rows.
                HashSet<Guid> result = new HashSet<Guid>();
                CustomSubEntityManager<CustomSubEntity> customManager = null;
                string tableCode = "";

                // With nothing selected, no manager is fetched and no form opens.
                if (view.SelectedRowsCount > 0)
                {
                    // Lets pending window messages be handled before the selected row handles are
                    // read.
                    Application.DoEvents();
                    int[] selectedRows = view.GetSelectedRows();
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        int rowHandle = selectedRows[i];
                        DataRow row = (DataRow)view.GetDataRow(rowHandle);
                        // Column 0 of every bound DataRow is expected to hold the record's Guid. A
                        // value of any other type makes the cast throw, and the empty catch
                        // swallows it.
                        result.Add((Guid)row[0]);
                    }

                    // The view is told apart by Name. The main view uses the parent table manager
                    // and TableName, and the secondary view uses the child manager and
                    // childTableName.
                    if (view.Name == mainGridView.Name)
                    {
                        customManager = GetCustomEntityManager();
                        tableCode = TableName;
                    }
                    else if (view.Name == secondaryGridView.Name)
                    {
                        customManager = GetChildCustomEntityManager();
                        tableCode = childTableName;
                    }

                    // An empty SortCriteria array asks for the entities with no sort order. The
                    // form gets the loaded entities and the table code and runs modally until the
                    // user closes it.
                    AppendFieldForm app = new AppendFieldForm(customManager.GetCustomEntitiesByID(new SortCriteria[0], result.ToArray()), tableCode);
                    app.ShowDialog();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the ItemClick event of the btnCopyField control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCopyField_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same steps as the append handler: ids from column 0 of the selected rows, a manager
            // and table chosen by view name. The only difference is that the entities go to
            // CopyFieldForm.
            try
            {
                //control which entity is chosen
                var view = this.gridControl.FocusedView as GridView;
                HashSet<Guid> result = new HashSet<Guid>();
                CustomSubEntityManager<CustomSubEntity> customManager = null;
                string tableCode = "";

                // Nothing happens when no row is selected.
                if (view.SelectedRowsCount > 0)
                {
                    Application.DoEvents();
                    int[] selectedRows = view.GetSelectedRows();
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        int rowHandle = selectedRows[i];
                        DataRow row = (DataRow)view.GetDataRow(rowHandle);
                        result.Add((Guid)row[0]);
                    }

                    // The main view maps to TableName and the secondary view to childTableName, so
                    // the form works on the table whose rows were picked.
                    if (view.Name == mainGridView.Name)
                    {
                        customManager = GetCustomEntityManager();
                        tableCode = TableName;
                    }
                    else if (view.Name == secondaryGridView.Name)
                    {
                        customManager = GetChildCustomEntityManager();
                        tableCode = childTableName;
                    }

                    // Opens the copy form modally on the selected entities of the chosen table.
                    CopyFieldForm app = new CopyFieldForm(customManager.GetCustomEntitiesByID(new SortCriteria[0], result.ToArray()), tableCode);
                    app.ShowDialog();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItem19 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void barButtonItem19_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same steps as the append and copy handlers, but the loaded entities are passed to
            // SwapFieldForm.
            try
            {

                //control which entity is chosen
                var view = this.gridControl.FocusedView as GridView;
                HashSet<Guid> result = new HashSet<Guid>();
                CustomSubEntityManager<CustomSubEntity> customManager = null;
                string tableCode = "";

                // Needs at least one selected row before any manager or form is touched.
                if (view.SelectedRowsCount > 0)
                {
                    Application.DoEvents();
                    int[] selectedRows = view.GetSelectedRows();
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        int rowHandle = selectedRows[i];
                        DataRow row = (DataRow)view.GetDataRow(rowHandle);
                        result.Add((Guid)row[0]);
                    }

                    // Chooses the parent or child manager and table name by comparing the focused
                    // view's Name.
                    if (view.Name == mainGridView.Name)
                    {
                        customManager = GetCustomEntityManager();
                        tableCode = TableName;
                    }
                    else if (view.Name == secondaryGridView.Name)
                    {
                        customManager = GetChildCustomEntityManager();
                        tableCode = childTableName;
                    }

                    // Opens the swap form modally on the chosen entities and table code.
                    SwapFieldForm app = new SwapFieldForm(customManager.GetCustomEntitiesByID(new SortCriteria[0], result.ToArray()), tableCode);
                    app.ShowDialog();
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Handles the Click event of the btnDuplicate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDuplicate_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Batch mode stays on for the whole duplication. The finally block at the end
                // turns it off on every path, including an exception or a cancelled prompt.
                SetBatchMode(GetActFramework(GetHostApplication()), true);

                GridView view = gridControl.FocusedView as GridView;
                if (view.SelectedRowsCount > 0)
                {
                    HashSet<Guid> hashset = new HashSet<Guid>();
                    foreach (int i in view.GetSelectedRows())
                    {
                        DataRow row = (DataRow)view.GetDataRow(i);
                        hashset.Add((Guid)row[0]);
                    }
                    CustomSubEntityManager<CustomSubEntity> customManager = null;
                    // Defaults to the main table and its schema settings. The secondary-view
                    // branch replaces both.
                    string tableCode = TableName;
                    TableSchemaSettings tableSettings = schemaSettings;

                    if (view.Name == mainGridView.Name)
                    {
                        customManager = GetCustomEntityManager();
                    }
                    else if (view.Name == secondaryGridView.Name)
                    {
                        customManager = GetChildCustomEntityManager();
                        tableCode = childTableName;
                        // If the child table has no schema settings, an empty TableSchemaSettings
                        // is used, so the sequential field lookup below finds nothing instead of
                        // failing on null.
                        tableSettings = tableManager.TableSchema.GetTableSchemaSettings(childTableName) ?? new TableSchemaSettings();
                    }


                    // Loads each selected record once, by its distinct Guid.
                    var result = customManager.GetCustomEntitiesByID(new SortCriteria[0], hashset.ToArray());
                    // The field list is materialized once by ToList, but the hidden-field filter
                    // is a deferred query. It runs again each time allowedFields is enumerated:
                    // once here for sequential fields and once for every duplicated record.
                    var allowedFields = from x in GetFieldDescriptors(customManager).ToList() where !HiddenFieldFilter.IsHidden(x) select x;
                    // The confirmation text is formatted with the number of distinct selected ids.
                    // Any answer other than Yes skips the duplication entirely.
                    if (MessageBox.Show(string.Format(GetDuplicateConfirmText(), hashset.Count), GetLangEntry(628), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        List<MutableEntityFieldDescriptor> seqFields = new List<MutableEntityFieldDescriptor>();
                        bool seqSettingAvailable = false;
                        foreach (MutableEntityFieldDescriptor fielddescriptor in allowedFields)
                        {
                            // SequentialFields holds key/value pairs keyed by field alias. When no
                            // key matches, FirstOrDefault returns the default pair, whose Value is
                            // null, and the field is treated as not sequential.
                            var item = tableSettings.SequentialFields.FirstOrDefault(x => x.Key == fielddescriptor.Alias);
                            if (item.Value == null)
                            {
                                continue;
                            }

                            seqFields.Add(fielddescriptor);
                        }
                        // The renumbering prompt appears only when at least one copied field is
                        // sequential. If the user answers No, those fields keep the copied source
                        // values.
                        if (seqFields.Count > 0 && MessageBox.Show(GetAutoIncrementPromptText(), GetCustomTablesMenuText(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            seqSettingAvailable = true;
                        }
                        ShowWaitForm();
                        int nrcreated = 0;
                        LogMessage(logger, GetLangEntry(6062));
                        // Every record has its own try block, so one failed copy does not stop the
                        // rest unless the user chooses to stop.
                        foreach (CustomSubEntity c in result)
                        {
                            try
                            {
                                // Copies each visible field value straight from the source record
                                // onto the new record.
                                var newRecord = customManager.CreateCustomEntity();
                                LogMessage(logger, GetLangEntry(6110));
                                foreach (MutableEntityFieldDescriptor field in allowedFields)
                                {
                                    LogMessage(logger, GetLangEntry(6164) + field);
                                    field.SetValue(newRecord, field.GetValue(c));
                                }
                                // Looks up the source record's linked contacts, companies, groups
                                // and opportunities. Each list is attached to the new record only
                                // when it is not null.
                                ContactList newContacts = (ContactList)FetchSubEntityContacts(c, new SortCriteria[0]);
                                CompanyList newCompanies = (CompanyList)FetchSubEntityCompanies(c, new SortCriteria[0]);
                                GroupList newGroups = (GroupList)GetSortedGroups(c, new SortCriteria[0]);
                                OpportunityList newOpporties = (OpportunityList)GetSortedOpportunities(c, new SortCriteria[0]);

                                if (newContacts is object)
                                {
                                    SetCustomSubEntityContacts(newRecord, newContacts);
                                }

                                if (newCompanies is object)
                                {
                                    SetCustomSubEntityCompanies(newRecord, newCompanies);
                                }

                                if (newGroups is object)
                                {
                                    SetCustomSubEntityGroups(newRecord, newGroups);
                                }

                                if (newOpporties is object)
                                {
                                    SetCustomSubEntityOpportunities(newRecord, newOpporties);
                                }
                                LogMessage(logger, GetLangEntry(6218));
                                // The record manager is matched by user name among the framework's
                                // users. If no user has that name, FirstOrDefault passes null.
                                SetEntityRecordManager(newRecord, GetUserManagerUsers(GetFrameworkUsers(GetActFramework(GetHostApplication()))).Where(x => x.Name.Equals(c.RecordManager.Name)).FirstOrDefault());
                                LogMessage(logger, GetLangEntry(6266));
                                // Sequential fields are overwritten only if the user accepted
                                // renumbering. The value is built as prefix + counter + suffix.
                                if (seqSettingAvailable)
                                {
                                    LogMessage(logger, GetLangEntry(6308));
                                    foreach (MutableEntityFieldDescriptor seqField in seqFields)
                                    {
                                        int currValue = -1;
                                        bool useRdbPrefix = false;
                                        string currPrefix = "";
                                        string currSuffix = "";
                                        var foundSeqSetting = tableSettings.SequentialFields.FirstOrDefault(x => x.Key == seqField.Alias);

                                        // On a subscriber database, the prefix and suffix come
                                        // from the personal settings for this table and field
                                        // alias. If no entry exists for the table or the alias,
                                        // useRdbPrefix is set and a generated prefix is used
                                        // instead.
                                        if (IsDatabaseSubscriber(GetFrameworkActDatabase(GetCurrentFramework())))
                                        {
                                            PersonalSettingsObject persSettings = LoadPersonalConfig(new PersonalSettingsManager(GetConnectionString(GetCurrentFramework())));
                                            // If the stored personal config is missing or has no
                                            // SequentialFields, an empty settings object is used,
                                            // so the table lookup that follows can still run.
                                            if (persSettings is null || persSettings.SequentialFields is null)
                                            {
                                                persSettings = new PersonalSettingsObject();
                                            }
                                            Dictionary<string, SequentialFieldProperties> guidPersonalSetting = persSettings.GetSeqSettingsForTable(tableCode);

                                            if (guidPersonalSetting is object)
                                            {
                                                SequentialFieldProperties currPers = persSettings.GetSeqSettingsByFieldAlias(guidPersonalSetting, seqField.Alias);
                                                if (currPers is null)
                                                {
                                                    useRdbPrefix = true;
                                                }
                                                else
                                                {
                                                    currPrefix = currPers.Prefix;
                                                    currSuffix = currPers.Suffix;
                                                }
                                            }
                                            else
                                            {
                                                useRdbPrefix = true;
                                            }

                                            // Increments the counter for this table and field
                                            // alias. The field's configured initial value is
                                            // passed in, and the true flag is used for subscriber
                                            // databases.
                                            currValue = IncrementSequentialCounter(new SequentialFieldManager(true), tableCode, seqField.Alias, GetSequentialInitialValue(foundSeqSetting.Value), true);
                                        }
                                        else
                                        {
                                            // On a database that is not a subscriber, the counter
                                            // is incremented with the false flag.
                                            currValue = IncrementSequentialCounter(new SequentialFieldManager(false), tableCode, seqField.Alias, GetSequentialInitialValue(foundSeqSetting.Value), false);
                                        }

                                        // Picks the prefix and suffix. A subscriber without a
                                        // personal entry gets a generated prefix and an empty
                                        // suffix, and a non-subscriber always uses the prefix and
                                        // suffix from the table schema.
                                        if (IsDatabaseSubscriber(GetFrameworkActDatabase(GetCurrentFramework())))
                                        {
                                            if (useRdbPrefix)
                                            {
                                                currPrefix = GenerateRdbPrefix(GetCurrentFramework());
                                                currSuffix = "";
                                            }
                                        }
                                        else
                                        {
                                            currPrefix = foundSeqSetting.Value.Prefix;
                                            currSuffix = foundSeqSetting.Value.Suffix;
                                        }

                                        // A counter with at least the minimum number of digits is
                                        // used as it is. For example, counter 1234 with a minimum
                                        // of 3 gives "1234".Length = 4 ≥ 3, so there is no
                                        // padding.
                                        if (currValue.ToString().Length >= GetSequentialMinimumDigits(foundSeqSetting.Value))
                                        {
                                            seqField.SetValue(newRecord, currPrefix + currValue.ToString() + currSuffix);
                                        }
                                        else
                                        {
                                            int minDigits = GetSequentialMinimumDigits(foundSeqSetting.Value);
                                            // A shorter counter is formatted with a format string
                                            // built from language entry 6372 plus the minimum
                                            // digit count. For counter 7 with a minimum of 3, "7"
                                            // has length 1 < 3, so this branch runs and the format
                                            // string ends in "3".
                                            seqField.SetValue(newRecord, currPrefix + currValue.ToString(GetLangEntry(6372) + minDigits.ToString()) + currSuffix);
                                        }
                                    }
                                }
                                // Update saves the new record. nrcreated counts only records that
                                // reached this point, so the final total can be lower than the
                                // selection.
                                newRecord.Update();
                                LogMessage(logger, GetLangEntry(6378));
                                nrcreated += 1;
                            }
                            catch (Exception exDu)
                            {
                                try
                                {

                                    // The wait form is closed before the error dialog is shown. It
                                    // is reopened if the user chooses to go on.
                                    CloseSplashWaitForm(splashManager);
                                }
                                catch
                                {

                                }
                                LogMessageAndRecord(logger, exDu.ToString(), LogLevel.Critical);

                                // The prompt shows the full exception. Yes stops duplicating the
                                // remaining records, and No carries on with the next one.
                                if (MessageBox.Show(GetDuplicateErrorText() + GetLangEntry(3182) + exDu.ToString(), GetCustomTablesMenuText(), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                                {
                                    break;
                                }
                                ShowWaitForm();
                            }
                        }

                        try
                        {

                            // Closes the wait form once the loop ends, whether it finished or was
                            // stopped. A failure to close is ignored.
                            CloseSplashWaitForm(splashManager);
                        }
                        catch
                        {

                        }
                        // Reports how many records were actually created, which can be fewer than
                        // were selected.
                        MessageBox.Show(string.Format(GetDuplicateSuccessText(), nrcreated), GetCustomTablesMenuText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exDup)
            {
                try
                {

                    // An exception outside the per-record loop also closes the wait form and is
                    // then logged with no dialog shown.
                    CloseSplashWaitForm(splashManager);
                }
                catch
                {

                }
                LogMessageAndRecord(logger, exDup.ToString());
            }
            finally
            {
                // Turns batch mode off even after an exception, matching the call at the start of
                // the method.
                SetBatchMode(GetActFramework(GetHostApplication()), false);
            }
        }
    }
}
