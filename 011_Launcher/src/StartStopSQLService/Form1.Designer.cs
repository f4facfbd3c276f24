namespace StartStopSQLService
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceLabel = new System.Windows.Forms.Label();
            this.serviceName = new System.Windows.Forms.TextBox();
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // serviceLabel
            // 
            this.serviceLabel.AutoSize = true;
            this.serviceLabel.Location = new System.Drawing.Point(12, 15);
            this.serviceLabel.Name = "serviceLabel";
            // 
            // serviceName
            // 
            this.serviceName.Location = new System.Drawing.Point(80, 12);
            this.serviceName.Name = "serviceName";
            this.serviceName.Size = new System.Drawing.Size(192, 20);
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(80, 42);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(90, 25);
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(182, 42);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(90, 25);
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 78);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(260, 40);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(284, 127);
            this.Controls.Add(this.serviceLabel);
            this.Controls.Add(this.serviceName);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label serviceLabel;
        private System.Windows.Forms.TextBox serviceName;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Label statusLabel;
    }
}
