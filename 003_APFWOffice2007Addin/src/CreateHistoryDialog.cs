/*
 * A modal Windows Forms dialog that asks whether to record history for a printed document, with
 * editable regarding text, an attach-document checkbox and an envelope choice. Callers set
 * DocumentPrinted and Regarding before ShowDialog, then read CreateHistory, AttachDocument,
 * Regarding and PrintEnvelope after it closes. The OK and Cancel buttons supply the DialogResult.
 * Layout and texts come from resources through a shared static resource manager.
 */
using System;
using System.Windows.Forms;
using Act.Shared.Localization;
using System.ComponentModel;
using APFWOfficeAddin;

namespace APFWOffice2007Addin
{
    public class CreateHistoryDialog : Form
    {
        public CreateHistoryDialog()
        {
            // The shared manager is replaced on every construction, before InitializeComponent
            // reads it through the resources property.
            _resources = new Act.Shared.Localization.ComponentResourceManager(typeof(APFWOffice2007Addin.CreateHistoryDialog));
            InitializeComponent();
        }
        private void EnableControls(bool enable)
        {
            this.attachCheckBox.Enabled = enable;
            this.regarding.Enabled = enable;
        }
        /// <summary>
        /// True only when yesRB is checked; it starts checked, so pressing OK without changes
        /// yields true.
        /// </summary>
        public bool CreateHistory
        {
            get
            {
                return this.yesRB.Checked;
            }
        }
        public string Regarding
        {
            get
            {
                return this.regarding.Text;
            }
            set
            {
                this.regarding.Text = value;
            }
        }
        public bool AttachDocument
        {
            get
            {
                return this.attachCheckBox.Checked;
            }
        }
        public string DocumentPrinted
        {
            set
            {                
                // The value fills the localized DOC_PRINTED_TEXT format through String.Format;
                // there is no getter.
                this.documentPrinted.Text = String.Format(Strings.DOC_PRINTED_TEXT, value);            }
        }
        /// <summary>
        /// printEnvelopNoRB starts checked, so this is false unless the user picks yes.
        /// </summary>
        public bool PrintEnvelope
        {
            get
            {
                return this.printEnvelopYesRB.Checked;
            }
        }

        /// <summary>
        /// The enabled state of the checkbox and the regarding box follows yesRB, and this handler
        /// is the only place that refreshes it.
        /// </summary>
        private void attachCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls(yesRB.Checked);
        }
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Designer generated Code
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.attachCheckBox = new System.Windows.Forms.CheckBox();
            this.regarding = new System.Windows.Forms.TextBox();
            this.regardingLabel = new System.Windows.Forms.Label();
            this.noRB = new System.Windows.Forms.RadioButton();
            this.yesRB = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.printEnvelopNoRB = new System.Windows.Forms.RadioButton();
            this.printEnvelopYesRB = new System.Windows.Forms.RadioButton();
            this.documentPrinted = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.attachCheckBox);
            this.groupBox1.Controls.Add(this.regarding);
            this.groupBox1.Controls.Add(this.regardingLabel);
            this.groupBox1.Controls.Add(this.noRB);
            this.groupBox1.Controls.Add(this.yesRB);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Name = "label1";
            // 
            // attachCheckBox
            // 
            resources.ApplyResources(this.attachCheckBox, "attachCheckBox");
            this.attachCheckBox.Name = "attachCheckBox";
            this.attachCheckBox.CheckedChanged += new System.EventHandler(this.attachCheckBox_CheckedChanged);
            // 
            // regarding
            // 
            resources.ApplyResources(this.regarding, "regarding");
            this.regarding.Name = "regarding";
            // 
            // regardingLabel
            // 
            resources.ApplyResources(this.regardingLabel, "regardingLabel");
            this.regardingLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.regardingLabel.Name = "regardingLabel";
            // 
            // noRB
            // 
            resources.ApplyResources(this.noRB, "noRB");
            this.noRB.Name = "noRB";
            // 
            // yesRB
            // 
            resources.ApplyResources(this.yesRB, "yesRB");
            this.yesRB.Checked = true;
            this.yesRB.Name = "yesRB";
            this.yesRB.TabStop = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.printEnvelopNoRB);
            this.groupBox2.Controls.Add(this.printEnvelopYesRB);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // printEnvelopNoRB
            // 
            this.printEnvelopNoRB.Checked = true;
            resources.ApplyResources(this.printEnvelopNoRB, "printEnvelopNoRB");
            this.printEnvelopNoRB.Name = "printEnvelopNoRB";
            this.printEnvelopNoRB.TabStop = true;
            // 
            // printEnvelopYesRB
            // 
            resources.ApplyResources(this.printEnvelopYesRB, "printEnvelopYesRB");
            this.printEnvelopYesRB.Name = "printEnvelopYesRB";
            // 
            // documentPrinted
            // 
            this.documentPrinted.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.documentPrinted, "documentPrinted");
            this.documentPrinted.Name = "documentPrinted";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // CreateHistoryDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.documentPrinted);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateHistoryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }       
        #endregion

        #region Member Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox attachCheckBox;
        private System.Windows.Forms.Label regardingLabel;
        private System.Windows.Forms.RadioButton noRB;
        private System.Windows.Forms.RadioButton yesRB;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton printEnvelopNoRB;
        private System.Windows.Forms.RadioButton printEnvelopYesRB;
        private System.Windows.Forms.Label documentPrinted;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox regarding;
        #endregion

        #region Custom Controls
        private static System.ComponentModel.ComponentResourceManager _resources;
        public static System.ComponentModel.ComponentResourceManager resources
        {
            get
            {
                // Created lazily if still null, so resources works even before any dialog has been
                // constructed.
                if (_resources == null)
                {
                    _resources = new Act.Shared.Localization.ComponentResourceManager(typeof(APFWOffice2007Addin.CreateHistoryDialog));
                }
                return _resources;
            }
        }
        #endregion
    }
}
