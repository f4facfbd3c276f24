/*
 * A user control that keeps a selection of contacts as ID strings in view state and exposes them
 * as a ContactList through EditValue, which looks the contacts up again on every read. Page_Load
 * applies a list left in the session under a key built from UniqueID, then clears that entry so it
 * is applied only once. The callback turns semicolon-separated Guid strings into contacts, stores
 * them in EditValue and in that session entry, and passes them on to a sub-entity found in the
 * session by TableName. ApplyList writes the contact names into the text box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ValroTix.Web.Shared;
using ValroTix.Lang;

using Act.Framework.Contacts;
using Act.Framework.CustomEntities;

namespace ValroTix.Web.Controls.Controls
{
    public class BRADEVIOContactPicker : Act.Web.Framework.WebUserControl
    {
        /// <summary>
        /// Guid strings of the current selection, refreshed by both the getter and the setter of
        /// EditValue.
        /// </summary>
        private List<string> contactIDs;

        protected DevExpress.Web.ASPxCallback ContactLinkCallback;
        protected System.Web.UI.WebControls.HiddenField tbTableName;
        protected System.Web.UI.WebControls.TextBox ASPxTextBox1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;

        public ContactList EditValue
        {
            get
            {
                // A missing or empty list gives null, not an empty ContactList.
                contactIDs = ViewState[CV.CONTACTIDS] as List<string>;
                IEnumerable<Guid> ids = null;
                if (contactIDs != null && contactIDs.Count > 0)
                {
                    // from current list
                    ids = contactIDs.Select(x => Guid.Parse(x));
                }
                else
                {
                    return null;
                }
                // Guid.Parse runs here, when ToArray enumerates the IDs, and throws
                // FormatException for any stored string that is not a Guid.
                return (ContactList)ACTSessionManager.Framework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], ids.ToArray());
            }
            set
            {
                // Setting null stores an empty list, which the getter then reports as null.
                contactIDs = new List<string>();
                if (value != null)
                {
                    foreach (Contact c in value)
                    {
                        contactIDs.Add(c.ID.ToString());
                    }
                }
                ViewState[CV.CONTACTIDS] = contactIDs;
                // ApplyList reads EditValue back, so each set also fetches the contacts again.
                ApplyList();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // we have to store the current list
            ViewState.Add(CV.CONTACTIDS, contactIDs);
        }


        /// <summary>
        /// If not empty, then we run as part of a table with sub entities
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        private string tableName;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The UniqueID suffix gives each picker instance its own session entry.
            var contacts = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, CV.ACTSESSION_CONTACTOR + UniqueID);
            if (contacts != null)
            {
                EditValue = contacts as ContactList;
            }
            // Clearing the entry after reading it means a list carried in the session is applied
            // on a single load only.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, CV.ACTSESSION_CONTACTOR + UniqueID, null);

            this.ASPxTextBox1.Style["color"] = "gray";
            this.ASPxTextBox1.Font.Underline = true;
            this.ASPxTextBox1.ForeColor = System.Drawing.Color.DarkBlue;
            ApplyList();

            tbTableName.Value = TableName;
        }
        private void ApplyList()
        {
            // For contacts A and B the text becomes "A; B; ", with a trailing separator.
            this.ASPxTextBox1.Text = "";
            var list = EditValue;
            if (list != null)
            {
                foreach (Contact c in list)
                {
                    this.ASPxTextBox1.Text += c.ToString() + "; ";
                }
            }
        }
        protected void ContactLinkCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            ContactList list = null;
            // The save parameter copies the current selection to a separate session key and leaves
            // the selection unchanged.
            if (e.Parameter == CV.CALLBACK_SAVE)
            {
                ACTSessionManager.ACTSession[CV.CONTACTOR] = EditValue;
                e.Result = "";
                return;
            }
            // Empty entries are dropped, so "id1;;id2;" yields two IDs and an empty parameter
            // clears the selection.
            List<string> contacts = e.Parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (contacts.Count == 0)
            {
                // nothing selected
                EditValue = null;
            }
            else
            {
                var ids = new List<Guid>();
                foreach (var c in contacts)
                {
                    ids.Add(Guid.Parse(c));
                }
                list = (ContactList)ACTSessionManager.Framework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], ids.ToArray());
                EditValue = list;
            }

            // we have to save them here in the session!!!
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, CV.ACTSESSION_CONTACTOR + UniqueID, (object)EditValue ?? new List<string>());

            var sub = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, CV.ACTSESSION_SUBENTITY + TableName) as CustomSubEntity;
            if (sub != null)
            {
                // list stays null when the selection was cleared, so the sub-entity's contacts are
                // cleared as well.
                if (list != null && list.Count > 0)
                {
                    sub.SetContacts(list);
                }
                else
                {
                    sub.ClearContacts();
                }
            }
            e.Result = "";
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

        }
    }
}
