namespace DalviDorAPFW.Forms
{
    partial class DownloadingMessageForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadingMessageForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.messagelbl = new System.Windows.Forms.Label();
            this.doNotShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.messagelbl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.doNotShowAgainCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button1, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // messagelbl
            // 
            resources.ApplyResources(this.messagelbl, "messagelbl");
            this.messagelbl.Name = "messagelbl";
            // 
            // doNotShowAgainCheckBox
            // 
            resources.ApplyResources(this.doNotShowAgainCheckBox, "doNotShowAgainCheckBox");
            this.doNotShowAgainCheckBox.Name = "doNotShowAgainCheckBox";
            this.doNotShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DownloadingMessageForm
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DownloadingMessageForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadingMessageForm_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label messagelbl;
        private System.Windows.Forms.CheckBox doNotShowAgainCheckBox;
        private System.Windows.Forms.Button button1;
    }
}
