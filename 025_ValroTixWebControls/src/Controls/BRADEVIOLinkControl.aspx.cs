/*
 * Links one Act! record (a contact, company, group or opportunity) to a field and shows that
 * record's display text in an underlined, dark-blue text box. The record's GUID is kept in the
 * ASP.NET Session under a key built from the table name and field alias, so it survives postbacks.
 * Page_Load wires the client callback and then refreshes the text. A DevExpress callback either
 * replaces the stored GUID or, on "check", publishes the matching record list into the Act!
 * session for the picker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Web.Framework;
using Act.Shared.Collections;
using DevExpress.Web;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls.Controls
{
    public class BRADEVIOLinkControl : WebUserControl
    {
        protected ASPxCallback GenLinkCallback;
        protected HiddenField tbTableName;
        protected HiddenField tbPickerType;
        protected TextBox ASPxTextBox1;
        protected Button Button1;
        protected Button Button2;

        /// <summary>
        /// With TableName "CONTACT" and FieldAlias "[C.Name]", the key is
        /// "ValroTix.Web.Controls.Controls.BRADEVIOLinkControl:CONTACT[C.Name]". Every instance in
        /// the same user session with the same table and alias reads and writes the same value.
        /// </summary>
        private string GetEditValueKey()
        {
            return typeof(BRADEVIOLinkControl).FullName + ":" + this.TableName + this.FieldAlias;
        }

        public object EditValue 
        {
            // Returns "" rather than null when nothing is stored, so callers can call ToString()
            // on the result without a null check.
            get
            {
                object stored = Session[GetEditValueKey()];
                if (stored == null)
                    return "";
                return stored;
            }
            set
            {
                Session[GetEditValueKey()] = WebHelper.GetObjectValue(value);
                // Refreshes the displayed text straight away, so the text box always matches the
                // stored GUID after an assignment.
                SetJavaScriptCall();
            }            
        }

        private string tableName;
        public string TableName
        {
            get { return tableName; }
            set { this.tableName = value; }
        }

        private string fieldAlias;
        public string FieldAlias
        {
            get { return fieldAlias; }
            set { this.fieldAlias = value; }
        }

        private PickerType pickerType;

        public PickerType PickerType
        {
            get { return pickerType; }
            set { pickerType = value; }
        }

        /// <summary>
        /// For FieldAlias "[C.Name]" and PickerType Contact, this gives "callbackCNameContact".
        /// </summary>
        private string GetCallbackParam()
        {
            // The result doubles as a client-side JavaScript instance name, so it must be unique
            // per field and picker type on the page; "[", "]" and "." are removed because they are
            // not valid in an identifier.
            return "callback" + FieldAlias.Replace("[", "").Replace("]", "").Replace(".", "") + PickerType.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client instance name must match the name used in Button1's click script below;
            // otherwise the browser calls an object that does not exist.
            this.GenLinkCallback.ClientInstanceName = this.GetCallbackParam();
            tbPickerType.Value = PickerType.ToString();
            
            ASPxTextBox1.Font.Underline = true;
            this.Button1.OnClientClick = this.GetCallbackParam() + ".PerformCallback()";
            ASPxTextBox1.Style["STYLE_KEY"] = "STYLE_VALUE";
            ASPxTextBox1.ForeColor = Color.DarkBlue;
            // The hidden fields pass the table name and picker type to client-side script.
            this.tbTableName.Value = this.TableName;
            this.SetJavaScriptCall();
        }                

        /// <summary>
        /// Rebuilds the text box from the stored GUID by looking up the single record of the
        /// current picker type and showing its ToString(). If the value is empty, no record matches
        /// or the picker type is unknown, the box is left blank.
        /// </summary>
        private void SetJavaScriptCall()
        {
            string s = "";
            Guid id;
            ContactList cl;
            CompanyList co;
            GroupList gr;
            OpportunityList op;
            this.ASPxTextBox1.Text = "";
            s = EditValue.ToString();
            if (string.IsNullOrEmpty(s))
                return;
            // A stored value that is not a GUID makes Guid.Parse throw a FormatException.
            id = Guid.Parse(s);
            switch (PickerType)
            {
                case PickerType.Contact:
                    cl = (ContactList)this.ACTSessionManager.Framework.Contacts.GetContactsByID(new SortCriteria[] { }, new Guid[] { id });
                    if (cl != null && cl.Count > 0)
                        this.ASPxTextBox1.Text = cl[0].ToString();
                    break;
                case PickerType.Company:
                    co = (CompanyList)this.ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { }, new Guid[] { id });
                    if (co != null && co.Count > 0)
                        this.ASPxTextBox1.Text = co[0].ToString();
                    break;
                case PickerType.Group:
                    gr = (GroupList)this.ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { }, new Guid[] { id });
                    if (gr != null && gr.Count > 0)
                        this.ASPxTextBox1.Text = gr[0].ToString();
                    break;
                case PickerType.Opp:
                    op = (OpportunityList)this.ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, new Guid[] { id });
                    if (op != null && op.Count > 0)
                        this.ASPxTextBox1.Text = op[0].ToString();
                    break;
                default:
                    break;
            }                               
        }

        protected void GenLinkCallback_Callback(object source, CallbackEventArgs e)
        {
            List<string> vct;
            // "check" does not change the stored value. It only stores the current record list, or
            // null when no GUID is set, under a session key chosen by the picker type.
            if (e.Parameter == "check")
            {
                switch (PickerType)
                {
                    case PickerType.Contact:
                        this.ACTSessionManager.ACTSession["ContactPickerResult"] = this.GetContactResult();
                        break;
                    case PickerType.Company:
                        this.ACTSessionManager.ACTSession["CompanyPickerResult"] = this.GetCompanyResult();
                        break;
                    case PickerType.Group:
                        this.ACTSessionManager.ACTSession["GroupPickerResult"] = this.GetGroupResult();
                        break;
                    case PickerType.Opp:
                        this.ACTSessionManager.ACTSession["OpportunityPickerResult"] = this.GetOpportunityResult();
                        break;
                    default:
                        break;
                }
                e.Result = "";
                return;
            }
            // Only the first non-empty entry is kept. For example, "id1;id2" stores "id1", while
            // ";;" splits to nothing and clears the value. Going through the EditValue setter also
            // refreshes the text box.
            vct = e.Parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            switch (vct.Count)
            {
                case 0:
                    EditValue = "";
                    break;
                default:
                    EditValue = vct[0];
                    break;
            }
            e.Result = "";            
        }

        /// <summary>
        /// Shared pattern for the four lookups: return the framework's list for the stored GUID, or
        /// null when no GUID is stored.
        /// </summary>
        private object GetOpportunityResult()
        {
            if(!string.IsNullOrEmpty(EditValue.ToString()))
                return this.ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        private object GetGroupResult()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return this.ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        private object GetContactResult()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return this.ACTSessionManager.Framework.Contacts.GetContactsByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        private object GetCompanyResult()
        {
            if (!string.IsNullOrEmpty(EditValue.ToString()))
                return this.ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { }, new Guid[] { Guid.Parse(EditValue.ToString()) });
            return null;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
        }
    }
}
