// Stand-in for the Infragistics.Shared primitive type editor: the property grid edits the value as text.
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Shared
{
    public class PrimitiveTypeUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
