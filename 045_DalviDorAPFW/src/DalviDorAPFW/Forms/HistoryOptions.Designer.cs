namespace DalviDorAPFW.Forms
{
    partial class HistoryOptions
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryOptions));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.sendTab = new System.Windows.Forms.TabPage();
            this.recordHistoryOptions = new DalviDorAPFW.Controls.RecordHistoryOptions();
            this.inboundTab = new System.Windows.Forms.TabPage();
            this.inboundOptions = new DalviDorAPFW.Controls.InboundOptions();
            this.attachTab = new System.Windows.Forms.TabPage();
            this.attachOptions = new DalviDorAPFW.Controls.AttachOptions();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.sendTab.SuspendLayout();
            this.inboundTab.SuspendLayout();
            this.attachTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.sendTab);
            this.tabControl1.Controls.Add(this.inboundTab);
            this.tabControl1.Controls.Add(this.attachTab);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // sendTab
            // 
            this.sendTab.Controls.Add(this.recordHistoryOptions);
            resources.ApplyResources(this.sendTab, "sendTab");
            this.sendTab.Name = "sendTab";
            this.sendTab.UseVisualStyleBackColor = true;
            // 
            // recordHistoryOptions
            // 
            resources.ApplyResources(this.recordHistoryOptions, "recordHistoryOptions");
            this.recordHistoryOptions.Name = "recordHistoryOptions";
            // 
            // inboundTab
            // 
            this.inboundTab.Controls.Add(this.inboundOptions);
            resources.ApplyResources(this.inboundTab, "inboundTab");
            this.inboundTab.Name = "inboundTab";
            this.inboundTab.UseVisualStyleBackColor = true;
            // 
            // inboundOptions
            // 
            resources.ApplyResources(this.inboundOptions, "inboundOptions");
            this.inboundOptions.Name = "inboundOptions";
            // 
            // attachTab
            // 
            this.attachTab.Controls.Add(this.attachOptions);
            resources.ApplyResources(this.attachTab, "attachTab");
            this.attachTab.Name = "attachTab";
            this.attachTab.UseVisualStyleBackColor = true;
            // 
            // attachOptions
            // 
            resources.ApplyResources(this.attachOptions, "attachOptions");
            this.attachOptions.Name = "attachOptions";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // HistoryOptions
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "HistoryOptions";
            this.tabControl1.ResumeLayout(false);
            this.sendTab.ResumeLayout(false);
            this.inboundTab.ResumeLayout(false);
            this.attachTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage sendTab;
        private System.Windows.Forms.TabPage inboundTab;
        private System.Windows.Forms.TabPage attachTab;
        private DalviDorAPFW.Controls.RecordHistoryOptions recordHistoryOptions;
        private DalviDorAPFW.Controls.InboundOptions inboundOptions;
        private DalviDorAPFW.Controls.AttachOptions attachOptions;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
    }
}
