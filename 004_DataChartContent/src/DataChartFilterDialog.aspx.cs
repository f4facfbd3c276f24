namespace DataChartContent
{
    using System;
    using System.Collections;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Act.Framework.Users;
    using Act.Web.Framework.Core;

    /// <summary>
    /// Modal dialog used to filter each page's data.
    /// </summary>
    public class DataChartFilterDialog : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl gennedControlDiv;
        protected HtmlInputButton btnOk;
        protected HtmlInputButton btnCancel;
        protected HtmlInputHidden hdnFiltValue0;
        protected HtmlInputHidden hdnFiltValue1;
        protected HtmlInputHidden hdnFiltValue2;
        protected HtmlInputHidden hdnFiltValue3;
        protected HtmlInputHidden hdnFiltValue4;
        protected HtmlInputHidden hdnFiltValue5;
        protected HtmlInputHidden hdnFiltValue6;
        protected HtmlInputHidden hdnFiltValue7;
        protected HtmlInputHidden hdnFiltValue8;
        protected HtmlInputHidden hdnFiltValue9;

        private ArrayList _filterControls;                  // The generated controls
        private HtmlInputHidden[] _hdnFilterValCtrls;       // Holds the generated values of the gennedControls.

        // Note: When injecting controls (as we do with the FilterControls), all of that control's state management 
        // needs to be handled by itself because it doesn't have all of that built in. For this reason, we need
        // some manual saving of the _filterControls ViewState in our added properties below.
        // When implementing your own injected controls (or at least our FilterControl class), know this.
        private ViewStateInfo MyViewState
        {
            get
            {
                // This state lives in session rather than page ViewState, so it is shared by every
                // dialog open in the same session.
                ViewStateInfo vsi = (ViewStateInfo)SessionManager.ACTSession[SESSKEY_FD_VSI];
                if (vsi == null)
                {
                    vsi = new ViewStateInfo();
                    SessionManager.ACTSession[SESSKEY_FD_VSI] = vsi;
                }
                return vsi;
            }
        }
        private ArrayList FilterControls
        {
            get
            {
                // Lazily loaded from the session cache so postbacks reuse the controls built on
                // the first request.
                if (this._filterControls == null)
                    this._filterControls = (ArrayList)MyViewState[VSIKEY_FD_FILT_CTRLS];

                if (this._filterControls == null)
                {
                    this._filterControls = new ArrayList();
                    MyViewState[VSIKEY_FD_FILT_CTRLS] = this._filterControls;
                }
                return this._filterControls;
            }
        }
        /// <summary>
        /// Ten fixed hidden fields cap the dialog at ten filter definitions; an eleventh indexes
        /// past the array and throws.
        /// </summary>
        private HtmlInputHidden[] HiddenFilterValueControls
        {
            get
            {
                if (this._hdnFilterValCtrls == null)
                    this._hdnFilterValCtrls = new HtmlInputHidden[] 
                        { 
                            hdnFiltValue0, 
                            hdnFiltValue1, 
                            hdnFiltValue2, 
                            hdnFiltValue3, 
                            hdnFiltValue4,
                            hdnFiltValue5,
                            hdnFiltValue6,
                            hdnFiltValue7,
                            hdnFiltValue8,
                            hdnFiltValue9
                        };
                return this._hdnFilterValCtrls;
            }
        }
        
        // Session keys
        private const string SESSKEY_FD_VSI = "DATACHART_FILTER_DIALOG_CACHED_VIEWSTATEINFO";
        private const string VSIKEY_FD_FILT_CTRLS = "DATACHART_FILTER_DIALOG_CACHED_FILTER_CONTROLS";
        private const string VSIKEY_FD_HDN_VAL_CTRLS = "DATACHART_FILTER_DIALOG_CACHED_HDN_VAL_CONTROLS";

        #region Page Life
        protected void Page_Load(object sender, EventArgs e)
        {
            // On first load the cached state is dropped first, so controls from an earlier dialog
            // are not appended to.
            if (!IsPostBack)
            {
                // Clean Up Viewstate - doing regular viewstate creation fails, because we don't
                // retain the FilterControls (they're magically recreated on every request)
                SessionManager.ACTSession.Remove(SESSKEY_FD_VSI);

                string componentName = Request.QueryString["cname"];
                // Definitions come from session under the component name plus "_FilterDefns"; if
                // absent, the foreach in GenerateFilterControls throws.
                string[] filterDefStrs = (string[])this.SessionManager.ACTSession[componentName + "_FilterDefns"];
                GenerateFilterControls(filterDefStrs, componentName);

                Title = LocStrings.DialogTitle;

                // Do accesskeys for buttons:
                AccessKeyHelper.InitHtmlInputButton(btnOk, LocStrings.OK);
                AccessKeyHelper.InitHtmlInputButton(btnCancel, LocStrings.Cancel);
            }
            else
            {
                // On PostBack, we need to restore our gennedControls' values- since they would not have updated for changes the user
                // made to the visible controls
                int gennedIdx = 0;
                // Hidden field i pairs with control i, so the order of FilterControls must match
                // the order the fields were assigned in.
                foreach (FilterControl gennedControl in this.FilterControls)
                {
                    HtmlInputHidden valueHolder = HiddenFilterValueControls[gennedIdx];
                    gennedControl.InitFromString(valueHolder.Value);
                    gennedIdx++;
                }
            }

            // Runs on every request because injected controls are not kept in the control tree
            // between postbacks.
            AddGennedControlsToPage();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Load += Page_Load;
        }
        #endregion

        #region  Filter Control Generation
        /// <summary>
        /// Sets up the programmatically-inserted filter controls for this instance.
        /// </summary>
        private void GenerateFilterControls(string[] filterDefinitionStrings, string componentName)
        {
            foreach (string filterDefStr in filterDefinitionStrings)
            {
                Control filterControl = CreateFilterControl(filterDefStr, componentName);

                // Add the filter control to a collection so we can quickly check it on postback.  This collection
                // will be stored in the viewstate and will be saved.
                FilterControls.Add(filterControl);
            }
        }

        /// <summary>
        /// Creates a filter control from the filter definition string passed.
        /// </summary>
        private Control CreateFilterControl(string filterDefStr, string componentName)
        {
            Control ctrl = null;

            FilterDefinition filterDef = new FilterDefinition(filterDefStr, componentName);

            // An unlisted control type leaves ctrl null and the following line throws.
            switch (filterDef.ControlType)
            {
                case FilterControlType.CheckInt:
                    ctrl = new CheckIntControl();
                    break;
                case FilterControlType.TextInput:
                    ctrl = new TextInputControl();
                    break;
                case FilterControlType.Picklist:
                    ctrl = new PickerControl(this.SessionManager.Framework.PickLists.GetPickList(filterDef.PicklistID));
                    break;
                case FilterControlType.UserPicker:
                    User[] users = this.SessionManager.Framework.Users.Users;
                    var curUserId = this.SessionManager.Framework.CurrentUser.ID.ToString();
                    ctrl = new PickerControl(users, curUserId);
                    break;
            }

            ctrl.EnableViewState = true;

            // Filter controls derive from FilterControl, which mandates certain methods.
            FilterControl fiCtrl = (FilterControl)ctrl;
            fiCtrl.Label = filterDef.ControlLabel;
            fiCtrl.FilterKey = filterDef.FilterKey;

            object storedValue = this.SessionManager.ACTSession[filterDef.FilterKey];

            // Always prefer the session's stored value over the control's specified default 
            string strValue = storedValue != null ? storedValue.ToString() : filterDef.DefaultValue;

            fiCtrl.InitFromString(strValue);

            // Each gennedControl has a corresponding hidden control which
            HtmlInputHidden hdnValCtrl = this.HiddenFilterValueControls[this.FilterControls.Count];

            // We need to hook our filter control's post-edit value to the hidden control
            fiCtrl.HiddenValueFieldId = hdnValCtrl.ID;
            // Seeds the hidden field so an untouched control still posts back its initial value.
            hdnValCtrl.Value = fiCtrl.PreEditFilterValue;

            return ctrl;
        }
        #endregion

        #region .. : genned control content injection
        /// <summary>
        /// Clears and re-adds the gennedControls to its container. 
        /// </summary>
        private void AddGennedControlsToPage()
        {
            // Clear first; otherwise each postback would add a second table of the same controls.
            gennedControlDiv.Controls.Clear();
            gennedControlDiv.Controls.Add(CreateGennedControlTable());
        }

        private HtmlTable CreateGennedControlTable()
        {
            HtmlTable container = new HtmlTable();

            container.CellPadding = 0;
            container.CellSpacing = 0;
            container.Width = "100%";

            foreach (FilterControl ctrl in this.FilterControls)
            {
                HtmlTableRow row = new HtmlTableRow();
                HtmlTableCell cell = new HtmlTableCell();

                // Since this is being rendered after postback, we need to reconstruct the child controls to
                // trigger any postback stuff in the control. 
                ctrl.ReconstructChildControls();

                cell.Controls.Add(ctrl);
                row.Cells.Add(cell);
                container.Rows.Add(row);
            }

            return container;
        }
        #endregion

        private void CleanUpViewState()
        {
            MyViewState.Clear();
            SessionManager.ACTSession.Remove(SESSKEY_FD_VSI);
        }

        #region Button Event Handlers
        protected void btnOk_Click(object sender, EventArgs e)
        {
            string strCloseScript = string.Empty; 
            // Check browser type for close metho d
            if (getBrowserName() == "ie" )
            {
                strCloseScript = "window.close();";
            }
            else
            {
                strCloseScript = "window.opener.postMessage('yes','*');window.close();";
            }

            try
            {
                // Save off our filter controls' PreEdit values...
                int gennedIdx = 0;
                foreach (FilterControl gennedControl in this.FilterControls)
                {
                    // Note that the hidden field will always have the most up-to-date version of the gennedControl's value.
                    HtmlInputHidden valueHolder = HiddenFilterValueControls[gennedIdx];

                    // Picker values are stored quoted and comma-joined; other controls store the
                    // raw hidden value.
                    string returnVal = gennedControl is PickerControl ? WrapPLItems(valueHolder.Value) : valueHolder.Value;
                    this.SessionManager.ACTSession[gennedControl.FilterKey] = returnVal;
                    gennedIdx++;
                }
            }
            catch
            {
                // Any save failure still closes the dialog, showing the error alert first.
                strCloseScript = "alert('" + LocStrings.GenericUpdateError + "');" + strCloseScript;
            }

            ClientScript.RegisterStartupScript(GetType(), "closer", strCloseScript, true);

            // Clearing session state here makes the next opening start from fresh definitions.
            CleanUpViewState();
        }

        /// <summary>
        /// Doubles embedded single quotes, then quotes each comma-separated item: "a,b'c" becomes
        /// "'a','b''c'"; an empty input becomes "''".
        /// </summary>
        private string WrapPLItems(string rawString)
        {
            // Make sure single quotes are changed to double quotes
            string withQuotes = rawString.Replace("'", "''");
            
            // Again, our rawstring coming in is Secure3DPL, SomePL (no single ticks around our PL"s)
            withQuotes = withQuotes.Replace(",", "','");  // Converts the above string to Secure3DPL','SomePL

            withQuotes = "'" + withQuotes + "'";    // Changes the item to 'Secure3DPL','SomePL'

            return withQuotes;
        }
       
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            string strCloseScript = string.Empty;

            // Check browser type for close metho d
            if (getBrowserName() == "ie")
            {
                strCloseScript = "window.close();";
            }
            else
            {
                strCloseScript = "window.opener.postMessage('yes','*');window.close();";
            }

            ClientScript.RegisterStartupScript(GetType(), "closer", strCloseScript, true);

            CleanUpViewState();
        }
        #endregion
        public string getBrowserName()
        {
            string str = System.Web.HttpContext.Current.Request.UserAgent.ToLower();

            //MSIE 6.0
            if (str.Contains("msie")) return "ie";

            // Newer IE versions drop "msie" but keep "trident" in the user agent.
            if (str.Contains("mozilla") && str.Contains("trident")) return "ie";
            // Chrome's user agent also contains "safari", so chrome is tested inside this branch.
            if (str.Contains("safari"))
            {
               if (str.Contains("chrome")) return "chrome";
               return "safari";
            }

            //Gecko/2008052906 Navigator/9.0.0.6
            if (str.Contains("netscape")) return "netscape";

            //Mozilla/5.0 (Macintosh; U; Intel Mac OS X; pl-PL; rv:1.9) Gecko/2008052906 Firefox/3.0
            //Mozilla/5.0 (Macintosh; U; PPC Mac OS X; pl-PL; rv:1.0.0) Gecko/20020529  Chimera/0.6
            //Gecko/2008052912 MultiZilla/1.8.0.4d
            if (str.Contains("firefox")) return "firefox";

            if (str.Contains("konqueror")) return "konqueror";

            return "unknown";
        }
    }

}
