/*
 * Manages a data-bound grid of color rules and applies those rules to activities. A right click
 * records the row under the mouse in lastSelectedIndex and selects it; the context menu uses that
 * index to decide whether to open; Delete removes the row and then re-applies column settings and
 * button states. A left click copies the row's values into the combo box and the text boxes. Find
 * loads activities from the chosen date onward. In color mode, update builds a name-to-color index
 * and recolors every activity that is not cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Act.Framework.Activities;

namespace ColorCoordinator
{
    public partial class FormMain : Form
    {
        // Remove the selected row from the Grid
        private void OnDeleteMenuItemClick(object sender, EventArgs e)
        {
            // Nothing is deleted without a selection, and only the first selected row is used
            // below.
            if (activityGrid.SelectedRows.Count == 0)
            {
                return;
            }

            // The cast gives null when the row is not bound to a DataRowView, and the method then
            // leaves the table unchanged.
            System.Data.DataRowView activeRow = activityGrid.SelectedRows[0].DataBoundItem as System.Data.DataRowView;
            if (activeRow == null)
            {
                return;
            }

            // Delete only marks the row; AcceptChanges then removes it from the table, so
            // Rows.Count drops before UpdateButtonStates reads it.
            activeRow.Row.Delete();
            dataTable.AcceptChanges();

            // Reset Internal Variables
            lastSelectedIndex = -1;
            // After a delete the grid rebinds, so headers and sizing are reapplied and buttons
            // re-evaluated in case the table became empty.
            activityGrid.Refresh();
            ConfigureGridColumns();
            UpdateButtonStates();
        }
        private void ConfigureGridColumns()
        {
            // With fewer than four columns, for instance before the table is bound, the fixed
            // indexes below would throw.
            if (activityGrid.Columns.Count < 4)
            {
                return;
            }

            // First column. Set the grid to autofit the key values
            activityGrid.Columns[0].HeaderText = displayMode == DisplayMode.Color ? "(unreadable 2352)" : "(unreadable 1896)";
            // AllCells sizes the column to its widest cell, header included.
            activityGrid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            // Second column is not shown
            activityGrid.Columns[1].Visible = false;

            // Labels
            activityGrid.Columns[2].HeaderText = "Name";
            activityGrid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            activityGrid.Columns[3].HeaderText = "RGB";
            // Fill gives the RGB column whatever width the two auto-sized columns leave.
            activityGrid.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        // Select the row under the mouse on right click
        private void OnGridMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Activate on right click only
            if (e.Button != MouseButtons.Right)
            {
                // Left clicks leave lastSelectedIndex untouched.
                return;
            }
            // A negative index, as from a header click, is stored too, so OnContextMenuOpening
            // will cancel the menu.
            lastSelectedIndex = e.RowIndex;

            if (e.RowIndex < 0)
            {
                activityGrid.ClearSelection();
                return;
            }

            // Reset Rows
            activityGrid.ClearSelection();
            // Highlight Row
            activityGrid.Rows[e.RowIndex].Selected = true;
            // Moving the current cell keeps the current row in step with the selection; cell 0 is
            // used because column 1 is hidden and cannot be current.
            activityGrid.CurrentCell = activityGrid.Rows[e.RowIndex].Cells[0];
        }
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report RowIndex -1 and are ignored by this range check.
            if (e.RowIndex >= 0 && e.RowIndex < activityGrid.Rows.Count)
            {
                DataGridViewRow row = activityGrid.Rows[e.RowIndex];
                // The new-row placeholder holds no data to show.
                if (row.IsNewRow)
                {
                    return;
                }
                System.Data.DataRowView activeRow = row.DataBoundItem as System.Data.DataRowView;
                if (!(activeRow == null))
                    EnableData(activeRow.Row);
            }
        }
        private void EnableData(System.Data.DataRow rowV)
        {
            string gbdata;
            Guid gbval;
            ActivityType actType;

            // Empty row, ignore.
            if (rowV == null)
            {
                return;
            }

            // In color mode this text is matched against the combo items' text; otherwise it must
            // parse as a Guid, or the combo box is left as it is.
            gbdata = rowV["(unreadable 1798)"].ToString();

            if (displayMode == DisplayMode.Color)
            {
                // Match the value by name
                for (int k = 0; k < activityComboBox.Items.Count; k++)
                {
                    string val;
                    if (activityComboBox.Items[k] != null)
                    {
                        val = activityComboBox.Items[k].ToString();
                    }
                    else
                    {
                        val = string.Empty;
                    }

                    // The match ignores case, the first matching item wins, and if none matches
                    // the current selection stays.
                    if (!string.Equals(val, gbdata, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    activityComboBox.SelectedIndex = k;
                    break;
                }
            }
            else if (Guid.TryParse(gbdata, out gbval))
            {
                // Match the value by ID
                for (int index = 0; index < activityComboBox.Items.Count; index++)
                {
                    actType = activityComboBox.Items[index] as ActivityType;
                    if (actType == null)
                    {
                        continue;
                    }
                    // Object.Equals compares the two Guids by value, not by reference.
                    if (!Object.Equals(actType.ID, gbval))
                    {
                        continue;
                    }
                    activityComboBox.SelectedIndex = index;
                    break;
                }
            }

            // Set Item Fields in the Form for each field
            nameTextBox.Text = rowV["Name"].ToString();
            // Both text boxes are filled whether or not a combo item matched.
            descriptionTextBox.Text = rowV["RGB"].ToString();
        }
        private void UpdateButtonStates()
        {
            // All action buttons need at least one rule; the two update buttons additionally need
            // color mode.
            var enabled = dataTable != null && dataTable.Rows.Count > 0;
            var isFg = displayMode == DisplayMode.Color;

            saveDefaultsButton.Enabled = enabled;
            updateColorsButton.Enabled = enabled && isFg;
            updateScheduledForButton.Enabled = enabled && isFg;

            // The scheduled button stays visible in every mode; only its Enabled state changes.
            updateScheduledForButton.Visible = true;
        }
        // Grab the Activities starting at the selected date
        private void OnFindClick(object sender, EventArgs e)
        {
            // Disabling the button and pumping messages lets it repaint as disabled before the
            // query runs.
            findButton.Enabled = false;
            Application.DoEvents();

            // This end date is the last second the DateTime type can hold, so the range has no
            // practical end.
            DateTime endDate = new DateTime(9999, 12, 31, 23, 59, 59);
            this.activities = framework.Activities.GetActivities(null, null, datePicker.Value.Date, endDate, (FirstInstanceRestriction)1, false);

            // A null result shows a message instead of a count.
            statusLabel.Text = this.activities == null ? "(unreadable 2396)" : this.activities.Count.ToString();
            UpdateButtonStates();

            findButton.Enabled = true;
        }

        // Apply the Changes to the Activities
        private void OnUpdateColorsClick(object sender, EventArgs e)
        {
            // Without a prior successful Find there is nothing to update.
            if (this.activities == null || this.activities.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("(unreadable 2402)", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (displayMode == DisplayMode.Color)
            {
                ReloadActivities();
            }
            else
            {
                ProcessActivities();
            }
        }

        // Close the Form
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ReloadActivities()
        {
            // The index is rebuilt on each run so it matches the current table, and the counter
            // starts from zero for this pass.
            this.activityIndexes = BuildNameIndex();
            this.processedCount = 0;

            // The enumerator is walked by hand and disposed in finally, just as foreach would do
            // over a non-generic IEnumerable.
            System.Collections.IEnumerator enumerator = default;
            try
            {
                enumerator = ((System.Collections.IEnumerable)this.activities).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Activity activity = (Activity)enumerator.Current;
                    // Cleared activities are skipped and not counted.
                    if (activity.IsCleared)
                    {
                        continue;
                    }
                    UpdateActivity(activity);
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // Views are refreshed once, after all activities are updated.
            this.activityPlugin.RefreshViews();
            ShowStatus();
        }

        private void UpdateActivity(Activity activity)
        {
            string key = activity.ActivityType.Name;
            int colorValue;

            // An activity whose type name has no entry keeps its color and is not counted.
            if (!this.activityIndexes.TryGetValue(key, out colorValue))
            {
                return;
            }

            // FromArgb reads the int as packed ARGB, so 0xFFFF0000 gives opaque red, while
            // 0x00FF0000 has alpha 0 and is fully transparent.
            activity.Color = Color.FromArgb(colorValue);
            // Each activity is saved on its own, and the counter rises only after Update returns.
            activity.Update();
            this.processedCount++;
        }

        // Context Menu
        private void InitializeControls()
        {
            // The container may not exist when the designer created no components, and the menu
            // needs one.
            if (this.components == null)
            {
                this.components = new System.ComponentModel.Container();
            }
            // Registering the menu with components ties its disposal to the form's.
            this.contextMenu = new ContextMenuStrip(this.components);

            // 
            // DeleteMenu
            // 
            this.contextMenuItem = new System.Windows.Forms.ToolStripMenuItem("Delete");
            this.contextMenuItem.Click += new System.EventHandler(this.OnDeleteMenuItemClick);
            this.contextMenu.Items.Add(this.contextMenuItem);

            // 
            // CM_Strip
            this.activityGrid.ContextMenuStrip = this.contextMenu;
            this.activityGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnGridMouseDown);
            this.activityGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellClick);
            // Opening runs on every attempt to show the menu, so the check uses the latest
            // right-clicked row.
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
        }


        // Only open the menu over an existing row
        private void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            bool b;
            // lastSelectedIndex is -1 after a delete and negative after a header click, so both
            // cases fall to false.
            if (this.lastSelectedIndex >= 0 && this.lastSelectedIndex < activityGrid.Rows.Count)
            {
                b = !activityGrid.Rows[lastSelectedIndex].IsNewRow;
            }
            else
            {
                b = false;
            }
            this.contextMenuItem.Enabled = b;
            // Cancelling suppresses the menu entirely instead of showing a disabled Delete item.
            e.Cancel = !b;
        }
    }
}
