/*
 * Serves a two-grid group picker: the first grid lists groups (every group, or those matched by a
 * search callback) and the second lists the groups chosen so far. Both lists live in the ACT
 * session under two keys and are read back on every postback, because the page's fields are
 * rebuilt on each request. Deleting a row in the first grid adds that group to the selection,
 * deleting one in the second grid removes it, and a custom callback clears the selection or
 * selects everything listed. Before binding, each list is reshaped by AddColumnGroupList to a
 * group-name field plus an ID field. Client script can then fetch the chosen IDs through the
 * static web method, which reads the same session key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Services;
using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.ComponentModel;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.Web;
using Act.Web.Framework;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using ValroTix.Implementation;
using ValroTix.Utilities;
using DevExpress.Web;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// Group picker code behind
    /// </summary>
    public class GroupPicker : Act.Web.Framework.Page
	{
		private ActFramework framework;
		private GroupList allGroupsDT;
		private GroupList postBackGroupsDT;
		/// <summary>
		/// Static, so one value is shared by every instance of the page; it is rebuilt from the
		/// selection on each postback and in DataBindGrids.
		/// </summary>
		private static string selectedRecordIDs = "";
		private string returnValue = "";
		private string returnFieldList = "";

		protected System.Web.UI.HtmlControls.HtmlInputHidden pageRefresh;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager1;
		protected DevExpress.Web.ASPxCallback SearchCallback1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblSearch;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblContactList;
		protected DevExpress.Web.ASPxGridView ASPxGridView1;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnRemove;
		protected System.Web.UI.WebControls.Button btnAddAll;
		protected System.Web.UI.WebControls.Button btnRemoveAll;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblSelected;
		protected DevExpress.Web.ASPxGridView ASPxGridView2;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnOK;

        #region ASP NET Events

        #region Page Pre Init in order to set theme
        /// <summary>
        /// Pre initialize the page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreInit(Object sender, EventArgs e)
        {
        }
        #endregion //Page Pre Init

        #region Page_Init
        protected void Page_Init(object sender, EventArgs e)
		{
		}
		#endregion //Page_Init

		#region Page_Load
		/// <summary>
		/// Runs before the grid and callback event handlers, so both lists and the framework are in
		/// place when those handlers read them.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			SetLabels();
			// Must be set on every request, since PopulateGrids, Search and the row handlers all
			// call into it.
			framework = (ActFramework)ACTSessionManager.Framework;
			if(!Page.IsPostBack && !Page.IsCallback)
			{
				// On the first request a selection left in the session from earlier is kept, while
				// the full group list is always reloaded from the database.
				postBackGroupsDT = (GroupList)ACTSessionManager.ACTSession[Constants.FIELD_POSTBACK_GROUPS];
				PopulateGrids(true);
				return;
			}

			allGroupsDT = (GroupList)ACTSessionManager.ACTSession[Constants.FIELD_ALL_GROUPS];
			postBackGroupsDT = (GroupList)ACTSessionManager.ACTSession[Constants.FIELD_POSTBACK_GROUPS];
			// The grids are bound on postback so their row events and callbacks have the stored
			// data to work against.
			ASPxGridView1.DataSource = allGroupsDT;
			ASPxGridView1.DataBind();
			ASPxGridView2.DataSource = postBackGroupsDT;
			ASPxGridView2.DataBind();

			// post-back, append each to query
			selectedRecordIDs = "";
			if(postBackGroupsDT != null)
			{
				foreach(Entity item in postBackGroupsDT)
				{
					selectedRecordIDs += item.ID + Constants.PARAM_DELIMITER_PRIMARY;
				}
			}
			AddGridCustomFields();
		}
		#endregion //Page_Load

		#region Setting the GUI Labels
		/// <summary>
		/// Setting up the labels with string properties.
		/// </summary>
		private void SetLabels()
		{
			// The culture is set before any resource string is read, so the labels come out in the
			// selected language.
			LanguageSelector.GetInstance().SetCurrentCulture();
			lblSearch.InnerText = Strings.ContactPicker_LoadStrings_Search;
			lblSelected.InnerText = Strings.EntityLinkForm_LoadStrings_Selected_Records;
			lblContactList.InnerText = Strings.GroupPicker_LoadStrings_Group_List;
			btnOK.Text = Strings.WCAPTION_OK;
            btnCancel.Text = Strings.WCAPTION_Cancel;
		}
		#endregion //SetLabels

		#region Populate Grids
		/// <summary>
		/// Populates the grid controls
		/// </summary>
		/// <param name="reloadGroups">true to read all groups from the database instead of the session</param>
		private void PopulateGrids(bool reloadGroups = false)
		{
			GroupList groups = null;

			if(reloadGroups)
			{
				groups = (GroupList)framework.Groups.GetGroups(new SortCriteria[0]);
			}
			else
			{
				groups = (GroupList)ACTSessionManager.ACTSession[Constants.FIELD_ALL_GROUPS];
			}

			AddColumnGroupList(groups);
			allGroupsDT = groups;
			ACTSessionManager.ACTSession[Constants.FIELD_ALL_GROUPS] = allGroupsDT;
			ACTSessionManager.ACTSession[Constants.FIELD_POSTBACK_GROUPS] = postBackGroupsDT;
			AddColumnGroupList(postBackGroupsDT);
			DataBindGrids();
		}
		#endregion //Populate Grids

		#region Add Grid Custom Fields
		/// <summary>
		/// Replaces both grids' columns with one column per descriptor that has a field, named
		/// TableName.ColumnName. Descriptors without a field are skipped. The second grid only gets
		/// columns when a selection list exists.
		/// </summary>
		private void AddGridCustomFields()
		{
			GridViewDataColumn column;
			GridViewDataColumn column2;

			if(allGroupsDT == null)
			{
				return;
			}

			ASPxGridView1.Columns.Clear();
			ASPxGridView2.Columns.Clear();

			foreach(CustomActPropertyDescriptor dpd in allGroupsDT.FieldDescriptors)
			{
				if(dpd.field == null)
				{
					continue;
				}

				column = new GridViewDataColumn();
				column.Name = "";
				column.FieldName = dpd.field.TableName + "." + dpd.field.ColumnName;
				column.Visible = true;
				ASPxGridView1.Columns.Add(column);

				if(postBackGroupsDT == null)
				{
					continue;
				}

				column2 = new GridViewDataColumn();
				column2.Name = "";
				column2.FieldName = dpd.field.TableName + "." + dpd.field.ColumnName;
				column2.Visible = true;
				ASPxGridView2.Columns.Add(column2);
			}
		}
		#endregion //Add Grid Custom Fields

		#region Get Selected Record IDs
		#region IDs selected
		/// <summary>
		/// Returns all the previously selected record IDs as a hashset
		/// </summary>
		/// <returns></returns>
		private HashSet<Guid> GetSelectedGroupIDs()
		{
			// A set is used, so adding an ID that is already selected changes nothing.
			HashSet<Guid> lr = new HashSet<Guid>();
			if(postBackGroupsDT != null)
			{
				foreach(Entity item in postBackGroupsDT)
				{
					lr.Add(item.ID);
				}
			}
			return lr;
		}
		#endregion //IDs selected
		#endregion //Get Selected Record IDs

		#region Grid Events
		/// <summary>
		/// Uses the grid's delete command on the all-groups grid as an add-to-selection trigger.
		/// </summary>
		protected void grid1_RowDeleting(Object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
		{
			HashSet<Guid> lr;

			// Cancelling stops the grid from trying to delete the row through its data source;
			// only the selection changes.
			e.Cancel = true;
			lr = GetSelectedGroupIDs();
			// The key is the group ID, because DataBindGrids sets KeyFieldName to the ID field.
			string s = e.Keys[0].ToString();
			Guid parsedId = Guid.Empty;
			// A key that is not a Guid is ignored, leaving the selection as it was.
			if(Guid.TryParse(s, out parsedId))
			{
				lr.Add(parsedId);
				// The full group entities are re-fetched by ID, so the stored selection holds
				// complete records and not just IDs. Only the session is updated here; the grids
				// pick up the change on the next request.
				GroupList selectedGroups = (GroupList)framework.Groups.GetGroupsByID(new SortCriteria[0], lr.ToArray());
				AddColumnGroupList(selectedGroups);
				ACTSessionManager.ACTSession[Constants.FIELD_POSTBACK_GROUPS] = selectedGroups;
			}
		}

		/// <summary>
		/// Removes the clicked group from the selection. Removing an ID that is not in the set is a
		/// no-op, and the grids are rebound at once.
		/// </summary>
		protected void grid2_RowDeleting(Object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
		{
			HashSet<Guid> lr;

            e.Cancel = true;
            lr = GetSelectedGroupIDs();
            string s = e.Keys[0].ToString();
            Guid parsedId = Guid.Empty;
			if(Guid.TryParse(s, out parsedId))
			{
				lr.Remove(parsedId);
				GroupList selectedGroups = (GroupList)framework.Groups.GetGroupsByID(new SortCriteria[0], lr.ToArray());
				AddColumnGroupList(selectedGroups);
				ACTSessionManager.ACTSession[Constants.FIELD_POSTBACK_GROUPS] = selectedGroups;
				postBackGroupsDT = selectedGroups;
				DataBindGrids();
			}
		}
		#endregion //Grid Events

		#region Search Callback
		protected void SearchCallback_Callback(Object sender, DevExpress.Web.CallbackEventArgs e)
		{
			Search((string)e.Parameter);
		}

		/// <summary>
		/// An empty or null search resets the first grid to every group from the database.
		/// Otherwise one Contains criterion on the group-name field is run, and only the first list
		/// and its session entry are replaced; the selection is untouched.
		/// </summary>
		private void Search(string search)
		{
			GroupList grpList = null;
			GroupFieldDescriptor userField;
			Criteria newCrit;
			LookupManager lookupManager;
			List<Criteria> searchCriteria;

			if(string.IsNullOrEmpty(search))
			{
				PopulateGrids(true);
				return;
			}

			userField = (GroupFieldDescriptor)framework.Groups.GetGroupFieldDescriptor(Constants.FIELD_GROUP, FieldNameType.Raw);
			lookupManager = framework.Lookups;
			CriteriaColumn col = (CriteriaColumn)lookupManager.GetCriteriaColumn(userField);

			searchCriteria = new List<Criteria>();
			newCrit = new Criteria(LogicalOperator.None, 0, 0, col, OperatorEnum.Contains, search);
			searchCriteria.Add(newCrit);
			grpList = (GroupList)lookupManager.LookupGroupsReplace(searchCriteria.ToArray()).GetGroups(new SortCriteria[0]);

			AddColumnGroupList(grpList);
			allGroupsDT = grpList;
			ACTSessionManager.ACTSession[Constants.FIELD_ALL_GROUPS] = allGroupsDT;
			DataBindGrids();
		}
		#endregion //Search Callback

		#region Grid Custom Call Back
		/// <summary>
		/// The parameter "0" clears the selection and "1" selects every group currently listed,
		/// which is the search result if a search is active. A null parameter converts to 0 and
		/// clears. Other numbers do nothing, and non-numeric text makes Convert.ToInt32 throw.
		/// </summary>
		protected void grid2_CustomCallback(Object sender, ASPxGridViewCustomCallbackEventArgs e)
		{
			int i;
			i = Convert.ToInt32(e.Parameters);
			switch (i)
			{
				case 0:
				postBackGroupsDT = null;
				// With no argument, PopulateGrids takes the all-groups list from the session, so a
				// search filter stays in effect.
				PopulateGrids();
				break;

				case 1:
				postBackGroupsDT = allGroupsDT;
				PopulateGrids();
				break;
			}
		}
		#endregion //Grid Custom Call Back

		#region Button Events
		#region Button Ok
		protected void ButtonOK_Click(Object sender, EventArgs e)
		{
			// Marks the hidden pageRefresh field with the select constant, which goes back to the
			// browser with the response.
			pageRefresh.Value = Constants.JSVAR_SELECT;
		}
		#endregion //Button Ok

		#region Button Add
		protected void ButtonAdd_Click(Object sender, EventArgs e)
		{
		}
		#endregion //Button Add

		#region Populating the grids
		#region populate
		private void DataBindGrids()
		{
			try
			{
				ASPxGridView1.BeginUpdate();
				try
				{
					ASPxGridView1.Columns.Clear();
					ASPxGridView1.AutoGenerateColumns = true;
					ASPxGridView1.DataSource = allGroupsDT;
					ASPxGridView1.KeyFieldName = Constants.FIELD_ID;
					ASPxGridView1.DataBind();
				}
				catch(Exception ex)
				{
					Logger.GetInstance.Log(Constants.LOG_DATABINDING + ex.ToString(), LogLevel.Error);
				}

				try
				{
					ASPxGridView2.Columns.Clear();
					ASPxGridView2.AutoGenerateColumns = true;
					ASPxGridView2.DataSource = postBackGroupsDT;
					ASPxGridView2.KeyFieldName = Constants.FIELD_ID;
					ASPxGridView2.DataBind();
					// The ID string is rebuilt after the second grid is bound, so it matches the
					// selection just shown.
					selectedRecordIDs = "";
					if(postBackGroupsDT != null)
					{
						foreach (Entity item in postBackGroupsDT)
						{
							selectedRecordIDs += item.ID + Constants.PARAM_DELIMITER_PRIMARY;
						}
					}
				}
				catch(Exception ex)
				{
					Logger.GetInstance.Log(Constants.LOG_DATABINDING + ex.ToString(), LogLevel.Error);
				}

				AddGridCustomFields();
			}
			catch(Exception)
			{
			}
			finally
			{
				try
				{
					ASPxGridView1.EndUpdate();
				}
				catch
				{}
			}
		}
		#endregion //populate

		#region Add column to group list
		/// <summary>
		/// Replaces the field descriptors of the list with the group name and the ID
		/// </summary>
		/// <param name="dsList"></param>
		private void AddColumnGroupList(GroupList dsList)
		{
			if(dsList == null)
			{
				return;
			}
			// The group-name descriptor is fetched by its raw field name.
			GroupFieldDescriptor fld = (GroupFieldDescriptor)framework.Groups.GetGroupFieldDescriptor(Constants.FIELD_GROUP, FieldNameType.Raw);
			dsList.FieldDescriptors.Clear();
			AddGridCustomFieldsGroupList(dsList, fld);
			// The ID descriptor has the name the grids use as KeyFieldName, which makes row keys
			// group IDs.
			CustomActPropertyDescriptor cpd = new CustomActPropertyDescriptor(Constants.FIELD_ID, null, NonStandardFieldType.ID, typeof(System.Guid), typeof(System.Guid));
			dsList.FieldDescriptors.Add(cpd);
		}
		#endregion //Add column to group list

		#region Add Grid Custom Fields Group List
		/// <summary>
		/// Adds a descriptor for the given field to the list
		/// </summary>
		/// <param name="dsList"></param>
		/// <param name="field"></param>
		private void AddGridCustomFieldsGroupList(GroupList dsList, MutableEntityFieldDescriptor field)
		{
			CustomActPropertyDescriptor cpd = new CustomActPropertyDescriptor(field.DisplayName, field, NonStandardFieldType._Standard, field.PropertyType, field.ComponentType);
			dsList.FieldDescriptors.Add(cpd);
		}
		#endregion //Add Grid Custom Fields Group List
		#endregion //Populating the grids
		#endregion //Button Events

		#region Scripting Code
		#region Get Selected IDs
		/// <summary>
		/// Returns the IDs of the selected groups
		/// </summary>
		/// <returns></returns>
		[WebMethod(EnableSession = true)]
		public static string GetSelectedRecordIDs()
		{
			string ids = "";
			GroupList selectedGroups = (GroupList)ACTSessionManager.Current.ACTSession[Constants.FIELD_POSTBACK_GROUPS];
			if(selectedGroups != null)
			{
				foreach(Entity item in selectedGroups)
				{
					ids += item.ID + Constants.PARAM_DELIMITER_PRIMARY;
				}
			}
			return ids;
		}
		#endregion //Get Selected IDs
		#endregion //Scripting Code
	}
	#endregion //ASP NET Events

}
