namespace ValroTix.Controls.Controls
{
    partial class ucChartView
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
            this.SuspendLayout();
            // 
            // ucChartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucChartView";
            this.Size = new System.Drawing.Size(1076, 829);
            this.Load += new System.EventHandler(this.ucChartView_Load);
            this.ResumeLayout(false);

        }
    }
}
