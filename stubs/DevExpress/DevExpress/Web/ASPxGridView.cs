// Stand-in for DevExpress.Web.ASPxGridView: a data grid: its columns (given, or one per field of the rows when
// AutoGenerateColumns), the rows as an HTML table (a page at a time in ShowPager mode, narrowed by the search text,
// sorted by a sorted column), each cell's text from CustomUnboundColumnData / CustomColumnDisplayText and the column's
// format; a click focuses a row (posted back). The page's script gets an object named ClientInstanceName with
// PerformCallback(text) (raises CustomCallback, then the grid is drawn again and its JSProperties handed over),
// GetFocusedRowIndex(), DeleteRow(i) (raises RowDeleting), AddNewRow() and UpdateEdit() (in Batch editing the cells are
// inputs; changed rows raise RowUpdating, a filled new row RowInserting), CancelEdit() and GotoPage(n).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using DevExpress.Data;
using DevExpress.Web.Data;
namespace DevExpress.Web {
	[ParseChildren(true), PersistChildren(false)]
	public class ASPxGridView : ASPxGridBase, ICallbackEventHandler, IPostBackEventHandler, IPostBackDataHandler {
		string callbackResult;
		NameValueCollection posted;
		public ASPxGridView() { Columns = new GridViewColumnCollection(this); }
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridViewColumnCollection Columns { get; private set; }
		public IList<GridViewDataColumn> DataColumns { get { return Columns.OfType<GridViewDataColumn>().ToList(); } }
		public bool AutoGenerateColumns { get; set; } = true;
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewSettings Settings { get; } = new ASPxGridViewSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewBehaviorSettings SettingsBehavior { get; } = new ASPxGridViewBehaviorSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewDetailSettings SettingsDetail { get; } = new ASPxGridViewDetailSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewEditingSettings SettingsEditing { get; } = new ASPxGridViewEditingSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewPagerSettings SettingsPager { get; } = new ASPxGridViewPagerSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewSearchPanelSettings SettingsSearchPanel { get; } = new ASPxGridViewSearchPanelSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewResizingSettings SettingsResizing { get; } = new ASPxGridViewResizingSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public ASPxGridViewExportSettings SettingsExport { get; } = new ASPxGridViewExportSettings();
		[PersistenceMode(PersistenceMode.InnerProperty)] public GridViewClientSideEvents ClientSideEvents { get; } = new GridViewClientSideEvents();
		public bool FilterEnabled { get; set; } = true;
		/// <summary>A filter in the vendor's criteria language; kept, not applied here.</summary>
		public string FilterExpression { get; set; } = "";
		/// <summary>Only rows with a cell containing this text (any case) are shown.</summary>
		public string SearchPanelFilter { get { return (string)ViewState["SearchPanelFilter"] ?? ""; } set { ViewState["SearchPanelFilter"] = value; } }
		public int GroupCount { get { return DataColumns.Count(c => c.GroupIndex >= 0); } }
		public int PageIndex { get { return (int?)ViewState["PageIndex"] ?? 0; } set { ViewState["PageIndex"] = value; } }
		public bool IsNewRowEditing { get { return (bool?)ViewState["IsNewRowEditing"] ?? false; } private set { ViewState["IsNewRowEditing"] = value; } }

		public event ASPxGridViewCustomCallbackEventHandler CustomCallback;
		public event ASPxGridViewColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event ASPxGridViewColumnDataEventHandler CustomUnboundColumnData;
		public event ASPxGridViewEditorEventHandler CellEditorInitialize;
		public event ASPxDataDeletingEventHandler RowDeleting;
		public event ASPxDataUpdatingEventHandler RowUpdating;
		public event ASPxDataInsertingEventHandler RowInserting;
		public event ASPxClientLayoutHandler ClientLayout;
		public event EventHandler FocusedRowChanged;
		public event EventHandler SelectionChanged;

		public void AddNewRow() { IsNewRowEditing = true; }
		public void CancelEdit() { IsNewRowEditing = false; }

