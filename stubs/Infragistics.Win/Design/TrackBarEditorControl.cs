// Stand-in for the Infragistics.Win track bar editor drop-down: a track bar and an optional preview panel; Escape cancels the edit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Design
{
    public class TrackBarEditorControl : UserControl
    {
        private readonly TrackBar trackBar = new TrackBar();
        private readonly Panel preview;
        private bool cancelled;

        public event EventHandler EditCancelled;

        public event EventHandler ValueChanged;

        public event PaintEventHandler PaintPreview;

        public TrackBarEditorControl(bool paintPreviewSupported)
        {
            this.Size = new Size(200, paintPreviewSupported ? 80 : 45);
            this.trackBar.Dock = DockStyle.Top;
            this.trackBar.TickStyle = TickStyle.None;
            this.trackBar.ValueChanged += this.OnTrackBarValueChanged;
            this.trackBar.KeyDown += this.OnTrackBarKeyDown;
            if (paintPreviewSupported)
            {
                this.preview = new Panel();
                this.preview.Dock = DockStyle.Fill;
                this.preview.Paint += this.OnPreviewPaint;
                this.Controls.Add(this.preview);
            }
            this.Controls.Add(this.trackBar);
        }

        public TrackBar TrackBar { get { return this.trackBar; } }

        public int Value
        {
            get { return this.trackBar.Value; }
            set { this.trackBar.Value = value; }
        }

        /// <summary>True once Escape was pressed: the value is not to be kept.</summary>
        public bool Cancelled { get { return this.cancelled; } }

        private void OnTrackBarValueChanged(object sender, EventArgs e)
        {
            if (this.preview != null)
                this.preview.Invalidate();
            EventHandler handler = this.ValueChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnTrackBarKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;
            this.cancelled = true;
            EventHandler handler = this.EditCancelled;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnPreviewPaint(object sender, PaintEventArgs e)
        {
            PaintEventHandler handler = this.PaintPreview;
            if (handler != null)
                handler(this, e);
        }
    }
}
