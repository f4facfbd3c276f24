/*
 * Builds the column layout of a DataTable for the current custom table and handles the form's run,
 * close and save events. CreateDataTable adds one column per custom field, choosing its name, type
 * and read-only flag by whether the field has a field table and whether the schema settings list
 * it as a picture field. It then appends string columns for linked entities and for each child
 * table, and stores five special field names found by name suffix. RunScriptAndClose creates,
 * compiles and runs the script engine only when the layout changed, and SaveFormStateOnClosing
 * saves size and position, then closes and disposes that engine.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValroTix.Core;
using ValroTix.Scripting;
using ValroTix.Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

namespace ValroTix.Controls
{
    public partial class EditRecordForm : RibbonForm
    {
        DataTable CreateDataTable()
        {
            var sw = Stopwatch.StartNew();

            TableSchemaSettings tableSchemaSettings;
            DataTable resultTable;
            DataColumn column;
            DataColumn contactColumn;
            DataColumn companyColumn;
            DataColumn groupColumn;
            DataColumn opportunityColumn;
            DataColumn idColumn;

            // The cast throws InvalidCastException if the lookup returns another type. A null
            // result only fails later, when a field with a field table reaches the PictureFields
            // check.
            tableSchemaSettings = (TableSchemaSettings)GetSchemaSettingsByTableName2(tableManager.TableSchema, TableName);

            resultTable = new DataTable();

            //add columns to resultTable that correspond to the subfields of this.table
            foreach (MutableEntityFieldDescriptor field in customTable.CustomFields)
            {
                column = new DataColumn();

                // Fields without a field table get a column name prefixed with an underscore, so a
                // column name ABC becomes _ABC, and take their read-only flag from
                // IsPropertyReadOnly.
                if (GetFieldTable(field) == null)
                {
                    column.DataType = GetPropertyType(field);
                    column.ColumnName = "_" + GetFieldColumnName(field);
                    column.ReadOnly = IsPropertyReadOnly(field);
                    column.Caption = field.Name;
                }
                else if (tableSchemaSettings.PictureFields.Keys.Contains(field.Name))
                {
                    // Picture fields are typed as Image whatever the field's property type, and
                    // are named by the field's display name.
                    column.DataType = typeof(Image);
                    column.ColumnName = field.Name;
                    column.ReadOnly = IsPropertyReadOnly(field);
                    column.Caption = field.Name;
                }
                else
                {
                    // This branch never sets ReadOnly, so the column keeps the DataColumn default
                    // of false.
                    column.DataType = GetPropertyType(field);
                    column.ColumnName = field.Name;
                    column.Caption = field.Name;
                }

                // Columns.Add throws DuplicateNameException if two fields resolve to the same
                // column name.
                resultTable.Columns.Add(column);
            }

            // Link columns come after all field columns, always in the order contact, company,
            // group, opportunity, and each is added only when the table is linked to that entity.
            if (IsLinkedToContacts(customTable))
            {
                contactColumn = new DataColumn();
                contactColumn.DataType = typeof(string);
                contactColumn.ColumnName = "_CONTACT";
                contactColumn.Caption = "Contact";
                resultTable.Columns.Add(contactColumn);
            }

            if (IsLinkedToCompanies(customTable))
            {
                companyColumn = new DataColumn();
                companyColumn.DataType = typeof(string);
                companyColumn.ColumnName = "_COMPANY";
                companyColumn.Caption = "Company";
                resultTable.Columns.Add(companyColumn);
            }

            if (IsLinkedToGroups(customTable))
            {
                groupColumn = new DataColumn();
                groupColumn.DataType = typeof(string);
                groupColumn.ColumnName = "_GROUP";
                groupColumn.Caption = "Group";
                resultTable.Columns.Add(groupColumn);
            }

            if (IsLinkedToOpportunities(customTable))
            {
                opportunityColumn = new DataColumn();
                opportunityColumn.DataType = typeof(string);
                opportunityColumn.ColumnName = "_OPPORTUNITY";
                opportunityColumn.Caption = "Opportunity";
                resultTable.Columns.Add(opportunityColumn);
            }

            var childTables = tableManager.TableSchema.GetChildTablesByParentTableName(TableName);

            if (childTables.Count > 0)
            {
                foreach (var ct in childTables)
                {
                    idColumn = new DataColumn();
                    idColumn.DataType = typeof(string);
                    // Each child table adds one string column named from its key, so a key Items
                    // gives a column _IDItems with the caption Items_Title.
                    idColumn.ColumnName = $"_ID{ct.Key}";
                    idColumn.Caption = $"{ct.Key}_Title";
                    resultTable.Columns.Add(idColumn);
                }
            }

            // Each of these five lookups matches a field whose upper-cased name ends with the
            // given suffix and takes the first match in CustomFields order. If no field has that
            // suffix, the name stays null and no editor matches it.
            bindingName = customTable.CustomFields.Where(x => x.Name.ToUpper().EndsWith("_SCRIPTS")).FirstOrDefault()?.Name;
            parentFieldName = customTable.CustomFields.Where(x => x.Name.ToUpper().EndsWith("_UPDATE_BY")).FirstOrDefault()?.Name;
            imageFieldName = customTable.CustomFields.Where(x => x.Name.ToUpper().EndsWith("_IMAGE")).FirstOrDefault()?.Name;
            dateFieldName = customTable.CustomFields.Where(x => x.Name.ToUpper().EndsWith("_UPDATE_DATE")).FirstOrDefault()?.Name;
            orderFieldName = customTable.CustomFields.Where(x => x.Name.ToUpper().EndsWith("_CSS")).FirstOrDefault()?.Name;

            // The measured time covers only the schema lookup, the column building and the five
            // name lookups.
            sw.Stop();

            logger.LogMessage("CreateResultTable execution time (ms): " + sw.ElapsedMilliseconds.ToString(), LogLevel.Debug);

            return resultTable;
        }



        #region Private Methods

        /// <summary>
        /// Writes straight to the button and label controls, so it must run after they have been
        /// created.
        /// </summary>
        private void LoadButtonCaptions()
        {
            okButton.Text = GetOkCaption();
            cancelButton.Text = GetCancelCaption();
            statusLabel.Text = GetLayoutCaption();
            helpButton.Text = GetApplyCaption();
        }

        #endregion

        #region Non Generated Events

        private void RunScriptAndClose(object sender, EventArgs e)
        {
            // Setting DialogResult does not return here, so the layout check below still runs.
            if (isLayoutMissing)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            if (!isLayoutChanged)
            {
                // With an unchanged layout, no engine is created and no script runs.
                return;
            }

            this.scriptEngine = new ScriptEngine();
            // Compiles the script from TableSettings into the new engine, then runs its on-load
            // scripts with the record, the parent record and this form.
            CompileScript(this.scriptEngine, GetScript(TableSettings), false);
            RunOnLoadScripts(this.scriptEngine, Record, ParentRecordEntity, this);
        }

        private void SaveFormStateOnClosing(object sender, FormClosingEventArgs e)
        {
            FormSizeSettingsManager formSizeSettingsManager;

            // Size and position are saved before any script cleanup, so they persist even if
            // closing the script fails.
            formSizeSettingsManager = this.formSizeSettings;

            FormPropertiesObject formPropertiesObject = new FormPropertiesObject();

            formPropertiesObject.Height = this.Height;
            formPropertiesObject.Width = this.Width;
            formPropertiesObject.Left = this.Location.X;
            formPropertiesObject.Top = this.Location.Y;

            formSizeSettingsManager.SaveSettings(formPropertiesObject);

            try
            {
                // CloseScript runs only when the layout changed, the same condition under which
                // RunScriptAndClose creates the engine.
                if (isLayoutChanged)
                {
                    if (this.scriptEngine != null)
                    {
                        this.scriptEngine.CloseScript(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the form still closes and the engine
                // below is still disposed.
                logger.LogError("Form Load Error - " + ex.Message);
            }

            // Disposal does not depend on isLayoutChanged and runs whenever an engine is held.
            if (this.scriptEngine != null)
            {
                DisposeScriptEngine(this.scriptEngine);
            }
        }

        /// <summary>
        /// This handler and the ones like it below have empty bodies, so attaching them to events
        /// has no effect.
        /// </summary>
        private void OnEmptyHandlerOne(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerTwo(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerThree(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerFour(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerFive(object sender, EventArgs e)
        {
        }

        private void OnEmptyMouseHandler(object sender, MouseEventArgs e)
        {
        }

        private void HandleCloseClick(object sender, EventArgs e)
        {
            // Close raises FormClosing, so any closing work is done in the closing handlers and
            // not here.
            Close();
        }

        private void OnEmptyHandlerSix(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerSeven(object sender, EventArgs e)
        {
        }

        private void OnEmptyHandlerEight(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
