namespace ValroTix.Controls
{
    partial class EditRecordForm
    {
        private System.ComponentModel.IContainer Components = null;

        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.dataLayout = new DevExpress.XtraDataLayout.DataLayoutControl();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.LayoutSelector = new DevExpress.XtraEditors.ComboBoxEdit();
            this.helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutSelector.Properties)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem});
            this.ribbon.MaxItemId = 1;
            this.ribbon.Name = "ribbon";
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbon.Size = new System.Drawing.Size(640, 32);
            // 
            // dataLayout
            // 
            this.dataLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLayout.Name = "dataLayout";
            this.dataLayout.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(8, 12);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Text = "Layout";
            // 
            // LayoutSelector
            // 
            this.LayoutSelector.Location = new System.Drawing.Point(60, 9);
            this.LayoutSelector.Name = "LayoutSelector";
            this.LayoutSelector.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.LayoutSelector.Size = new System.Drawing.Size(180, 20);
            this.LayoutSelector.TabIndex = 1;
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(246, 7);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Text = "Apply";
            this.helpButton.Click += new System.EventHandler(this.SaveLayout);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(472, 7);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.HandleSaveClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(553, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.HandleCloseClick);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.statusLabel);
            this.bottomPanel.Controls.Add(this.LayoutSelector);
            this.bottomPanel.Controls.Add(this.helpButton);
            this.bottomPanel.Controls.Add(this.okButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(640, 38);
            // 
            // EditRecordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.dataLayout);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.ribbon);
            this.Name = "EditRecordForm";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Record";
            this.Load += new System.EventHandler(this.OnFormLoadComplete);
            this.Shown += new System.EventHandler(this.RunScriptAndClose);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveFormStateOnClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutSelector.Properties)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraDataLayout.DataLayoutControl dataLayout;
        private System.Windows.Forms.Panel bottomPanel;
        private DevExpress.XtraEditors.LabelControl statusLabel;
        private DevExpress.XtraEditors.ComboBoxEdit LayoutSelector;
        private DevExpress.XtraEditors.SimpleButton helpButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
    }
}