		protected override void OnRowsBound() {
			if (AutoGenerateColumns && Columns.Count == 0)
				foreach (PropertyDescriptor field in Fields) Columns.Add(new GridViewDataColumn(field.Name, field.DisplayName));
			GridViewDataColumn sorted = DataColumns.FirstOrDefault(c => c.SortOrder != ColumnSortOrder.None);
			if (sorted != null) {
				List<object> ordered = Rows.Select((row, i) => new { row, i }).OrderBy(x => CellValue(sorted, x.row, x.i) as IComparable, Comparer<IComparable>.Create(CompareValues)).Select(x => x.row).ToList();
				if (sorted.SortOrder == ColumnSortOrder.Descending) ordered.Reverse();
				Rows.Clear();
				foreach (object row in ordered) Rows.Add(row);
			}
		}
		static int CompareValues(IComparable a, IComparable b) {
			if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
			try { return a.CompareTo(b); } catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
		}

		/// <summary>A cell's value: the row's field, or what CustomUnboundColumnData gives for an unbound column.</summary>
		public object CellValue(GridViewDataColumn column, object row, int rowIndex) {
			if (column.UnboundType == UnboundColumnType.Bound || CustomUnboundColumnData == null) return GetFieldValue(row, column.FieldName);
			var e = new ASPxGridViewColumnDataEventArgs(column, rowIndex, name => GetFieldValue(row, name));
			CustomUnboundColumnData(this, e);
			return e.Value;
		}
		/// <summary>A cell's text as the grid shows it.</summary>
		public string CellText(GridViewDataColumn column, object row, int rowIndex) {
			object value = CellValue(column, row, rowIndex);
			var e = new ASPxGridViewColumnDisplayTextEventArgs(column, rowIndex, value, column.PropertiesEdit.Format(value));
			CustomColumnDisplayText?.Invoke(this, e);
			return e.DisplayText;
		}
		public List<GridViewDataColumn> VisibleDataColumns { get { return DataColumns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList(); } }
		/// <summary>The indexes of the rows the search text leaves.</summary>
		public List<int> FilteredRowIndexes() {
			string search = SearchPanelFilter;
			List<GridViewDataColumn> columns = VisibleDataColumns;
			return Enumerable.Range(0, Rows.Count).Where(i => string.IsNullOrEmpty(search) ||
				columns.Any(c => (CellText(c, Rows[i], i) ?? "").IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0)).ToList();
		}
		protected override IEnumerable<string[]> ExportRows() {
			List<GridViewDataColumn> columns = VisibleDataColumns;
			yield return columns.Select(c => c.Caption ?? c.FieldName).ToArray();
			foreach (int i in FilteredRowIndexes()) yield return columns.Select(c => CellText(c, Rows[i], i)).ToArray();
		}

		/// <summary>The layout as text: each column's name or field, visibility and place.</summary>
		public string SaveClientLayout() {
			return string.Join(";", Columns.Select(c => (c.Name ?? "") + "|" + ((c as GridViewDataColumn)?.FieldName ?? "") + "|" + (c.Visible ? 1 : 0) + "|" + c.VisibleIndex));
		}
		public void LoadClientLayout(string layoutData) {
			if (string.IsNullOrEmpty(layoutData)) return;
			foreach (string part in layoutData.Split(';')) {
				string[] f = part.Split('|');
				if (f.Length < 4) continue;
				GridViewColumn column = Columns.FirstOrDefault(c => (c.Name ?? "") == f[0] && ((c as GridViewDataColumn)?.FieldName ?? "") == f[1]);
				if (column == null) continue;
				column.Visible = f[2] == "1";
				column.VisibleIndex = int.Parse(f[3], CultureInfo.InvariantCulture);
			}
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (ClientLayout != null) {
				var args = new ASPxClientLayoutArgs(ClientLayoutMode.Loading, null);
				ClientLayout(this, args);
				LoadClientLayout(args.LayoutData);
			}
		}

