/*
 * Lets a user pick one of five views (navbar, or the contact, company, group and opportunity tabs)
 * and rearrange the order of custom tables shown there, then store that order in the schema of the
 * TableManager kept in session. Page_Load fills the view list once. On the first request, or when
 * the view list posts back, it calls LoadViewTypes, which gets the saved order merged with the
 * currently visible tables from LoadCurrentTableOrder. The move buttons only shift entries inside
 * the listbox. Nothing is stored until btnApply_Click copies the listbox text into the matching
 * TableOrderSettings list, calls SaveSchema and reloads the list. The view index 0–4 is the shared
 * key that ties the view list, the visibility flags and the saved lists together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Web.Framework;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Logger;

namespace ValroTix.Web.Controls
{
    public class ReorderTables : Act.Web.Framework.Page
    {
        private Act.Framework.ActFramework actFramework;
        /// <summary>
        /// Read from session on every request in Page_Load; every later method reads and writes the
        /// schema through this reference.
        /// </summary>
        private TableManager tableManager;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblIntro1;
        protected System.Web.UI.WebControls.Label lblIntro2;
        protected ASPxRoundPanel gbViewType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSourceFieldValue;
        protected ASPxListBox lbViewType;
        protected ASPxRoundPanel gbCustomTableOrder;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Span1;
        protected ASPxListBox lbCustomTables;
        protected System.Web.UI.WebControls.Button btnMoveUp;
        protected System.Web.UI.WebControls.Button btnMoveDown;
        protected System.Web.UI.WebControls.Button btnApply;

        /// <summary>
        /// The theme comes from the ACT session value and is set in PreInit, before the page's
        /// controls are built; a missing value yields a null theme name.
        /// </summary>
        protected void Page_PreInit(object a, System.EventArgs b)
        {
            ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["theme"]?.ToString();
        }

        /// <summary>
        /// Later steps depend on lbViewType already holding its five entries, which are added only
        /// on the first request.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            actFramework = ACTSessionManager.Framework;
            tableManager = (TableManager)Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];

            if (!IsPostBack)
            {
                // The captions and the five view choices are set only on the first request, and
                // the selection starts at the navbar view, index 0.
                LoadStrings();
                LoadLanguageStrings();
                lbViewType.SelectedIndex = 0;
            }

            // Request.Params spans the query string, form, cookies and server variables; any
            // parameter named tblAdapName makes the method stop before the table list is reloaded.
            foreach (string key in Request.Params.Keys)
            {
                if (key.ToString() == "tblAdapName")
                {
                    return;
                }
            }

            // A postback keeps the list's order and selection unless the view type changed.
            if (!IsPostBack || Request.Form["__EVENTTARGET"] == lbViewType.UniqueID)
            {
                LoadViewTypes();
            }
        }

        /// <summary>
        /// Replaces the whole listbox content, so any unsaved moves are discarded.
        /// </summary>
        private void LoadViewTypes()
        {
            List<string> tableNames = LoadCurrentTableOrder(lbViewType.SelectedIndex);

            lbCustomTables.Items.Clear();
            lbCustomTables.Items.AddRange(tableNames.ToArray());
        }

        /// <summary>
        /// Builds the display order for view index a. Visible tables are gathered in schema order
        /// using the flag for that view. If a saved list exists, it is returned as stored, with
        /// visible tables not yet in it appended at the end. Example: saved [B, A] and visible [A,
        /// B, C] give [B, A, C]. An index outside 0–4 matches no flag and no saved list, so the
        /// result is an empty list.
        /// </summary>
        private List<string> LoadCurrentTableOrder(int a)
        {
            List<string> visibleTables = new List<string>();
            List<string> orderedTables = new List<string>();

            foreach (TableSchemaSettings tableSettings in tableManager.Schema.TableSchemaSettings)
            {
                // These five branches must use the same index order as LoadLanguageStrings and
                // btnApply_Click.
                if (a is 0)
                {
                    if (tableSettings.ShowInNavbar)
                    {
                        visibleTables.Add(tableSettings.TableDisplayName);
                    }
                }
                else if (a is 1)
                {
                    if (tableSettings.ShowContactTab)
                    {
                        visibleTables.Add(tableSettings.TableDisplayName);
                    }
                }
                else if (a is 2)
                {
                    if (tableSettings.ShowCompanyTab)
                    {
                        visibleTables.Add(tableSettings.TableDisplayName);
                    }
                }
                else if (a is 3)
                {
                    if (tableSettings.ShowGroupTab)
                    {
                        visibleTables.Add(tableSettings.TableDisplayName);
                    }
                }
                else if (a is 4)
                {
                    if (tableSettings.ShowOpportunityTab)
                    {
                        visibleTables.Add(tableSettings.TableDisplayName);
                    }
                }
            }

            // The settings object, or a single list in it, can be absent, for example before any
            // view has been applied.
            TableOrderSettings orderSettings = tableManager.Schema.TableOrderSettings;

            if (orderSettings != null)
            {
                if (a is 0)
                {
                    orderedTables = orderSettings.NavbarSettings;
                }
                else if (a is 1)
                {
                    orderedTables = orderSettings.ContactSettings;
                }
                else if (a is 2)
                {
                    orderedTables = orderSettings.CompanySettings;
                }
                else if (a is 3)
                {
                    orderedTables = orderSettings.GroupSettings;
                }
                else if (a is 4)
                {
                    orderedTables = orderSettings.OpportunitySettings;
                }
            }

            // Reached when no saved list exists for this view; the visible tables are then shown
            // in plain schema order.
            if (orderedTables is null)
            {
                return visibleTables;
            }

            // Contains compares names exactly, so a renamed table shows up as a new entry at the
            // end.
            foreach (string tableName in visibleTables)
            {
                if (!orderedTables.Contains(tableName))
                {
                    orderedTables.Add(tableName);
                }
            }

            return orderedTables;
        }

        /// <summary>
        /// The order of these five Add calls defines the view index (0 navbar through 4
        /// opportunity) read everywhere else.
        /// </summary>
        private void LoadLanguageStrings()
        {
            lbViewType.Items.Add(Strings.ReorderForm_LoadViewTypes_Navbar);
            lbViewType.Items.Add(Strings.ReorderForm_LoadViewTypes_Contact_Tab);
            lbViewType.Items.Add(Strings.ReorderForm_LoadViewTypes_Company_Tab);
            lbViewType.Items.Add(Strings.ReorderForm_LoadViewTypes_Group_Tab);
            lbViewType.Items.Add(Strings.ReorderForm_LoadViewTypes_Opportunity_Tab);
        }

        private void LoadStrings()
        {
            Title = Strings.ManageCustomTablesForm_LoadLanguageStrings_Reorder_Custom_Tables;
            lblIntro1.Text = Strings.ReorderForm_LoadStrings_Please_first_select_the_view_type__to_view_the_current_order_settings_for_that_view_;
            lblIntro2.Text = Strings.ReorderForm_LoadStrings_Once_a_view_is_selected__you_may_customize_the_custom_table_order_settings_;
            gbViewType.HeaderText = Strings.ReorderForm_LoadStrings_View_Type;
            gbCustomTableOrder.HeaderText = Strings.ReorderForm_LoadStrings_Custom_Table_Order;
            btnMoveUp.Text = Strings.ReorderForm_LoadStrings_Move_Up;
            btnMoveDown.Text = Strings.ReorderForm_LoadStrings_Move_Down;
            btnApply.Text = Strings.WCAPTIONS_Apply;
        }

        /// <summary>
        /// Moves the selected entry one place up in the listbox only; the stored order changes only
        /// on Apply.
        /// </summary>
        protected void btnMoveUp_Click(object a, System.EventArgs b)
        {
            int selectedIndex;
            int targetIndex;
            string itemText;

            // Index 0 or no selection (−1) does nothing, as there is no row above.
            if (lbCustomTables.Items.Count > 1 && lbCustomTables.SelectedIndex > 0)
            {
                selectedIndex = lbCustomTables.SelectedIndex;
                targetIndex = selectedIndex - 1;
                itemText = lbCustomTables.Items[lbCustomTables.SelectedIndex].ToString();

                // A copy is inserted above the selected item, and then the original, now one index
                // further down, is removed.
                lbCustomTables.Items.Insert(targetIndex, new ListEditItem(itemText));
                // Example: [A, B, C] with C selected (index 2) becomes [A, C, B, C] after the
                // insert at 1, then [A, C, B] after removing index 3, and selection moves to 1.
                lbCustomTables.Items.RemoveAt((selectedIndex + 1));

                lbCustomTables.SelectedIndex = targetIndex;
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click for one place down.
        /// </summary>
        protected void btnMoveDown_Click(object a, System.EventArgs b)
        {
            int selectedIndex;
            int targetIndex;
            string itemText;

            // The last row, or no selection, does nothing, as there is no row below.
            if (lbCustomTables.SelectedIndex >= 0 &&
                lbCustomTables.SelectedIndex < lbCustomTables.Items.Count - 1 &&
                lbCustomTables.Items.Count > 1)
            {
                selectedIndex = lbCustomTables.SelectedIndex;
                targetIndex = selectedIndex + 1;
                itemText = lbCustomTables.Items[lbCustomTables.SelectedIndex].ToString();

                // The copy is inserted below the selected item, so the original still sits at the
                // selected index. Example: [A, B, C] with A selected becomes [A, B, A, C], then
                // [B, A, C] after removing index 0.
                lbCustomTables.Items.Insert(targetIndex + 1, new ListEditItem(itemText));
                lbCustomTables.Items.RemoveAt(lbCustomTables.SelectedIndex);

                // Keeps the moved entry selected so repeated clicks keep moving it.
                lbCustomTables.SelectedIndex = targetIndex;
            }
        }

        /// <summary>
        /// The saved list for the chosen view is replaced with the listbox text in its current
        /// order. Missing TableOrderSettings are created first, as LoadCurrentTableOrder allows
        /// them to be absent.
        /// </summary>
        protected void btnApply_Click(object a, System.EventArgs b)
        {
            if (tableManager.Schema.TableOrderSettings is null)
            {
                tableManager.Schema.TableOrderSettings = new TableOrderSettings();
            }

            // Only the list for the view currently selected is replaced; the other four stay as
            // they were.
            if (lbViewType.SelectedIndex is 0)
            {
                tableManager.Schema.TableOrderSettings.NavbarSettings = new List<string>();

                foreach (var item in lbCustomTables.Items)
                {
                    tableManager.Schema.TableOrderSettings.NavbarSettings.Add(item.ToString());
                }
            }
            else if (lbViewType.SelectedIndex is 1)
            {
                tableManager.Schema.TableOrderSettings.ContactSettings = new List<string>();

                foreach (var item in lbCustomTables.Items)
                {
                    tableManager.Schema.TableOrderSettings.ContactSettings.Add(item.ToString());
                }
            }
            else if (lbViewType.SelectedIndex is 2)
            {
                tableManager.Schema.TableOrderSettings.CompanySettings = new List<string>();

                foreach (var item in lbCustomTables.Items)
                {
                    tableManager.Schema.TableOrderSettings.CompanySettings.Add(item.ToString());
                }
            }
            else if (lbViewType.SelectedIndex is 3)
            {
                tableManager.Schema.TableOrderSettings.GroupSettings = new List<string>();

                foreach (var item in lbCustomTables.Items)
                {
                    tableManager.Schema.TableOrderSettings.GroupSettings.Add(item.ToString());
                }
            }
            else if (lbViewType.SelectedIndex is 4)
            {
                tableManager.Schema.TableOrderSettings.OpportunitySettings = new List<string>();

                foreach (var item in lbCustomTables.Items)
                {
                    tableManager.Schema.TableOrderSettings.OpportunitySettings.Add(item.ToString());
                }
            }

            // Saving comes before the reload, which then reads the list just written and appends
            // any visible tables still missing from it.
            tableManager.SaveSchema();
            LoadViewTypes();
        }
    }
}
