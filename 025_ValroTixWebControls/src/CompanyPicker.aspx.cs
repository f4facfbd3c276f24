/*
 * Lets a user pick companies with two grids: the left grid lists all companies or the results of a
 * name search, and the right grid lists the current selection. Both lists are kept in the Act
 * session under "_companyGridList" and "_currentContactList" because page fields start empty on
 * each request, so Page_Load restores and rebinds them on every postback or callback. Grid row
 * deletes and custom callbacks do not delete anything; they rebuild the selection. LoadCompanyGrid
 * binds both grids and writes the selected IDs into the ASP.NET session, where the static web
 * method GetSelectedRecordIDs returns them to client script.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.Data;
using Act.Shared.Collections;
using Act.Framework.Entities;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Framework.ComponentModel;
using Act.Framework.MutableEntities;
using Act.Framework;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using ValroTix.Utilities;
using ValroTix.Lang;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
	public class CompanyPicker : Act.Web.Framework.Page
	{
		private ActFramework objFramework;
		/// <summary>
		/// Companies shown in the left grid, mirrored in the session key "_companyGridList".
		/// </summary>
		private CompanyList cmpGridList;
		/// <summary>
		/// Selected companies shown in the right grid, mirrored in the session key
		/// "_currentContactList"; null means nothing is selected.
		/// </summary>
		private CompanyList originalCompanyList;
		/// <summary>
		/// Comma-terminated ID string of the selection, copied to the ASP.NET session for
		/// GetSelectedRecordIDs.
		/// </summary>
		private string selectedIDs = "";
		private string searchType = "";
		private string deferISRS = "";

		protected HtmlInputHidden pageRefresh;
		protected HtmlForm form1;
		protected ScriptManager ScriptManager1;
		protected ASPxCallback SearchCallback1;
		protected HtmlGenericControl lblSearch;
		protected Button btnSearch;
		protected HtmlGenericControl lblContactList;
		protected ASPxGridView ASPxGridView1;
		protected Button btnAdd;
		protected Button btnRemove;
		protected Button btnAddAll;
		protected Button btnRemoveAll;
		protected HtmlGenericControl lblSelected;
		protected ASPxGridView ASPxGridView2;
		protected Button btnCancel;
		protected Button btnOK;

		protected void Page_PreInit(object sender, EventArgs e) {
			// The theme is assigned in PreInit, before controls are built; a missing session entry
			// leaves the theme null.
			ASPxWebControl.GlobalTheme = ((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_globaltheme"]?.ToString();
		}

		protected void Page_Init(object sender, EventArgs e) {
		}

		protected void Page_Load(object sender, EventArgs e) {
			this.LoadStrings();

			objFramework = ((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).Framework;

			// On first load, fetch every company fresh and take any preselection from the session;
			// the return skips the restore-and-rebind path below.
			if (!this.Page.IsPostBack && !this.Page.IsCallback) {
				originalCompanyList = (CompanyList)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_currentContactList"];
				this.LoadGrid(true);
				return;
			}

			// On a postback or callback, restore both lists from the session.
			cmpGridList = (CompanyList)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_companyGridList"];
			originalCompanyList = (CompanyList)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_currentContactList"];

			this.ASPxGridView1.DataSource = this.cmpGridList;
			this.ASPxGridView1.DataBind();
			this.ASPxGridView2.DataSource = this.originalCompanyList;
			this.ASPxGridView2.DataBind();

			// Two selected companies give "id1,id2," with a trailing comma, and no selection gives
			// an empty string.
			selectedIDs = "";
			if (this.originalCompanyList != null) {
				foreach (Entity entity in this.originalCompanyList)
					selectedIDs = selectedIDs + entity.ID.ToString() + ",";
			}
			System.Web.HttpContext.Current.Session["_companyPickerSelectedIDs"] = selectedIDs;

			this.AddLookupColumns(true);
		}

		private void LoadStrings() {
			LanguageSelector.GetInstance().SetCurrentCulture();
			this.lblSearch.InnerText = ValroTix.Lang.Strings.ContactPicker_LoadStrings_Search;
			this.lblSelected.InnerText = ValroTix.Lang.Strings.EntityLinkForm_LoadStrings_Selected_Records;
			this.lblContactList.InnerText = ValroTix.Lang.Strings.CompanyPicker_LoadStrings_Contact_List;

			this.btnOK.Text = ValroTix.Lang.Strings.WCAPTION_OK;
			this.btnCancel.Text = ValroTix.Lang.Strings.WCAPTION_Cancel;
		}

		/// <summary>
		/// With forceRefresh, all companies are queried with no sort criteria; otherwise the
		/// session copy is reused. Both lists are written back to the session, so callers must set
		/// originalCompanyList before calling.
		/// </summary>
		private void LoadGrid(bool forceRefresh = false) {
			CompanyList list = null;
			if (forceRefresh) {
				list = (CompanyList)this.objFramework.Companies.GetCompanies(new SortCriteria[0]);
			} else {
				list = (CompanyList)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_companyGridList"];
			}

			this.SetupFieldDescriptors(list);
			this.cmpGridList = list;
			((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_companyGridList"] = this.cmpGridList;
			((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_currentContactList"] = this.originalCompanyList;
			// The selection needs the same descriptors so the right grid exposes the same name and
			// "_id" properties.
			this.SetupFieldDescriptors(this.originalCompanyList);

			this.LoadCompanyGrid();
		}


		/// <summary>
		/// Returns an empty set when nothing is selected; the set also drops duplicate IDs.
		/// </summary>
		private HashSet<Guid> GetIDsFromCurrentList() {
			HashSet<Guid> entityIds = new HashSet<Guid>();

			if (this.originalCompanyList != null) {
				foreach (Entity entity in this.originalCompanyList)
					entityIds.Add(entity.ID);
			}

			return entityIds;
		}

		/// <summary>
		/// Deleting a row in the left grid adds that company: its key joins the selected IDs, the
		/// companies are refetched by ID and stored in the session. The field originalCompanyList
		/// is not changed here.
		/// </summary>
		protected void grid1_RowDeleting(object sender, ASPxDataDeletingEventArgs e) {
			var ids = GetIDsFromCurrentList();
			var keyValue = e.Keys[0].ToString();
			Guid keyGuid;
			// A key that does not parse as a Guid leaves the selection untouched.
			if (Guid.TryParse(keyValue, out keyGuid)) {
				ids.Add(keyGuid);
				CompanyList companies = (CompanyList)this.objFramework.Companies.GetCompaniesByID(new SortCriteria[0], ids.ToArray());
				this.SetupFieldDescriptors(companies);
				((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_currentContactList"] = companies;
			}
			// Cancelling stops the grid from removing the row from its data source.
			e.Cancel = true;
		}

		/// <summary>
		/// Deleting a row in the right grid drops that company from the selection; an ID that is
		/// not in the set changes nothing, but the list is still refetched.
		/// </summary>
		protected void grid2_RowDeleting(object sender, ASPxDataDeletingEventArgs e) {
			var ids = GetIDsFromCurrentList();
			var keyValue = e.Keys[0].ToString();
			Guid keyGuid;
			if (Guid.TryParse(keyValue, out keyGuid)) {
				ids.Remove(keyGuid);
				CompanyList companies = (CompanyList)this.objFramework.Companies.GetCompaniesByID(new SortCriteria[0], ids.ToArray());
				this.SetupFieldDescriptors(companies);
				((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_currentContactList"] = companies;
			}
			e.Cancel = true;
		}

		protected void SearchCallback_Callback(object sender, CallbackEventArgs e) {
			this.DoSearch((string)e.Parameter);
		}

		private void DoSearch(string tosearchFor) {
			// An empty search resets the left grid to the full company list.
			if (String.IsNullOrEmpty(tosearchFor)) {
				this.LoadGrid(true);
				return;
			}

			CompanyList objCompanyList = null;
			CompanyFieldDescriptor companyField = (CompanyFieldDescriptor)this.objFramework.Companies.GetCompanyFieldDescriptor(ContactEntity.FieldNames.Name, FieldNameType.Default);
			CriteriaColumn criteriaColumn = (CriteriaColumn)this.objFramework.Lookups.GetCriteriaColumn(companyField);

			var criteriaList = new List<Criteria>();
			// One criterion: the name field compared with the Like operator against the raw search
			// text.
			criteriaList.Add(
			  new Criteria(LogicalOperator.None,
							   0,
							   0,
							   criteriaColumn,
							   OperatorEnum.Like,
							   tosearchFor));

			// The results replace only the left grid list and its session copy; the selection is
			// kept.
			objCompanyList = (CompanyList)this.objFramework.Lookups.LookupCompaniesReplace(criteriaList.ToArray()).GetCompanies(new SortCriteria[0]);

			this.SetupFieldDescriptors(objCompanyList);
			cmpGridList = objCompanyList;
			((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession["_companyGridList"] = cmpGridList;
			this.LoadCompanyGrid();
		}


		protected void grid2_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e) {
			// Command 0 clears the selection and 1 selects everything in the left grid. Other
			// numbers do nothing, text that is not a number throws, and a null parameter converts
			// to 0, which clears.
			var command = Convert.ToInt32((string)e.Parameters);

			if (command == 0) {
				originalCompanyList = null;
				LoadGrid(false);
			} else if (command == 1) {
				originalCompanyList = cmpGridList;
				LoadGrid(false);
			}
		}

		protected void ButtonOK_Click(object sender, EventArgs e) {
			// Flags the hidden field so client script can see that OK was pressed.
			pageRefresh.Value = "true"; 
		}

		protected void ButtonAdd_Click(object sender, EventArgs e) {
		}

		/// <summary>
		/// Each grid is bound inside its own try block, so a failure in one is logged and the other
		/// is still bound. EndUpdate runs in the finally block, so the left grid leaves update mode
		/// even when binding fails.
		/// </summary>
		private void LoadCompanyGrid() {
			try {
				this.ASPxGridView1.BeginUpdate();
				try {
					this.ASPxGridView1.Columns.Clear();
					this.ASPxGridView1.AutoGenerateColumns = true;
					this.ASPxGridView1.DataSource = this.cmpGridList;
					// "_id" matches the record-ID descriptor added in SetupFieldDescriptors, so
					// e.Keys[0] in the delete handlers holds the company Guid.
					this.ASPxGridView1.KeyFieldName = "_id";
					this.ASPxGridView1.DataBind();
				} catch (Exception ex) {
					Logger.GetInstance.Log("Contact Picker : Load Grid : " + ex.ToString(), LogLevel.Severity_Low);
				}

				try {
					this.ASPxGridView2.Columns.Clear();
					this.ASPxGridView2.AutoGenerateColumns = true;
					this.ASPxGridView2.DataSource = this.originalCompanyList;
					this.ASPxGridView2.KeyFieldName = "_id";
					this.ASPxGridView2.DataBind();

					selectedIDs = "";
					if (this.originalCompanyList != null) {
						foreach (Entity entity in this.originalCompanyList)
							selectedIDs = selectedIDs + entity.ID.ToString() + ",";
					}
					System.Web.HttpContext.Current.Session["_companyPickerSelectedIDs"] = selectedIDs;
				} catch (Exception ex) {
					Logger.GetInstance.Log("Contact Picker : Load Grid : " + ex.ToString(), LogLevel.Severity_Low);
				}

				this.AddLookupColumns(true);
				return;
			} catch (Exception) {
				return;
			} finally {
				try {
					this.ASPxGridView1.EndUpdate();
				} catch {
				}
			}
		}

		/// <summary>
		/// EnableSession gives this static method access to the ASP.NET session, not the Act
		/// session; it returns "" when nothing was stored.
		/// </summary>
		[System.Web.Services.WebMethod(EnableSession = true)]
		public static string GetSelectedRecordIDs() {
			return System.Web.HttpContext.Current.Session["_companyPickerSelectedIDs"] as string ?? "";
		}

		private void SetupFieldDescriptors(CompanyList currentList) {
			// A null list is ignored, so callers may pass an empty selection.
			if (currentList == null) return;

			CompanyFieldDescriptor fieldDescriptor = (CompanyFieldDescriptor)this.objFramework.Companies.GetCompanyFieldDescriptor(
							 ContactEntity.FieldNames.Name,
							 FieldNameType.Default);

			// Clearing first leaves exactly two properties: the name field and "_id".
			currentList.FieldDescriptors.Clear();
			this.AddFieldDescriptor(currentList, fieldDescriptor);

			// The "_id" descriptor has a null field, so AddLookupColumns creates no visible column
			// for it.
			CustomActPropertyDescriptor idDescriptor = new CustomActPropertyDescriptor("_id", (MutableEntityFieldDescriptor)null, NonStandardFieldType.RecordId, typeof(Guid), typeof(Guid));
			currentList.FieldDescriptors.Add(idDescriptor);
		}

		private void AddFieldDescriptor(CompanyList currentList, MutableEntityFieldDescriptor fieldDescriptor) {
			CustomActPropertyDescriptor customPropertyDescriptor = new CustomActPropertyDescriptor(fieldDescriptor.DisplayName, fieldDescriptor, NonStandardFieldType.None, fieldDescriptor.PropertyType, fieldDescriptor.ComponentType);
			currentList.FieldDescriptors.Add(customPropertyDescriptor);
		}

		/// <summary>
		/// Columns for both grids come from the left grid's descriptors, so the two grids match.
		/// The right grid gets columns only when a selection exists.
		/// </summary>
		private void AddLookupColumns(bool addColumns = true) {
			if (this.cmpGridList == null) return;

			this.ASPxGridView1.Columns.Clear();
			this.ASPxGridView2.Columns.Clear();

			foreach (CustomActPropertyDescriptor customPropertyDescriptor in this.cmpGridList.FieldDescriptors) {
				if (customPropertyDescriptor.field == null) continue;

				// Assumes each non-null field is a DBFieldDescriptor; the column binds to
				// "Table.Column".
				DBFieldDescriptor dbFieldDescriptor = (DBFieldDescriptor)customPropertyDescriptor.field;
				GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
				gridViewDataColumn.Name = "";
				gridViewDataColumn.FieldName = dbFieldDescriptor.TableName + "." + dbFieldDescriptor.ColumnName;
				gridViewDataColumn.Visible = true;
				this.ASPxGridView1.Columns.Add(gridViewDataColumn);

				if (this.originalCompanyList == null) continue;

				// Add Selected ListColumn
				GridViewDataColumn gridViewDataColumn2 = new GridViewDataColumn();
				gridViewDataColumn2.Name = "";
				gridViewDataColumn2.FieldName = dbFieldDescriptor.TableName + "." + dbFieldDescriptor.ColumnName;
				gridViewDataColumn2.Visible = true;
				this.ASPxGridView2.Columns.Add(gridViewDataColumn2);
			}
		}
	}
}
