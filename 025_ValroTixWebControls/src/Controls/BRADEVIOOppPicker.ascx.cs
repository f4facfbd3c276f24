/*
 * Backs a user control that keeps a selection of opportunities as ID strings in view state, shows
 * them as one underlined line of text, and takes new selections through a client callback. The
 * callback parses semicolon-separated IDs, loads the opportunities, and updates both the selection
 * and the custom sub-entity kept in the session under "XL" plus TableName. It also parks the
 * selection in a session entry keyed by UniqueID. The next Page_Load applies that entry to
 * EditValue and clears it, so the rendered text catches up on the following request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;


using DevExpress.Utils;
using DevExpress.Web;

using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

using ValroTix.Shared;


using ValroTix.Web.Shared;


using Act.Web.Framework;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOOppPicker : WebUserControl
    {

        /// <summary>
        /// Holds the ID strings last read from or written to view state, and OnPreRender writes it
        /// back under "EditValue".
        /// </summary>
        private List<string> _ids;
        private string _tableName;
        public OpportunityList EditValue
        {
            // Loads the opportunities from the framework on every read, so each access is a fresh
            // query. An absent list and an empty list both yield null.
            get { 
                _ids = ViewState["EditValue"] as List<string>;
                if(_ids == null)
                    return null;
                if (_ids.Count > 0)
                {
                    // Guid.Parse throws a FormatException if any stored ID is malformed.
                    IEnumerable<Guid> selectedGuids = _ids.Select(x => Guid.Parse(x));
                    return (OpportunityList)ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new Act.Shared.Collections.SortCriteria[0], selectedGuids.ToArray());
                }
                return null;
                
            }
            set
            {
                // Replaces the stored list rather than adding to it. A null value stores an empty
                // list, which the getter then reports as null.
                _ids = new List<string>();
                if (value != null)
                {
                    foreach (Entity opp in value)
                    {
                        _ids.Add(opp.ID.ToString());
                    }
                }
                ViewState["EditValue"] = _ids;
                
                // Refreshes the text box, which reads EditValue again and so queries the
                // opportunities a second time.
                SetDataSource();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ViewState.Add("EditValue", _ids);
        }

        public string TableName
        {
            get { return _tableName; }
            set {
                _tableName = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            object o;

            o = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "bradevio:OppId" + UniqueID);
            if (o != null)
            {
                // The callback stores either an OpportunityList or, after a clear, a List<string>.
                // The as-cast turns the latter into null, which clears the selection.
                EditValue = o as OpportunityList;
            }
            // Resetting the entry makes a callback's value apply to one load only.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "bradevio:OppId" + UniqueID, null);
            ASPxTextBox1.Style[GetResourceString(670)] = GetResourceString(12532);
            ASPxTextBox1.Font.Underline = true;
            ASPxTextBox1.ForeColor = System.Drawing.Color.DarkBlue;
            SetDataSource();
            tbTableName.Value = TableName;
        }


        private void SetDataSource()
        {
            OpportunityList objects;

            objects = EditValue;
            if (objects != null)
            {
                ASPxTextBox1.Text = String.Empty;
                // Each item's text is followed by a resource-string separator, so two
                // opportunities A and B give "A", separator, "B", separator, ending with a
                // trailing separator.
                foreach (object o in objects)
                    ASPxTextBox1.Text += o.ToString() + GetResourceString(20750);
            }
            else
            {
                ASPxTextBox1.Text = "";
            }
        }


        protected void OppLinkCallback_Callback(object source, CallbackEventArgs e)
        {
            List<string> ids = null;
            OpportunityList objects = null;
            CustomSubEntity subEntity = null;
            if (e.Parameter != "NULL")
            {
                // For example, "id1;;id2;" gives two IDs because empty pieces are dropped.
                // Guid.Parse throws on any malformed piece.
                ids = e.Parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (ids.Count != 0)
                {
                    List<Guid> guids = new List<Guid>();
                    foreach (string id in ids)
                    {
                        guids.Add(Guid.Parse(id));
                    }

                    objects = (OpportunityList)ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new Act.Shared.Collections.SortCriteria[0], guids.ToArray());
                    EditValue = objects;
                }
                else
                {
                    EditValue = null;
                }

                // Stores the selection, or an empty list once it is cleared, so that the next Page_Load
                // restores it and then clears the session entry.
                WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "bradevio:OppId" + UniqueID, (object)EditValue ?? new List<string>());

                // The sub-entity is looked up in the session by the same TableName that Page_Load
                // copies into the hidden field.
                subEntity = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "XL" + TableName) as CustomSubEntity;

                // A parameter that is empty or holds only semicolons leaves objects null, so the
                // sub-entity's opportunities are cleared.
                if (objects != null && objects.Count > 0)
                {

                    subEntity.SetOpportunities(objects);
                }
                else subEntity.ClearOpportunities();
                e.Result = "";
            }
            else
            {
                // On "NULL" the selection is left unchanged and only copied to "bradevio.prevfrom" in
                // the session.
                ACTSessionManager.ACTSession["bradevio.prevfrom"] = EditValue;
                e.Result = "";
            }
 
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            
        }

        private static string GetResourceString(int id)
        {
            return (string)ResourceLookup.ResourceStrings.idw(id);
        }
    }
}
