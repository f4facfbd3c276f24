// Stand-in for the Infragistics.Shared about-box property editor: the designer's "(About)" button opens the AboutDialog of the component.
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Shared
{
    public class AboutDialogEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IUltraLicensedComponent component = context == null ? null : context.Instance as IUltraLicensedComponent;
            if (component != null)
                using (AboutDialog dialog = new AboutDialog(component))
                    dialog.ShowDialog();
            return value;
        }
    }
}
