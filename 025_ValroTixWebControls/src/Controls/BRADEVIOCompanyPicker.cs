/*
 * Holds a picked set of companies for one control, keeping only their IDs as GUID strings in view
 * state and fetching the full company records again through the framework each time EditValue is
 * read. The textbox shows the picked companies as one semicolon-separated string. On page load, a
 * company list left in the session under this control's key is taken as the new value, and that
 * session slot is then cleared. A client callback either saves the current value to the session or
 * parses a semicolon-separated GUID list. That list becomes the new value and is written to a
 * sub-entity that is looked up in the session by TableName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using ValroTix.Web.Shared;
using DevExpress.XtraEditors;
using ValroTix.Web.Shared.Shared;
using DevExpress.Web.Rendering;
using DevExpress.Web;
using ValroTix.Shared;
using ValroTix.Core.Logic.ACT.ListObjects;
using ValroTix.Controls.Controls;
using ValroTix.Shared.Shared;
using Act.Framework.Companies;
using Act.Framework.Contracts;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using Act.Framework.Entities;

namespace ValroTix.Web.Controls.Controls
{
    public class BRADEVIOCompanyPicker : WebUserControl
    {
        /// <summary>
        /// Prefix for the session key of the sub-entity that callbacks update; TableName is
        /// appended to it.
        /// </summary>
        private static readonly string _schedule = GetString(8062);

        /// <summary>
        /// Mirror of the GUID strings kept in view state; the getter and the setter of EditValue
        /// both reassign it.
        /// </summary>
        private List<string> idList;
        private string internalTableName;

        protected DevExpress.Web.ASPxCallback CompanyLinkCallback;
        protected System.Web.UI.WebControls.HiddenField tbTableName;
        protected System.Web.UI.WebControls.TextBox ASPxTextBox1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        
        public Act.Framework.Companies.CompanyList EditValue
        {
            get
            {
                IEnumerable<Guid> companyIds;
                // Reads from view state, not from the database, so each read costs one company
                // lookup; with no stored IDs or an empty list the result is null.
                idList = ViewState["CompanyPicker.IDList"] as List<string>;
                if (idList != null && idList.Count > 0)
                {
                    companyIds = idList.Select(x => Guid.Parse(x));
                    return ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { }, companyIds.ToArray()) as Act.Framework.Companies.CompanyList;
                }
                
                return null;
            }
            set
            {
                // A null value stores an empty list, which later makes the getter return null.
                idList = new List<string>();
                if (value != null)
                {
                    foreach (var company in value)
                    {
                        idList.Add(company.ID.ToString());
                    }
                }

                ViewState["CompanyPicker.IDList"] = idList;
                
                // Goes back through the getter, so the textbox shows the records as just reloaded.
                RefreshEditValue();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // StateBag.Add replaces an existing entry, so this writes the field back under the
            // same key the getter reads.
            ViewState.Add("CompanyPicker.IDList", idList);
        }

        public string TableName
        {
            get { return internalTableName; }
            set { internalTableName = value; }
        }

        private string SessionIdListKey
        {
            // UniqueID keeps several pickers on one page from sharing a session slot.
            get { return "CompanyPicker.IDList." + UniqueID; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var sesVar = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, SessionIdListKey);
            if (sesVar != null)
            {
                EditValue = sesVar as CompanyList;
            }

            // Clearing straight after reading makes the session value a one-time handoff.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, SessionIdListKey, null);
            this.ASPxTextBox1.Style[GetString(670)] = GetString(12532);
            this.ASPxTextBox1.Font.Underline = true;
            this.ASPxTextBox1.ForeColor = System.Drawing.Color.DarkBlue;
            RefreshEditValue();

            tbTableName.Value = TableName;
        }

        private void RefreshEditValue()
        {
            var value = EditValue;
            ASPxTextBox1.Text = "";
            if (value == null)
                return;

            foreach (var idn in value)
                ASPxTextBox1.Text += idn.ToString() + "; ";
        }

        protected void CompanyLinkCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            List<string> list;
            CompanyList companyValue;

            // An empty parameter only publishes the current value to the session for the next page
            // load.
            if (e.Parameter == "")
            {
                ACTSessionManager.ACTSession[SessionIdListKey] = EditValue;
            }
            else
            {
                // RemoveEmptyEntries turns "g1;g2;" into two items; a lone ";" yields none, so
                // EditValue becomes null.
                list = e.Parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                companyValue = null;
                if (list.Count > 0)
                {
                    List<Guid> companies = new List<Guid>();
                    foreach (var company in list)
                    {
                        companies.Add(Guid.Parse(company));
                    }
                    companyValue = ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { }, companies.ToArray()) as CompanyList;
                    EditValue = companyValue;
                }
                else
                {
                    EditValue = null;
                }

                // An empty selection stores an empty string list; on the next load the cast to
                // CompanyList gives null and EditValue is reset to null.
                WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, SessionIdListKey, (object)EditValue ?? new List<string>());
                // The sub-entity gets the new companies, or has its companies cleared when none
                // were parsed.
                CustomSubEntity entity = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, _schedule + TableName) as CustomSubEntity;
                if (companyValue != null && companyValue.Count > 0)
                {
                    entity.SetCompanies(companyValue);
                }
                else
                {
                    entity.ClearCompanies();
                }
            }

            e.Result = "";
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

        }

        public BRADEVIOCompanyPicker()
        {
        }

        private static string GetString(int id)
        {
            // Resource text is looked up by its numeric ID.
            return (string)ResourceLookup.ResourceStrings.idw(id);
        }
    }
}