		OrderedDictionary RowValues(int rowIndex) {
			var values = new OrderedDictionary();
			foreach (GridViewDataColumn column in DataColumns) if (!string.IsNullOrEmpty(column.FieldName) && !values.Contains(column.FieldName)) values.Add(column.FieldName, CellValue(column, Rows[rowIndex], rowIndex));
			return values;
		}
		OrderedDictionary Key(int rowIndex) { var keys = new OrderedDictionary(); keys.Add(KeyFieldName, GetRowKey(rowIndex)); return keys; }
		string InputName(int rowIndex, GridViewDataColumn column) { return UniqueID + "$r" + rowIndex + "c" + Columns.IndexOf(column); }
		bool Editable(GridViewDataColumn column) { return SettingsEditing.Mode == GridViewEditingMode.Batch && !column.ReadOnly && column.UnboundType == UnboundColumnType.Bound; }

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) {
			string[] parts = (eventArgument ?? "").Split(new[] { ':' }, 2);
			int index;
			switch (parts[0]) {
				case "Delete":
					if (int.TryParse(parts[1], out index) && index >= 0 && index < Rows.Count) RowDeleting?.Invoke(this, new ASPxDataDeletingEventArgs(Key(index), RowValues(index)));
					break;
				case "Page": if (int.TryParse(parts[1], out index)) PageIndex = index; break;
				case "AddNew": AddNewRow(); break;
				case "Cancel": CancelEdit(); break;
				case "Update":
					if (posted == null) break;
					for (int i = 0; i < Rows.Count; i++) {
						OrderedDictionary oldValues = RowValues(i), newValues = new OrderedDictionary();
						bool changed = false;
						foreach (GridViewDataColumn column in DataColumns.Where(Editable)) {
							string text = posted[InputName(i, column)];
							if (text == null) continue;
							newValues[column.FieldName] = text;
							changed |= text != column.PropertiesEdit.Format(oldValues[column.FieldName]);
						}
						if (changed) RowUpdating?.Invoke(this, new ASPxDataUpdatingEventArgs(Key(i), oldValues, newValues));
					}
					if (IsNewRowEditing) {
						var values = new OrderedDictionary();
						foreach (GridViewDataColumn column in DataColumns.Where(c => !c.ReadOnly)) values[column.FieldName] = posted[InputName(-1, column)];
						if (values.Values.Cast<object>().Any(v => !string.IsNullOrEmpty(v as string))) RowInserting?.Invoke(this, new ASPxDataInsertingEventArgs(values));
						IsNewRowEditing = false;
					}
					break;
			}
		}
		protected override void OnPreRender(EventArgs e) {
			Page.RegisterRequiresPostBack(this);
			base.OnPreRender(e);
			if (ClientLayout != null) ClientLayout(this, new ASPxClientLayoutArgs(ClientLayoutMode.Saving, SaveClientLayout()));
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			posted = postCollection;
			int index;
			if (!int.TryParse(postCollection[UniqueID + "$focused"], out index) || index == FocusedRowIndex) return false;
			FocusedRowIndex = index;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() {
			FocusedRowChanged?.Invoke(this, EventArgs.Empty);
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) {
			CustomCallback?.Invoke(this, new ASPxGridViewCustomCallbackEventArgs(eventArgument));
			if (Rows.Count == 0 && DataSource != null) DataBind();
			var html = new StringWriter();
			RenderTable(new HtmlTextWriter(html));
			callbackResult = new JavaScriptSerializer().Serialize(new { html = html.ToString(), properties = JSProperties });
		}
		string ICallbackEventHandler.GetCallbackResult() { return callbackResult ?? ""; }

		string Name { get { return string.IsNullOrEmpty(ClientInstanceName) ? ClientID : ClientInstanceName; } }
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<div id=\"" + ClientID + "\">");
			RenderTable(writer);
			writer.Write("</div>");
			string post = Page.ClientScript.GetPostBackEventReference(this, "ARG").Replace("'ARG'", "a");
			string callback = Page.ClientScript.GetCallbackEventReference(this, "arg", "function (r) { var o = JSON.parse(r); document.getElementById('" + ClientID + "').innerHTML = o.html; for (var k in o.properties) g[k] = o.properties[k]; if (g.EndCallback) g.EndCallback(g); }", "null");
			var script = new StringBuilder("<script type=\"text/javascript\">var " + Name + " = (function () { var g = {");
			script.Append(" PerformCallback: function (arg) { " + callback + "; },");
			script.Append(" GetFocusedRowIndex: function () { return parseInt(document.getElementsByName('" + UniqueID + "$focused')[0].value, 10); },");
			script.Append(" FocusRow: function (i) { document.getElementsByName('" + UniqueID + "$focused')[0].value = i; },");
			foreach (string command in new[] { "Delete", "Page" })
				script.Append(" " + (command == "Delete" ? "DeleteRow" : "GotoPage") + ": function (i) { var a = '" + command + ":' + i; " + post + "; },");
			foreach (string command in new[] { "AddNew", "Update", "Cancel" })
				script.Append(" " + (command == "AddNew" ? "AddNewRow" : command == "Update" ? "UpdateEdit" : "CancelEdit") + ": function () { var a = '" + command + "'; " + post + "; },");
			script.Append(" RowDblClick: " + (string.IsNullOrEmpty(ClientSideEvents.RowDblClick) ? "null" : ClientSideEvents.RowDblClick));
			script.Append(" }; return g; })();");
			foreach (KeyValuePair<string, object> property in JSProperties) script.Append(Name + "['" + HttpUtility.JavaScriptStringEncode(property.Key) + "'] = " + new JavaScriptSerializer().Serialize(property.Value) + ";");
			writer.Write(script.Append("</script>").ToString());
		}
		void RenderTable(HtmlTextWriter writer) {
			List<GridViewDataColumn> columns = VisibleDataColumns;
			List<int> shown = FilteredRowIndexes();
			int pageCount = 1;
			if (SettingsPager.Mode == GridViewPagerMode.ShowPager && SettingsPager.PageSize > 0) {
				pageCount = Math.Max(1, (shown.Count + SettingsPager.PageSize - 1) / SettingsPager.PageSize);
				int page = Math.Min(PageIndex, pageCount - 1);
				shown = shown.Skip(page * SettingsPager.PageSize).Take(SettingsPager.PageSize).ToList();
			}
			writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "$focused\" value=\"" + FocusedRowIndex + "\"/>");
			writer.Write("<table class=\"dxgvTable\"><tr>");
			foreach (GridViewDataColumn column in columns) writer.Write("<th>" + HttpUtility.HtmlEncode(column.Caption ?? column.FieldName) + "</th>");
			writer.Write("</tr>");
			foreach (int i in shown) {
				writer.Write("<tr" + (i == FocusedRowIndex ? " class=\"dxgvFocusedRow\"" : "") + " onclick=\"" + Name + ".FocusRow(" + i + ")\" ondblclick=\"if (" + Name + ".RowDblClick) " + Name + ".RowDblClick(" + Name + ", { visibleIndex: " + i + " })\">");
				foreach (GridViewDataColumn column in columns) {
					string text = CellText(column, Rows[i], i) ?? "";
					writer.Write(Editable(column) ? "<td><input type=\"text\" name=\"" + InputName(i, column) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\"/></td>" : "<td>" + HttpUtility.HtmlEncode(text) + "</td>");
				}
				writer.Write("</tr>");
			}
			if (IsNewRowEditing) {
				writer.Write("<tr class=\"dxgvEditingRow\">");
				foreach (GridViewDataColumn column in columns) writer.Write(column.ReadOnly ? "<td></td>" : "<td><input type=\"text\" name=\"" + InputName(-1, column) + "\"/></td>");
				writer.Write("</tr>");
			}
			writer.Write("</table>");
			if (pageCount > 1) {
				writer.Write("<div class=\"dxgvPager\">");
				for (int p = 0; p < pageCount; p++) writer.Write(p == PageIndex ? "<b>" + (p + 1) + "</b> " : "<a href=\"javascript:" + Name + ".GotoPage(" + p + ")\">" + (p + 1) + "</a> ");
				writer.Write("</div>");
			}
		}
	}
}
