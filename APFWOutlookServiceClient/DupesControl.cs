using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using APFWOutlookServiceClient.Dialogs;
using APFWOutlookServiceClient.OutlookHistoryService;

namespace APFWOutlookServiceClient
{
    /// <summary>Shows the contacts that may duplicate the ones just created.</summary>
    public class DupesControl : ClientDialog
    {
        private readonly ListBox list = new ListBox { Height = 120 };

        public DupesControl() : base("Possible Duplicate Contacts")
        {
            Row(null, new Label { Text = "The contacts were created. These contacts have the same name or e-mail address:", AutoSize = true });
            Row(null, list);
            EndRows();
            CancelDialogButton.Visible = false;
        }

        public void Display(IWin32Window parent, List<OutlookContact> dupes)
        {
            list.Items.AddRange(dupes.Select(c => (object)(c.Name + " <" + c.EmailAddress + ">")).ToArray());
            ShowDialog(parent);
        }
    }
}
