using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using ValroTix.Lang;

namespace ValroTix.Controls.Controls
{
    /// <summary>The "please wait" form the grid shows while it loads or changes records.</summary>
    public class WaitForm1 : WaitForm
    {
        readonly ProgressPanel progressPanel = new ProgressPanel { Dock = DockStyle.Fill, Name = "progressPanel" };

        public WaitForm1()
        {
            ClientSize = new Size(246, 66);
            progressPanel.Caption = Strings.WaitForm1_WaitForm1_Please_Wait;
            progressPanel.Description = Strings.WaitForm1_WaitForm1_Updating_table___;
            Controls.Add(progressPanel);
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel.Caption = caption;
            progressPanel.Invalidate();
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel.Description = description;
            progressPanel.Invalidate();
        }
    }
}
