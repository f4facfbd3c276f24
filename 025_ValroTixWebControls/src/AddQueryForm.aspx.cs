/*
 * A popup page that lets the user add a new query line to the query configuration kept in session,
 * or edit an existing one, for the custom table named in the request. OnInit reads the table and
 * index from the request and finds the matching custom table. On the first request, Page_Load
 * fills the field list and, when editing, loads the stored field, operator and value. Choosing a
 * field rebuilds the operator list for that field's data type and then the value choices. OK
 * matches the operator text, appends or updates the line in the session config, stores the config
 * again and closes the browser window by script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using ValroTix.Logger;
using ValroTix.Web.Controls;
using DevExpress.Web;
using Act.Framework.Database;
using System.Data;

namespace ValroTix.Web.Controls
{
    using Form = Act.Web.Framework.Page;

    /// <summary>
    /// This Form adds or edits a query line on a custom table
    /// </summary>
    public partial class AddQueryForm : Form
    {
        /// <summary>
        /// Comes from session; its CustomTables list is searched case-insensitively for the table
        /// named in the request.
        /// </summary>
        private TableManager tableManager;
        private ActFramework framework;
        private String table = "";
        private String index = "";
        private CustomTable dataTable;
        /// <summary>
        /// Position of the edited line in the session config's QueryLineItems. It stays -1 when the
        /// request has no index, which makes OK append a new line; with index=2, OK edits the third
        /// line.
        /// </summary>
        private int WebQueryIndex = -1; // Stands for index


        #region Methods
        /// <summary>
        /// Apply the theme stored in the session
        /// </summary>
        protected void Page_PreInit(object a, EventArgs b)
        {
            // Runs in PreInit so the theme applies when the DevExpress controls are built. A
            // missing session entry gives a null theme through the ?. operator.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        #region OnInit
        /// <summary>
        /// Initialize class and web controls
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The Request indexer looks in the query string, form, cookies and server variables,
            // in that order.
            table = (string)Request["table"];
            index = (string)Request["index"];
            tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            // get global custom entity object
            dataTable = tableManager.CustomTables.FirstOrDefault(a => a.Table.Name.ToLower() == table.ToLower());

            // parse the index if given; -1 indicates that a new query is being added
            if (!string.IsNullOrEmpty(index))
                WebQueryIndex = int.Parse(index);
        }

        #endregion

        #region OnLoad

        /// <summary>
        /// Load the field names and, when editing, the values of the query line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, before any control is filled.
            framework = ACTSessionManager.Framework;
            if (framework == null || !framework.IsLoggedOn)
                throw new Exception(Strings.ACTFrameworkNotAvailable);

            // Lists are filled only on the first request; on postbacks the combo boxes keep the
            // items and choices held in view state, so the user's input is not overwritten.
            if (!IsPostBack)
            {
                LoadStrings();

                //now load the list choice items for the drop down lists.
                List<string> items = dataTable.CustomFields.Select(x => x.DisplayName).ToList();
                // CompareTo sorts the display names by the current culture, which LoadStrings has
                // just set.
                items.Sort((a, b) => { return a.ToString().CompareTo(b.ToString()); });
                cbFieldName.Items.AddRange(items.ToArray());

                if (WebQueryIndex >= 0)
                {
                    WebQueryConfig webQueryConfig = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, WebHelper.SES_MODEL_SCOPE) as WebQueryConfig;
                    // The field name must be set before the next two calls, because both read
                    // cbFieldName to choose the value choices and operators.
                    cbFieldName.Text = webQueryConfig.QueryLineItems[WebQueryIndex].FieldName;
                    LoadLabelValues();
                    // Called with null arguments, which the handler never reads. It clears the
                    // operator box, selects the first operator and reloads the value choices, so
                    // the stored operator and value must be set after it.
                    FieldNameChange_OnClick(null, null);
                    // Stores the operator's ToString text, the same form btnOK_OnClick matches
                    // against.
                    cbOperator.Text = webQueryConfig.QueryLineItems[WebQueryIndex].OperatorObject.ToString();
                    cbValue.Text = webQueryConfig.QueryLineItems[WebQueryIndex].Value;
                }
            }
        }

        /// <summary>
        /// Load page labels and buttons titles
        /// </summary>
        private void LoadStrings()
        {
            // The culture is set first so that the resource strings below are read in the user's
            // language.
            LanguageSelector.GetInstance().SetCurrentCulture();

            Page.Title = Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Add_Edit_Query;
            lblFieldName.InnerText = Strings.AppendFieldForm_LoadStrings_Field_Name;
            lblOperator.InnerText = Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Operator_;
            lblValue.InnerText = Strings.AppendFieldForm_LoadStrings_Value;
            btnOK.Text = Strings.WCAPTION_OK;
            btnClose.Text = Strings.WCAPTION_Close;
        }

        protected void OperatorChange_OnClick(object a, EventArgs b)
        {

        }

        /// <summary>
        /// Rebuilds the value choices for the chosen field. A yes/no field gets a fixed two-item
        /// list and a date field gets three editable presets. A field linked to a picklist gets its
        /// values, fixed only when it is limited to the list. Any other field gets free text. The
        /// current value is cleared first, so a typed value is lost when the field changes.
        /// </summary>
        private void LoadLabelValues()
        {
            MutableEntityFieldDescriptor fieldDescriptor = null;
            ExtendedFieldProperties extendedFieldProperties = null;

            cbValue.Text = "";
            cbValue.Items.Clear();
            // Matches the display name without regard to case, as FieldNameChange_OnClick does.
            fieldDescriptor = dataTable.CustomFields.FirstOrDefault(x => x.DisplayName.ToLower() == cbFieldName.Text.ToLower());

            if (cbFieldName.SelectedItem == null)
                return;

            #region Load Labels (gives name) for the dropdown list with the names of the columns

            if (fieldDescriptor.ACTFieldType == FieldDataType.YesNo)
            {
                // DropDownList limits input to the two listed items.
                cbValue.DropDownStyle = DropDownStyle.DropDownList;
                cbValue.Items.Add(Strings.ToBeBTrue);
                cbValue.Items.Add(Strings.ToBeBFalse);
                return;
            }

            if (fieldDescriptor.ACTFieldType == FieldDataType.DateTime
            || fieldDescriptor.ACTFieldType == FieldDataType.AnnualEvent
            || fieldDescriptor.ACTFieldType == FieldDataType.Date)
            {
                cbValue.DropDownStyle = DropDownStyle.DropDown;
                cbValue.Items.Add(Strings.DateQueryValue1);
                cbValue.Items.Add(Strings.DateQueryValue2);
                cbValue.Items.Add(Strings.DateQueryValue3);
                return;
            }

            // Extended properties are matched by column name. No match, or no picklist link,
            // leaves the value as free entry.
            extendedFieldProperties = dataTable.ExtendedFieldProperties.FirstOrDefault(x => x.FieldDescriptor.ColumnName == fieldDescriptor.ColumnName);

            if (extendedFieldProperties == null)
            {
                cbValue.DropDownStyle = DropDownStyle.DropDown;
                return;
            }

            if (!extendedFieldProperties.IsPickListLinked)
            {
                cbValue.DropDownStyle = DropDownStyle.DropDown;
                return;
            }

            if (extendedFieldProperties.IsLimitedToList)
                cbValue.DropDownStyle = DropDownStyle.DropDownList;

            // Picklist values are added as strings, so the query line stores text whatever the
            // underlying type.
            foreach (PickListItemValue val in extendedFieldProperties.PickListValues)
                cbValue.Items.Add(val.Value.ToString());

            #endregion
        }

        protected void btnOK_OnClick(object a, EventArgs b)
        {
            //test if it is the Current version of WebQueryConfig
            WebQueryConfig webQueryConfig = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, WebHelper.SES_MODEL_SCOPE) as WebQueryConfig;

            // Compares the typed or chosen text, ignoring case, with the ToString of every known
            // operator. That text is what is stored in OperatorObject.
            QueryOperator queryOperator = QueryOperator.GetAllOperators().FirstOrDefault(x => x.ToString().ToLower() == cbOperator.Text.ToLower());

            // Without a matching operator there is no valid query line to store.
            if (queryOperator == null)
                return;

            // A new line always starts with AndOr set to "AND". When editing, the existing AndOr
            // is kept.
            if (WebQueryIndex < 0)
            {
                // index was -1 which means a new query line is added
                QueryLineItem2 queryLineItem = new QueryLineItem2();
                queryLineItem.AndOr = "AND";
                queryLineItem.FieldName = cbFieldName.Text;
                queryLineItem.OperatorObject = queryOperator.ToString();
                queryLineItem.Value = cbValue.Text;
                webQueryConfig.QueryLineItems.Add(queryLineItem);
            }
            else
            {
                webQueryConfig.QueryLineItems[WebQueryIndex].FieldName = cbFieldName.Text;
                webQueryConfig.QueryLineItems[WebQueryIndex].OperatorObject = queryOperator.ToString();
                webQueryConfig.QueryLineItems[WebQueryIndex].Value = cbValue.Text;
            }

            // Save the config object again before returning.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, WebHelper.SES_MODEL_SCOPE, webQueryConfig);
            // The config is already back in session when this script closes the popup after the
            // response arrives.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "closeForm", "window.close();", true);
        }

        /// <summary>
        /// Runs when the field choice changes, and directly from Page_Load when editing. The
        /// operator list depends only on the field's data type.
        /// </summary>
        protected void FieldNameChange_OnClick(object a, EventArgs b)
        {
            List<QueryOperator> operators = null;
            FieldDataType fieldType;

            cbOperator.Items.Clear();
            cbOperator.Text = "";

            if (cbFieldName.SelectedItem == null)
                return;

            // Finds the field's data type by display name, ignoring case, as LoadLabelValues does.
            fieldType = dataTable.CustomFields.FirstOrDefault(x => x.DisplayName.ToLower() == cbFieldName.Text.ToLower()).ACTFieldType;

            switch (fieldType)
            {
                // For any data type not listed, operators stays null and the operator box stays
                // empty.
                default:
                    break;

                case FieldDataType.AnnualEvent:
                case FieldDataType.Time:
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                    operators = QueryOperator.GetDateOperators();
                    break;

                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                case FieldDataType.Number:
                    operators = QueryOperator.GetNumericOperators();
                    break;

                case FieldDataType.Character:
                case FieldDataType.Email:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Phone:
                case FieldDataType.Uppercase:
                case FieldDataType.URL:
                    operators = QueryOperator.GetCharOperators();
                    break;

                case FieldDataType.YesNo:
                    operators = QueryOperator.GetYesNoOperators();
                    break;
            }

            // Set the operator values
            if (operators != null && operators.Count > 0)
            {
                foreach (QueryOperator val in operators)
                    cbOperator.Items.Add(val.ToString());

                // The first operator is preselected, so OK finds a matching operator unless the
                // list is empty.
                cbOperator.SelectedIndex = 0;
            }

            // The value choices are refreshed last, because they depend on the same field and are
            // cleared whenever it changes.
            LoadLabelValues();
        }

        #endregion

        #endregion
    }
}
