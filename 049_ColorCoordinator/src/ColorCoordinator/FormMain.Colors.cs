/*
 * Lets the user assign a color to each user or activity type in a grid backed by dataTable, and
 * saves the assignments made for users. PickColor puts the chosen color into the two text boxes.
 * ApplyColorEdit turns those values and the combo selection into a row keyed by the "updatedby"
 * column, then either updates the matching row or adds a new one. In Users mode, RebuildColorRows
 * fills an empty table from the stored snapshot. SaveColorAssignments maps the rows back to
 * entries through usersByName, writes them through ActivityStore and passes them to
 * activityPlugin.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Act.Framework.Activities;
using Act.Framework.Users;
using App.Records;
using App.Snapshots;
using Services;

namespace ColorCoordinator
{
    public partial class FormMain : Form
    {
        #region Implementation
        private void PickColor(object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    // The color is stored as its signed ARGB integer in decimal, so opaque red
                    // becomes "-65536"; SaveColorAssignments reads it back with int.Parse.
                    this.nameTextBox.Text = colorDialog.Color.ToArgb().ToString();
                    // Custom colors from the dialog are not named colors, so their description is
                    // left empty.
                    this.descriptionTextBox.Text = colorDialog.Color.IsNamedColor ? colorDialog.Color.Name : "";
                }
            }
        }

        private void ApplyColorEdit(object sender, EventArgs e)
        {
            DataRow row = null;

            if (activityComboBox.SelectedItem == null)
            {
                MessageBox.Show(displayMode == DisplayMode.Users ? "Please choose a user first." : "Please choose an activity type first.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (string.IsNullOrEmpty(this.nameTextBox.Text))
            {
                MessageBox.Show("Please choose a Color first.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            row = dataTable.NewRow();

            // In Users mode the combo item's text is both the shown name and the key; otherwise
            // the type's name is shown and its ID is the key.
            if (displayMode == DisplayMode.Users)
            {
                string selectedName = activityComboBox.SelectedItem.ToString();
                row["activityname"] = selectedName;
                row["updatedby"] = selectedName;
            }
            else
            {
                ActivityType activityType;

                activityType = activityComboBox.SelectedItem as ActivityType;
                if (activityType == null)
                {
                    // An item that is not an ActivityType ends the edit silently, leaving both
                    // text boxes filled.
                    return;
                }

                row["activityname"] = activityType.Name;
                row["updatedby"] = activityType.ID.ToString();
            }

            row["hexcolor"] = this.nameTextBox.Text;
            row["text"] = this.descriptionTextBox.Text;

            DataRow existingRow = null;

            //already exists
            foreach (DataRow r in dataTable.Rows)
            {
                // Keys match case-insensitively and the first match wins, so "ABC" and "abc" edit
                // the same row.
                if (string.Equals(r["updatedby"].ToString(), row["updatedby"].ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    existingRow = r;
                    break;
                }
            }

            if (existingRow != null)
            {
                // Only the color and text are copied; the new row is dropped without ever being
                // added to the table.
                existingRow["hexcolor"] = row["hexcolor"];
                existingRow["text"] = row["text"];
            }
            else
            {
                dataTable.Rows.Add(row);
            }

            // Clearing the color means a new color must be picked before the next apply.
            this.nameTextBox.Text = string.Empty;
            this.descriptionTextBox.Text = string.Empty;
            this.activityGrid.Refresh();
            ConfigureGridColumns();
            UpdateButtonStates();
        }

        /// <summary>
        /// Loads only in Users mode and only into an empty table, so repeated calls never duplicate
        /// rows.
        /// </summary>
        private void RebuildColorRows()
        {
            if (displayMode != DisplayMode.Users)
            {
                return;
            }

            if (dataTable == null)
            {
                return;
            }

            if (dataTable.Rows.Count > 0)
            {
                return;
            }

            Snapshot snapshot = (Snapshot)ActivityStore.LoadDocument(activityPlugin.GetFilePath());
            foreach (Entry entry in snapshot.Entries)
            {
                User user;

                // Entries whose user ID is not in usersById are skipped.
                if (!usersById.TryGetValue(entry.UserId, out user))
                {
                    continue;
                }

                DataRow row = dataTable.NewRow();
                row["activityname"] = user.UserName;
                row["updatedby"] = user.UserName;
                row["hexcolor"] = entry.Argb.ToString();
                // An entry with no text shows its ARGB number instead.
                row["text"] = !string.IsNullOrEmpty(entry.Text) ? entry.Text : Convert.ToString(entry.Argb);
                dataTable.Rows.Add(row);
            }

            // Selects the first user if none is selected; with no users, picking is disabled.
            if (this.activityComboBox.Items.Count != 0)
            {
                if (this.activityComboBox.SelectedIndex < 0)
                {
                    this.activityComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.activityComboBox.Enabled = false;
                this.pickColorButton.Enabled = false;
            }

            this.activityGrid.Refresh();
            ConfigureGridColumns();
            UpdateButtonStates();
        }

        /// <summary>
        /// Rows whose key is not in usersByName are left out of the saved list.
        /// </summary>
        private void SaveColorAssignments(object sender, EventArgs e)
        {
            if (displayMode != DisplayMode.Users)
            {
                return;
            }

            List<Entry> activities;

            activities = new List<Entry>();
            foreach (DataRow row in dataTable.Rows)
            {
                Entry activity;

                User user;
                string updatedBy;

                updatedBy = row["updatedby"].ToString();
                if (usersByName.TryGetValue(updatedBy, out user))
                {
                    activity = new Entry();
                    activity.UserId = user.ID;
                    activity.UserName = user.UserName;
                    // This parse runs before the try block, so a non-integer color value is not
                    // caught by the error message below.
                    activity.Argb = int.Parse(row["hexcolor"].ToString());
                    activity.Text = row["text"].ToString();
                    activities.Add(activity);
                }
            }

            try
            {
                // The plugin runs only after the save succeeds; a failure in either step shows the
                // exception message.
                ActivityStore.SaveDocument(activityPlugin.GetFilePath(), activities);
                activityPlugin.RunForItems(activities);

                MessageBox.Show(string.Format("Saved {0} color(s).", activities.Count), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to apply your changes.\r\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Apply is enabled only when an item is selected and a color has been picked; the
            // text-changed handler uses the same rule.
            this.applyButton.Enabled = this.activityComboBox.SelectedItem != null && this.nameTextBox.Text.Length > 0;
        }

        private void OnNameTextChanged(object sender, EventArgs e)
        {
            this.applyButton.Enabled = this.activityComboBox.SelectedItem != null && this.nameTextBox.Text.Length > 0;
        }
        #endregion Implementation

        #region Help
        private void ShowUpdateColorsHelp(object sender, EventArgs e)
        {
            // Each help handler loads the splash content before showing its form modally.
            FormHelpUpdateColors help = new FormHelpUpdateColors();
            help.LoadSplashScreen();
            help.ShowDialog();
        }

        private void ShowUpdateSchedHelp(object sender, EventArgs e)
        {
            FormHelpUpdateSchedFor help = new FormHelpUpdateSchedFor();
            help.LoadSplashScreen();
            help.ShowDialog();
        }

        private void ShowSaveDefaultsHelp(object sender, EventArgs e)
        {
            FormHelpSaveDefaults help = new FormHelpSaveDefaults();
            help.LoadSplashScreen();
            help.ShowDialog();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base form clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
