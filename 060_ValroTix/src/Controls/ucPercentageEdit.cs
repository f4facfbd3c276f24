/*
 * Shows a numeric value as a flat-colored progress bar that the user can set with the left mouse
 * button. Clicks and drags map the pointer's horizontal position to a fraction of the bar's
 * Maximum and write it to the bar's EditValue. The bar's change handler then recolors it by value
 * band, and assigning EditValue from code recolors it too.
 */
namespace ValroTix.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;

    public class ucPercentageEdit : XtraUserControl
    {
        private IContainer components = null;

        private ProgressBarControl progressBar;

        public ucPercentageEdit()
        {
            InitializeComponent();
            // Styles the bar at construction, and Load runs this method again when it fires.
            ucPercentageEdit_Load(this, null);
        }

        private void ucPercentageEdit_Load(object sender, EventArgs e)
        {
            progressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;

            progressBar.Properties.Appearance.ForeColor2 = Color.Black;
            ((RepositoryItemBaseProgressBar)progressBar.Properties).ShowTitle = true;
            progressBar.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            progressBar.LookAndFeel.UseDefaultLookAndFeel = false;
            progressBar.Properties.Appearance.ForeColor = Color.Black;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>The percentage shown (the edit value).</summary>
        public object Value { get { return EditValue; } }

        public object EditValue
        {
            get
            {
                return progressBar.EditValue;
            }
            set
            {
                progressBar.EditValue = value;

                // Recolors directly as well as through the change handler. For null,
                // Convert.ToDecimal gives 0, so the bar turns red.
                AdaptBarColors();
            }
        }

        private void progressBar_MouseMove(Object sender, MouseEventArgs e)
        {
            // Only a held left button sets the value, so plain hovering leaves it unchanged.
            if (e.Button != MouseButtons.Left)
                return;
            decimal result = 0;

            result = ((decimal)e.X / (decimal)progressBar.Width);

            // Clamps pointers outside the bar: X = 250 on a 189-pixel bar gives 1.32, which is
            // stored as 1, so the value becomes Maximum.
            if (result > 1)
            {
                result = 1;
            }
            else if (result < 0)
            {
                result = 0;
            }

            // Example: X = 94, Width 189 and Maximum 100 give about 0.497, so 49.7, which falls in
            // the YellowGreen band.
            decimal _value = (decimal)progressBar.Properties.Maximum * result;

            progressBar.EditValue = _value;
        }

        private void progressBar_MouseUp(Object sender, MouseEventArgs e)
        {
            // Lets a plain click set the value. MouseUp reports the released button, so a left
            // click passes the check.
            progressBar_MouseMove(sender, e);
        }
        private void progressBar_EditValueChanged(object sender, EventArgs e)
        {
            // Null is shown red, like any value below 25.
            if (EditValue == null)
            {
                ((RepositoryItemBaseProgressBar)progressBar.Properties).StartColor = Color.Red;
                ((RepositoryItemBaseProgressBar)progressBar.Properties).EndColor = Color.Red;
                return;
            }
            AdaptBarColors();
        }

        private void AdaptBarColors()
        {
            // The bands are 75 and up LightGreen, above 49 YellowGreen, 25 to 49 Yellow, and below
            // 25 (including negatives) red, so 49.5 lands in YellowGreen. Start and end colors are
            // equal, so the bar shows no gradient.
            decimal valueInPerc = Convert.ToDecimal(EditValue);

            if (valueInPerc >= 75)
            {                
                ((RepositoryItemBaseProgressBar)progressBar.Properties).StartColor = Color.LightGreen;
                ((RepositoryItemBaseProgressBar)progressBar.Properties).EndColor = Color.LightGreen;
            }
            else if (valueInPerc < 75 && valueInPerc > 49)
            {                
                ((RepositoryItemBaseProgressBar)progressBar.Properties).StartColor = Color.YellowGreen;
                ((RepositoryItemBaseProgressBar)progressBar.Properties).EndColor = Color.YellowGreen;
            }
            else if (valueInPerc <= 49 && valueInPerc >= 25)
            {                
                ((RepositoryItemBaseProgressBar)progressBar.Properties).StartColor = Color.Yellow;
                ((RepositoryItemBaseProgressBar)progressBar.Properties).EndColor = Color.Yellow;
            }
            else
            {                
                ((RepositoryItemBaseProgressBar)progressBar.Properties).StartColor = Color.Red;
                ((RepositoryItemBaseProgressBar)progressBar.Properties).EndColor = Color.Red;
            }
        }

        private void InitializeComponent()
        {
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Size = new System.Drawing.Size(189, 20);
            this.progressBar.TabIndex = 0;
            this.progressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseMove);
            this.progressBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseUp);
            this.progressBar.EditValueChanged += new System.EventHandler(this.progressBar_EditValueChanged);
            //
            // ucPercentageEdit
            //
            this.Load += new System.EventHandler(this.ucPercentageEdit_Load);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar);
            this.Name = "ucPercentageEdit";
            this.Size = new System.Drawing.Size(189, 20);
            this.MaximumSize = new System.Drawing.Size(9999, 30);
            this.MinimumSize = new System.Drawing.Size(0, 20);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
