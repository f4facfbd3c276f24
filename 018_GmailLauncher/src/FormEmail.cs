/*
 * A modal dialog for composing an email: it collects To, CC and BCC addresses, a subject and a
 * body. The constructor builds the controls, applies localized text and prefills the To box. The
 * OK button closes the dialog only when the To box is not blank. The caller then reads the public
 * properties to get the entered values.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using GmailLauncher.Localization;
using Resources2;

#endregion

namespace GmailLauncher
{
    /// <summary>
    /// Email composition form
    /// </summary>
    public partial class FormEmail : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormEmail(string toAddress)
        {
            // Must run before ApplyLocalization, because the labels and buttons it sets text on
            // are created here.
            InitializeComponent();
            ApplyLocalization();
            // A null toAddress leaves the To box empty instead of throwing.
            txtTo.Text = toAddress ?? string.Empty;
        }

        private void ApplyLocalization()
        {
            Text = LocalizedStrings.FormTitle;
            lblTo.Text = LocalizedStrings.LabelTo;
            lblCC.Text = LocalizedStrings.LabelCC;
            lblBCC.Text = LocalizedStrings.LabelBCC;
            lblSubject.Text = LocalizedStrings.LabelSubject;
            lblMessage.Text = LocalizedStrings.LabelMessage;
            lblInstructions.Text = LocalizedStrings.FormInstructions;
            btnOK.Text = LocalizedStrings.ButtonDone;
            btnCancel.Text = LocalizedStrings.ButtonCancel;
        }

        /// <summary>
        /// These read the text boxes at call time, so callers must read them before the form is
        /// disposed.
        /// </summary>
        public string ToAddresses => FormatAddresses(txtTo.Text);
        public string CCAddresses => FormatAddresses(txtCC.Text);
        public string BCCAddresses => FormatAddresses(txtBCC.Text);
        public string EmailSubject => txtSubject.Text ?? string.Empty;
        public string EmailBody => txtMessage.Text ?? string.Empty;

        private void OkButton_Click(object sender, EventArgs e)
        {
            // A To value of only whitespace counts as empty, so the warning shows and the form
            // stays open with its DialogResult unchanged.
            if (txtTo.Text.Trim() == string.Empty)
                MessageBox.Show(LocalizedStrings.ToAddressRequired, ResourceLoader.CachedValue, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            else
            {
                // The caller of ShowDialog sees OK and can then read the address and message
                // properties.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // The caller sees Cancel and should ignore the entered fields.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null-conditional call is what
            // keeps this from throwing.
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEmail));
            this.lblTo = new Label();
            this.lblCC = new Label();
            this.lblBCC = new Label();
            this.lblSubject = new Label();
            this.lblMessage = new Label();
            this.txtTo = new TextBox();
            this.flowBottom = new Panel();
            this.btnOK = new Button();
            this.txtCC = new TextBox();
            this.txtBCC = new TextBox();
            this.txtSubject = new TextBox();
            this.txtMessage = new TextBox();
            this.btnCancel = new Button();
            this.lblInstructions = new Label();
            this.flowBottom.SuspendLayout();
            SuspendLayout();
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new Point(12, 89);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new Size(23, 13);
            this.lblTo.TabIndex = 0;
            // 
            // lblCC
            // 
            this.lblCC.AutoSize = true;
            this.lblCC.Location = new Point(12, 121);
            this.lblCC.Name = "lblCC";
            this.lblCC.Size = new Size(24, 13);
            this.lblCC.TabIndex = 1;
            // 
            // lblBCC
            // 
            this.lblBCC.AutoSize = true;
            this.lblBCC.Location = new Point(12, 155);
            this.lblBCC.Name = "lblBCC";
            this.lblBCC.Size = new Size(31, 13);
            this.lblBCC.TabIndex = 2;
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new Point(12, 189);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new Size(46, 13);
            this.lblSubject.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(12, 224);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(103, 13);
            this.lblMessage.TabIndex = 4;
            // 
            // txtTo
            // 
            this.txtTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTo.Location = new Point(64, 86);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new Size(328, 20);
            this.txtTo.TabIndex = 5;
            // 
            // flowBottom
            // 
            this.flowBottom.Controls.Add(this.btnCancel);
            this.flowBottom.Controls.Add(this.btnOK);
            this.flowBottom.Dock = DockStyle.Bottom;
            this.flowBottom.Location = new Point(0, 563);
            this.flowBottom.Name = "flowBottom";
            this.flowBottom.Size = new Size(404, 33);
            this.flowBottom.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new Point(321, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += this.OkButton_Click;
            // 
            // txtCC
            // 
            this.txtCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCC.Location = new Point(64, 118);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new Size(328, 20);
            this.txtCC.TabIndex = 7;
            // 
            // txtBCC
            // 
            this.txtBCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBCC.Location = new Point(64, 152);
            this.txtBCC.Name = "txtBCC";
            this.txtBCC.Size = new Size(328, 20);
            this.txtBCC.TabIndex = 8;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSubject.Location = new Point(64, 186);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new Size(328, 20);
            this.txtSubject.TabIndex = 9;
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsReturn = true;
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.Location = new Point(13, 241);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ScrollBars = ScrollBars.Vertical;
            this.txtMessage.Size = new Size(379, 312);
            this.txtMessage.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(240, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += this.CancelButton_Click;
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new Point(12, 20);
            this.lblInstructions.MaximumSize = new Size(380, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new Size(232, 52);
            this.lblInstructions.TabIndex = 11;
            // 
            // FormEmail
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(404, 596);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.txtBCC);
            this.Controls.Add(this.txtCC);
            this.Controls.Add(this.flowBottom);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.lblBCC);
            this.Controls.Add(this.lblCC);
            this.Controls.Add(this.lblTo);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimizeBox = false;
            this.MinimumSize = new Size(420, 635);
            this.Name = "FormEmail";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.flowBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;

        #endregion

        #region Private Variables

        private Label lblTo;
        private Label lblCC;
        private Label lblBCC;
        private Label lblSubject;
        private Label lblMessage;
        private TextBox txtTo;
        private Panel flowBottom;
        private Button btnOK;
        private Button btnCancel;
        private TextBox txtCC;
        private TextBox txtBCC;
        private TextBox txtSubject;
        private TextBox txtMessage;
        private Label lblInstructions;
        #endregion
    }
}
