using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValroTix.Controls.Controls
{
    partial class ucTextEditControl
    {
        private TextEdit textEdit;

        /// <summary>Lays the control out: one text editor filling it, showing and taking the control's edit value.</summary>
        private static void InitializeControl(ucTextEditControl control)
        {
            control.textEdit = new TextEdit { Dock = DockStyle.Fill, Name = "textEdit" };
            control.textEdit.EditValueChanged += (s, e) => control.EditValue = control.textEdit.EditValue;
            control.Controls.Add(control.textEdit);
            control.Name = "ucTextEditControl";
            control.Size = new System.Drawing.Size(150, 20);
        }
    }
}
