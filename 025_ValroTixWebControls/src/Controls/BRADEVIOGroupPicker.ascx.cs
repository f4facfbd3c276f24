/*
 * Keeps a set of groups chosen for a custom table record and shows them in a text box. The chosen
 * group IDs are kept in view state as strings, and each read of EditValue turns them back into
 * groups from the ACT framework. A client callback sends a semicolon-separated ID list. The
 * callback updates EditValue, stores it in the session under a key built from UniqueID, and
 * applies the groups to the CustomSubEntity held in the session for TableName. The next Page_Load
 * takes that session value once, resets it to null and redraws the text box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using Act.Web.Framework;
using ValroTix.Shared.Data;
using ValroTix.Web.Shared;
using DevExpress.Web;

namespace ValroTix.Web.Controls.Controls
{
    /// <summary>
    /// Group Picker for custom table records
    /// </summary>
    public class BRADEVIOGroupPicker : WebUserControl
    {
        /// <summary>
        /// Cache of the group ID strings; both accessors of EditValue refresh it, and OnPreRender
        /// writes it back to view state.
        /// </summary>
        private List<string> _groupIDs;

        protected ASPxCallback GroupLinkCallback;
        protected HiddenField tbTableName;
        protected TextBox ASPxTextBox1;
        protected Button Button1;
        protected Button Button2;

        /// <summary>
        /// EditValue
        /// </summary>
        public GroupList EditValue
        {
            get
            {
                _groupIDs = ViewState[Resources.Resources.BRADEVIOGroupPicker_vsgroupidscol] as List<string>;
                // A missing list and an empty list both give null, so callers only have to handle
                // one "no groups" case.
                if (_groupIDs == null || _groupIDs.Count == 0)
                    return null;

                IEnumerable<Guid> ids = _groupIDs.Select(x => Guid.Parse(x));
                // Every read queries the framework again, with no sort order requested.
                return ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { }, ids.ToArray());
            }
            set
            {
                // A null value stores an empty list, which the getter then reports as null.
                _groupIDs = new List<string>();
                if (value != null)
                {
                    foreach (Entity g in value)
                        _groupIDs.Add(g.ID.ToString());
                }
                ViewState[Resources.Resources.BRADEVIOGroupPicker_vsgroupidscol] = _groupIDs;
                // Redraws the text box from the value just stored.
                ClearEditMode();
            }
        }

        /// <summary>
        /// on prerender
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Writes the cached list back under the same key, so it is the value saved with the
            // page state.
            ViewState.Add(Resources.Resources.BRADEVIOGroupPicker_vsgroupidscol, _groupIDs);
        }

        string _tableName;

        /// <summary>
        /// Name of table
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// on page load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The callback leaves either a GroupList or, once cleared, an empty List<string> here;
            // the as cast turns the list into null, so EditValue is cleared.
            object o = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, Resources.Resources.BRADEVIOGroupPicker_vsEditValue + UniqueID);
            if (o != null)
                EditValue = o as GroupList;
            // Reset so that a stored selection is applied on only one load.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, Resources.Resources.BRADEVIOGroupPicker_vsEditValue + UniqueID, (GroupList)null);
            ASPxTextBox1.Style.Add(Resources.Resources.BRADEVIOGroupPicker_csscolortxt, Resources.Resources.BRADEVIOGroupPicker_csscolor);
            ASPxTextBox1.Font.Underline = true;
            ASPxTextBox1.ForeColor = Color.DarkBlue;
            ClearEditMode();
            // Puts TableName into the hidden field on every load.
            tbTableName.Value = TableName;
        }

        private void ClearEditMode()
        {
            ASPxTextBox1.Text = "";
            GroupList groups = EditValue;
            if (groups is null)
                return;
            
            // Each entry's ToString() is followed by the separator resource, so the text also ends
            // with a separator after the last group.
            foreach (object id in groups)
                ASPxTextBox1.Text = String.Concat(ASPxTextBox1.Text, id.ToString(), Resources.Resources.BRADEVIOGroupPicker_txtsemicolon);
        }

        /// <summary>
        /// Callback that links the selected groups to the current record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GroupLinkCallback_Callback(object sender, CallbackEventArgs e)
        {
            // This special parameter only copies the current selection into the session under
            // another key; nothing else changes.
            if (e.Parameter == Resources.Resources.BRADEVIOGroupPicker_callbackparam)
            {
                ACTSessionManager.ACTSession[Resources.Resources.BRADEVIOGroupPicker_vsHideReport] = EditValue;
                e.Result = Resources.Resources.BRADEVIOGroupPicker_emptycallback;
                return;
            }

            // For example "g1;g2;" gives two IDs, while "" or ";" gives none and clears the
            // selection; an entry that is not a GUID makes Guid.Parse throw.
            List<string> groupIds = e.Parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            GroupList groups = null;
            if (groupIds.Count > 0)
            {
                List<Guid> ids = new List<Guid>();
                foreach (string gid in groupIds)
                    ids.Add(Guid.Parse(gid));
                groups = ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { }, ids.ToArray());
                EditValue = groups;
            }
            else
            {
                EditValue = null;
            }

            // Kept in the session, as an empty list once cleared, so that the next page load picks up
            // the selection.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, Resources.Resources.BRADEVIOGroupPicker_vsEditValue + UniqueID, (object)EditValue ?? new List<string>());

            // The entity is looked up by a session key ending in TableName, so TableName has to be
            // set before a callback arrives.
            CustomSubEntity cse = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, Resources.Resources.BRADEVIOGroupPicker_sesscse + TableName) as CustomSubEntity;
            if (groups is null || groups.Count == 0)
            {
                // An empty selection removes every group from the record rather than leaving the
                // old ones in place.
                cse.ClearGroups();
            }
            else
            {
                cse.SetGroups(groups);
            }

            e.Result = Resources.Resources.BRADEVIOGroupPicker_emptycallback;
        }

        /// <summary>
        /// Button1_Click not used
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
        }
    }
}
