/*
 * A hidden form whose handle is created in its constructor, so DropDownManager can BeginInvoke
 * deferred work, such as removing a message filter, onto the UI thread.
 */
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Act.Shared.Diagnostics;

namespace Infragistics.Win 
{
	public partial class DropDownManager  
	{        
        #region InvokeHelperForm Class

        private class InvokeHelperForm : Form
        {
            internal InvokeHelperForm()
            {
                this.CreateHandle();
            }
        }

        #endregion // InvokeHelperForm Class
    }
}
