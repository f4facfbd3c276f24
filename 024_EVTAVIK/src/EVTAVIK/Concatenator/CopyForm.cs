/*
 * Joins the text of up to two chosen fields and writes it into a third, writable field, for every
 * record in the host application's current list of one record type. The constructor stores the
 * application, the candidate field descriptors and the record type, then sets captions and wires
 * preview updates. Loading fills the three combo boxes and shows an initial preview. Copying
 * validates the choices and asks for confirmation, then walks the current entity list, updating
 * each entity and counting failures, refreshes the loaded views and closes. While the loop runs,
 * the busy state swaps the buttons for a progress bar and disables every input group.
 */
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.UI;
using Localization;
using Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EVTAVIK.Concatenator
{
    public partial class CopyForm : Form
    {
        /// <summary>
        /// Inclusive bounds on the numeric field data type code that a target field must have. For
        /// example, code 6 passes and code 7 is rejected.
        /// </summary>
        private const int FirstCopyableFieldType = 1;
        private const int LastCopyableFieldType = 6;

        readonly ActApplication actApp;
        /// <summary>
        /// Offered as choices in both source lists; the target list gets only those that
        /// IsCopyableField accepts.
        /// </summary>
        readonly MutableEntityFieldDescriptor[] fieldDescriptors;
        readonly RecordType recordType;

        private IContainer components;
        private Button cancelButton;
        private Button copyButton;
        private Label firstFieldLabel;
        private ComboBox targetFieldComboBox;
        private ComboBox firstFieldComboBox;
        private ProgressBar progressBar;
        private Label progressLabel;
        private GroupBox sourceGroupBox;
        private TextBox separatorTextBox;
        private Label secondFieldLabel;
        private ComboBox secondFieldComboBox;
        private GroupBox targetGroupBox;
        private GroupBox separatorGroupBox;
        private GroupBox previewGroupBox;
        private TextBox previewTextBox;

        public CopyForm(ActApplication actApp,
                        MutableEntityFieldDescriptor[] fieldDescriptors,
                        RecordType recordType)
        {
            // Both references are checked here so later code can use them directly; recordType is
            // not checked, and GetCurrentEntityList returns null for values it does not handle.
            this.actApp = actApp ?? throw new ArgumentNullException(nameof(actApp));
            this.fieldDescriptors = fieldDescriptors ?? throw new ArgumentNullException(nameof(fieldDescriptors));
            this.recordType = recordType;

            InitializeComponent();
            ApplyLocalizedText();

            // Attached after InitializeComponent because the combo boxes exist only from then on;
            // the separator box gets its handler inside InitializeComponent.
            this.firstFieldComboBox.SelectedIndexChanged += FieldComboBox_SelectedIndexChanged;
            this.secondFieldComboBox.SelectedIndexChanged += FieldComboBox_SelectedIndexChanged;
        }

        private void ApplyLocalizedText()
        {
            // Runs after InitializeComponent, so these captions replace the ones set there.
            this.Text = StringResources.GetTitle();
            this.copyButton.Text = GetResourceString(52);
            this.cancelButton.Text = LocalizedStrings.Cancel;
            this.firstFieldLabel.Text = LocalizedStrings.GetFirstFieldLabel();
            this.secondFieldLabel.Text = LocalizedStrings.GetSecondFieldLabel();
            this.sourceGroupBox.Text = LocalizedStrings.GetSourceGroupCaption();
            this.separatorGroupBox.Text = LocalizedStrings.GetSeparatorGroupCaption();
            this.targetGroupBox.Text = LocalizedStrings.GetTargetGroupCaption();
            this.previewGroupBox.Text = LocalizedStrings.GetPreviewGroupCaption();
            this.progressLabel.Text = LocalizedStrings.GetProgressLabel();
        }

        private void CopyForm_Load(object sender, EventArgs e)
        {
            // A "no field" entry lets the user leave a source unused; it is a string, not a
            // descriptor, so the later `as` casts turn it into null.
            this.firstFieldComboBox.Items.Add(LocalizedStrings.GetNoFieldItem());
            this.secondFieldComboBox.Items.Add(LocalizedStrings.GetNoFieldItem());

            foreach (MutableEntityFieldDescriptor fieldDescriptor in this.fieldDescriptors)
            {
                this.firstFieldComboBox.Items.Add(fieldDescriptor);
                this.secondFieldComboBox.Items.Add(fieldDescriptor);
                // The target list has no "no field" entry, so until the user picks a target its
                // SelectedItem stays null and copying is refused.
                if (IsCopyableField(fieldDescriptor)) this.targetFieldComboBox.Items.Add(fieldDescriptor);
            }

            this.firstFieldComboBox.SelectedItem = LocalizedStrings.GetNoFieldItem();
            this.secondFieldComboBox.SelectedItem = LocalizedStrings.GetNoFieldItem();

            UpdatePreview();
        }

        private static bool IsCopyableField(object field)
        {
            // Assumes the object is both a PropertyDescriptor and a DBFieldDescriptor; read-only
            // fields are rejected before the type code is read.
            if (((PropertyDescriptor)field).IsReadOnly) return false;

            FieldDataType fieldType = ((DBFieldDescriptor)field).ACTFieldType;
            int typeCode = (int)fieldType;
            return typeCode >= FirstCopyableFieldType && typeCode <= LastCopyableFieldType;
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            MutableEntityFieldDescriptor firstField = this.firstFieldComboBox.SelectedItem as MutableEntityFieldDescriptor;
            MutableEntityFieldDescriptor secondField = this.secondFieldComboBox.SelectedItem as MutableEntityFieldDescriptor;
            MutableEntityFieldDescriptor targetField = this.targetFieldComboBox.SelectedItem as MutableEntityFieldDescriptor;

            // At least one source and a target are required; with only one source, its text is
            // copied on its own.
            if ((firstField is null && secondField is null) || targetField is null)
            {
                MessageBox.Show(LocalizedStrings.GetFieldsRequiredMessage(), StringResources.GetTitle(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Asked only when both sources are chosen. Yes replaces the empty separator with a
            // resource string, which also refreshes the preview through TextChanged. No keeps it
            // empty so the texts are joined directly, and Cancel aborts.
            if (!(firstField is null) && !(secondField is null) && this.separatorTextBox.Text.Length == 0)
            {
                DialogResult answer = MessageBox.Show(LocalizedStrings.GetEmptySeparatorQuestion(),
                                                      StringResources.GetTitle(),
                                                      MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel) return;
                if (answer == DialogResult.Yes) this.separatorTextBox.Text = GetResourceString(60);
            }

            string separator = this.separatorTextBox.Text;

            EntityList entities = GetCurrentEntityList();

            if (entities is null || entities.Count == 0)
            {
                MessageBox.Show(string.Format(LocalizedStrings.GetNoRecordsMessage(), LocalizedStrings.GetRecordTypeLabel(this.recordType, false)),
                                StringResources.GetTitle(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            DialogResult dR = MessageBox.Show(string.Format(LocalizedStrings.GetConfirmCopyMessage(), entities.Count, LocalizedStrings.GetRecordTypeLabel(this.recordType, true)),
                                              StringResources.GetTitle(),
                                              MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Question);
            if (dR != DialogResult.Yes) return;

            int recordsCount = entities.Count;
            // Progress is redrawn about every hundredth of the records. For 250 records,
            // ceiling(2.5) gives 3, so updates come at 3, 6, … and at 250; for 40 records the step
            // is 1.
            int progressStep = Math.Max(1, (int)Math.Ceiling(recordsCount / 100d));
            int recordsProcessed = 0;

            this.SetBusy(true, recordsCount);

            int errors = 0;

            try
            {
                // Each record has its own try block, so a failure only raises the error count and
                // the loop goes on; the record still counts as processed.
                foreach (Entity entity in entities)
                {
                    try
                    {
                        // Values are trimmed, and a null value becomes an empty string. If one
                        // text is empty, the other is used alone without the separator; for
                        // example, "Ann" and "Lee" with " " give "Ann Lee", while "Ann" and ""
                        // give "Ann". If both are empty, an empty string is written to the target.
                        string firstText = (firstField is null) ? string.Empty : Convert.ToString(firstField.GetValue(entity)).Trim();
                        string secondText = (secondField is null) ? string.Empty : Convert.ToString(secondField.GetValue(entity)).Trim();
                        string result;
                        if (string.IsNullOrEmpty(firstText))
                        {
                            result = secondText;
                        }
                        else if (string.IsNullOrEmpty(secondText))
                        {
                            result = firstText;
                        }
                        else
                        {
                            result = firstText + separator + secondText;
                        }
                        targetField.SetValue(entity, result);
                        // Casts to MutableEntity and calls Update; a failed cast or update lands
                        // in the per-record catch.
                        UpdateEntity(entity);
                    }
                    catch (Exception)
                    {
                        errors++;
                    }

                    recordsProcessed++;

                    if (recordsProcessed % progressStep == 0 || recordsProcessed == recordsCount) this.UpdateProgress(recordsProcessed, recordsCount);
                }
            }
            finally
            {
                // The finally block restores the controls even if enumeration itself throws.
                this.SetBusy(false);
            }

            try
            {
                // A failure while refreshing views is ignored, so the error summary and closing
                // still happen.
                this.actApp.RefreshLoadedViews();
            }
            catch (Exception) { }

            if (errors > 0)
            {
                // Reports how many records failed out of the total.
                MessageBox.Show(string.Format(LocalizedStrings.GetErrorCountMessage(), errors, entities.Count),
                                StringResources.GetTitle(),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }

            // The form closes after every confirmed run, whether or not errors occurred.
            this.Close();
        }

        /// <summary>
        /// Maps the record type to the application's current list of that type; any other type
        /// yields null, which the copy handler reports as having no records.
        /// </summary>
        private EntityList GetCurrentEntityList()
        {
            switch (this.recordType)
            {
                case RecordType.Company:
                    return this.actApp.ApplicationState.CurrentCompanyList;
                case RecordType.Contact:
                    return this.actApp.ApplicationState.CurrentContactList;
                case RecordType.Group:
                    return this.actApp.ApplicationState.CurrentGroupList;
                case RecordType.Opportunity:
                    return this.actApp.ApplicationState.CurrentOpportunities;
                default:
                    return null;
            }
        }

        private void SetBusy(bool busy, int max = 0)
        {
            if (busy)
            {
                this.progressBar.Minimum = 0;
                // Kept at least 1 so the bar has a valid range even when max is 0.
                this.progressBar.Maximum = Math.Max(1, max);
                this.progressBar.Value = 0;
                this.progressLabel.Text = string.Format(LocalizedStrings.GetProgressFormat(), LocalizedStrings.GetRecordTypeLabel(this.recordType, true), 0, max);
            }

            this.progressBar.Visible = busy;
            this.progressLabel.Visible = busy;
            this.copyButton.Visible = !busy;
            this.cancelButton.Visible = !busy;
            this.sourceGroupBox.Enabled = !busy;
            this.separatorGroupBox.Enabled = !busy;
            this.targetGroupBox.Enabled = !busy;
            this.previewGroupBox.Enabled = !busy;
            this.UseWaitCursor = busy;

            if (busy)
            {
                // The copy loop runs inside the click handler on the UI thread, so without an
                // explicit Refresh these controls would not repaint until it ends.
                this.progressLabel.Refresh();
                this.progressBar.Refresh();
            }
        }

        private void UpdateProgress(int value, int max)
        {
            // Clamped so that Value never exceeds Maximum, which a ProgressBar refuses.
            this.progressBar.Value = Math.Min(value, this.progressBar.Maximum);

            this.progressLabel.Text = string.Format(LocalizedStrings.GetProgressFormat(), LocalizedStrings.GetRecordTypeLabel(this.recordType, true), value, max);
            this.progressLabel.Refresh();
            this.progressBar.Refresh();
        }

        private void SeparatorTextBox_TextChanged(object sender, EventArgs e) => UpdatePreview();

        private void FieldComboBox_SelectedIndexChanged(object sender, EventArgs e) => UpdatePreview();

        private void UpdatePreview()
        {
            // The preview shows sample texts instead of record data; which samples appear depends
            // only on whether each selection is a field descriptor.
            bool hasFirstField = this.firstFieldComboBox.SelectedItem is MutableEntityFieldDescriptor;
            bool hasSecondField = this.secondFieldComboBox.SelectedItem is MutableEntityFieldDescriptor;

            if (hasFirstField)
            {
                if (hasSecondField) this.previewTextBox.Text = LocalizedStrings.GetFirstFieldSample() + this.separatorTextBox.Text + LocalizedStrings.GetSecondFieldSample();
                else this.previewTextBox.Text = LocalizedStrings.GetFirstFieldSample();
            }
            else
            {
                this.previewTextBox.Text = hasSecondField ? LocalizedStrings.GetSecondFieldSample() : string.Empty;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e) => Close();

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base form cleanup.
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CopyForm));
            this.cancelButton = new Button();
            this.copyButton = new Button();
            this.firstFieldLabel = new Label();
            this.targetFieldComboBox = new ComboBox();
            this.firstFieldComboBox = new ComboBox();
            this.progressBar = new ProgressBar();
            this.progressLabel = new Label();
            this.sourceGroupBox = new GroupBox();
            this.secondFieldLabel = new Label();
            this.secondFieldComboBox = new ComboBox();
            this.separatorTextBox = new TextBox();
            this.targetGroupBox = new GroupBox();
            this.separatorGroupBox = new GroupBox();
            this.previewGroupBox = new GroupBox();
            this.previewTextBox = new TextBox();
            this.sourceGroupBox.SuspendLayout();
            this.targetGroupBox.SuspendLayout();
            this.separatorGroupBox.SuspendLayout();
            this.previewGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new Point(260, 370);
            this.cancelButton.Name = GetResourceString(66);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = GetResourceString(94);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.copyButton.Location = new Point(179, 370);
            this.copyButton.Name = GetResourceString(110);
            this.copyButton.Size = new Size(75, 23);
            this.copyButton.TabIndex = 4;
            this.copyButton.Text = GetResourceString(52);
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new EventHandler(this.CopyButton_Click);
            // 
            // firstFieldLabel
            // 
            this.firstFieldLabel.AutoSize = true;
            this.firstFieldLabel.Location = new Point(6, 25);
            this.firstFieldLabel.Name = GetResourceString(130);
            this.firstFieldLabel.Size = new Size(41, 13);
            this.firstFieldLabel.TabIndex = 0;
            this.firstFieldLabel.Text = GetResourceString(146);
            // 
            // targetFieldComboBox
            // 
            this.targetFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.targetFieldComboBox.FormattingEnabled = true;
            this.targetFieldComboBox.Location = new Point(6, 19);
            this.targetFieldComboBox.Name = GetResourceString(166);
            this.targetFieldComboBox.Size = new Size(308, 21);
            this.targetFieldComboBox.Sorted = true;
            this.targetFieldComboBox.TabIndex = 0;
            // 
            // firstFieldComboBox
            // 
            this.firstFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.firstFieldComboBox.FormattingEnabled = true;
            this.firstFieldComboBox.Location = new Point(7, 43);
            this.firstFieldComboBox.Name = GetResourceString(188);
            this.firstFieldComboBox.Size = new Size(310, 21);
            this.firstFieldComboBox.Sorted = true;
            this.firstFieldComboBox.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.progressBar.Location = new Point(13, 370);
            this.progressBar.Name = GetResourceString(216);
            this.progressBar.Size = new Size(322, 23);
            this.progressBar.TabIndex = 7;
            this.progressBar.Visible = false;
            // 
            // progressLabel
            // 
            this.progressLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new Point(13, 353);
            this.progressLabel.Name = GetResourceString(244);
            this.progressLabel.Size = new Size(59, 13);
            this.progressLabel.TabIndex = 6;
            this.progressLabel.Text = GetResourceString(270);
            this.progressLabel.Visible = false;
            // 
            // sourceGroupBox
            // 
            this.sourceGroupBox.Controls.Add(this.secondFieldLabel);
            this.sourceGroupBox.Controls.Add(this.firstFieldLabel);
            this.sourceGroupBox.Controls.Add(this.secondFieldComboBox);
            this.sourceGroupBox.Controls.Add(this.firstFieldComboBox);
            this.sourceGroupBox.Location = new Point(12, 11);
            this.sourceGroupBox.Name = GetResourceString(296);
            this.sourceGroupBox.Size = new Size(323, 134);
            this.sourceGroupBox.TabIndex = 0;
            this.sourceGroupBox.TabStop = false;
            this.sourceGroupBox.Text = GetResourceString(318);
            // 
            // secondFieldLabel
            // 
            this.secondFieldLabel.AutoSize = true;
            this.secondFieldLabel.Location = new Point(6, 77);
            this.secondFieldLabel.Name = GetResourceString(360);
            this.secondFieldLabel.Size = new Size(41, 13);
            this.secondFieldLabel.TabIndex = 2;
            this.secondFieldLabel.Text = GetResourceString(376);
            // 
            // secondFieldComboBox
            // 
            this.secondFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.secondFieldComboBox.FormattingEnabled = true;
            this.secondFieldComboBox.Location = new Point(7, 95);
            this.secondFieldComboBox.Name = GetResourceString(396);
            this.secondFieldComboBox.Size = new Size(310, 21);
            this.secondFieldComboBox.Sorted = true;
            this.secondFieldComboBox.TabIndex = 3;
            // 
            // separatorTextBox
            // 
            this.separatorTextBox.Location = new Point(6, 19);
            this.separatorTextBox.Name = GetResourceString(424);
            this.separatorTextBox.Size = new Size(310, 20);
            this.separatorTextBox.TabIndex = 0;
            this.separatorTextBox.TextChanged += new EventHandler(this.SeparatorTextBox_TextChanged);
            // 
            // targetGroupBox
            // 
            this.targetGroupBox.Controls.Add(this.targetFieldComboBox);
            this.targetGroupBox.Location = new Point(12, 220);
            this.targetGroupBox.Name = GetResourceString(460);
            this.targetGroupBox.Size = new Size(322, 51);
            this.targetGroupBox.TabIndex = 2;
            this.targetGroupBox.TabStop = false;
            this.targetGroupBox.Text = GetResourceString(482);
            // 
            // separatorGroupBox
            // 
            this.separatorGroupBox.Controls.Add(this.separatorTextBox);
            this.separatorGroupBox.Location = new Point(12, 156);
            this.separatorGroupBox.Name = GetResourceString(538);
            this.separatorGroupBox.Size = new Size(322, 53);
            this.separatorGroupBox.TabIndex = 1;
            this.separatorGroupBox.TabStop = false;
            this.separatorGroupBox.Text = GetResourceString(570);
            // 
            // previewGroupBox
            // 
            this.previewGroupBox.Controls.Add(this.previewTextBox);
            this.previewGroupBox.Location = new Point(12, 282);
            this.previewGroupBox.Name = GetResourceString(594);
            this.previewGroupBox.Size = new Size(322, 51);
            this.previewGroupBox.TabIndex = 3;
            this.previewGroupBox.TabStop = false;
            this.previewGroupBox.Text = GetResourceString(616);
            // 
            // previewTextBox
            // 
            this.previewTextBox.BackColor = Color.White;
            this.previewTextBox.Location = new Point(6, 19);
            this.previewTextBox.Name = GetResourceString(648);
            this.previewTextBox.ReadOnly = true;
            this.previewTextBox.Size = new Size(310, 20);
            this.previewTextBox.TabIndex = 0;
            // 
            // CopyForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(352, 403);
            this.Controls.Add(this.previewGroupBox);
            this.Controls.Add(this.separatorGroupBox);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.targetGroupBox);
            this.Controls.Add(this.sourceGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject(GetResourceString(674));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = GetResourceString(698);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = GetResourceString(718);
            this.Load += new EventHandler(this.CopyForm_Load);
            this.sourceGroupBox.ResumeLayout(false);
            this.sourceGroupBox.PerformLayout();
            this.targetGroupBox.ResumeLayout(false);
            this.separatorGroupBox.ResumeLayout(false);
            this.separatorGroupBox.PerformLayout();
            this.previewGroupBox.ResumeLayout(false);
            this.previewGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Looks up a string by numeric id in a shared string table; used for captions and control
        /// names.
        /// </summary>
        private static string GetResourceString(int id) => (string)StringTableHost.ResourceStrings.zD4NR4LCqN(id);

        /// <summary>
        /// Takes an object and casts it to MutableEntity, so a non-mutable entity throws here.
        /// </summary>
        internal static void UpdateEntity(object entity) => ((MutableEntity)entity).Update();
    }
}
