using DevExpress.XtraEditors;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace ValroTix.Controls.Controls
{
    /// <summary>
    /// A text edit control with color support.
    /// </summary>
    public partial class ucTextEditControl : XtraUserControl
    {
        private AppearanceObject _Appearance;

        /// <summary>
        /// Exposes a value that specifies the settings (font settings, text alignment, background color and so on) used to paint a control.
        /// </summary>
        [Browsable(true)]
        public AppearanceObject Appearance
        {
            get { return _Appearance; }
            // Stores the given reference as is, with no null check, change event or repaint, so
            // the caller must refresh the control after swapping appearances.
            set { _Appearance = value; }
        }

        private object _EditValue;

        /// <summary>
        /// Gets or sets a value that specifies the data currently edited.
        /// </summary>
        public object EditValue
        {
            get { return _EditValue; }
            // Accepts any object, including null, without validation or a change notification;
            // readers must handle whatever type was stored.
            set { _EditValue = value; }
        }

        public ucTextEditControl()
        {
            InitializeControl(this);
        }
    }
}
