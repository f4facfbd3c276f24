/*
 * Shows, in a text box styled as a link, whether a record is linked to a parent record of the
 * table named by ParentTablename, and keeps the parent's ID as a string in view state so it
 * survives postbacks. Button1_Click reads the chosen parent from the Act session and assigns its
 * ID to EditValue, whose setter then rewrites the text box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Act.Framework;
using Act.Framework.Entities;

using Act.Framework.CustomEntities;

using Act.Web.Framework;


namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOLinkToParent : WebUserControl
    {
        /// <summary>
        /// Copied into the hidden field on every load, appended to the session key and inserted
        /// into the display text.
        /// </summary>
        public string ParentTablename = "";

        public object EditValue
        {
            get
            {
                // A missing entry reads as an empty string rather than null, so the string cast in
                // PopulateContactsToTextBox yields "".
                return ViewState["ucLinkToParent_EditValue"] ?? "";
            }

            set
            {
                // Stored as a string or null, which keeps the later cast to string valid.
                ViewState["ucLinkToParent_EditValue"] = value == null ? null : value.ToString();
                PopulateContactsToTextBox(); // this updates UI to track shadow property above
            }
        }


        public EntityList SelectedContacts;
        public EntityList SelectedGroups;
        public EntityList SelectedCompanies;
        public EntityList SelectedOpportunities;


        protected void Page_Load(object sender, EventArgs e)
        {
            ASPxTextBox1.ForeColor = System.Drawing.Color.DarkBlue;

            ASPxTextBox1.Style["cursor"] = "pointer";
            ASPxTextBox1.Font.Underline = true;

            tbParentTableName.Value = ParentTablename;
        }


        private void PopulateContactsToTextBox()
        {
            ASPxTextBox1.Text = "";

            // A missing or empty ID leaves the box blank; otherwise the localized message is
            // formatted with the table name, e.g. "Orders".
            if (!string.IsNullOrEmpty((string) EditValue))
            {
                ASPxTextBox1.Text = string.Format(ValroTix.Lang.Strings.ucLinkToParent_PopulateContactsToTextBox_Linked__0__Record, ParentTablename);
            }

            else
                ASPxTextBox1.Text = "";
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each table name gets its own session key, so selections for different parent tables
            // stay apart; no entry clears the link.
            object ParentRecord = ACTSessionManager.ACTSession[Constants.SESSION_BRADEVIOSelectParentRecord + ParentTablename];
            ASPxTextBox1.Text = "";
            if (ParentRecord == null)
            {
                EditValue = "";
                return;
            }

            EditValue = ((CustomSubEntity) ParentRecord).ID.ToString();
        }
    }
}
