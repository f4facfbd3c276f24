// Stand-in for DevExpress.XtraGrid.Columns.GridColumn: a column of a view: the field it shows, its name, header text,
// whether and where it is shown, its width, its display format and editor, its sorting; grouping, summaries and filter
// options are kept as settings.
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Columns {
	public class GridColumn {
		string caption;
		bool visible = true;
		int visibleIndex = -1, width = 75;
		ColumnSortOrder sortOrder;
		DataGridViewColumn shown;
		public GridColumn() {
			DisplayFormat = new FormatInfo();
			AppearanceCell = new AppearanceObject();
			OptionsFilter = new OptionsColumnFilter();
			Summary = new GridColumnSummaryItemCollection();
		}
		internal ColumnView View { get; set; }
		internal DataGridViewColumn Shown { get { return shown; } }
		public string Name { get; set; } = "";
		public string FieldName { get; set; }
		public string FieldNameSortGroup { get; set; } = "";
		public string Caption {
			get { return caption; }
			set { caption = value; if (shown != null) shown.HeaderText = value; }
		}
		public bool Visible {
			get { return visible; }
			set { visible = value; if (shown != null) shown.Visible = value; }
		}
		public int VisibleIndex {
			get { return !visible ? -1 : shown != null ? shown.DisplayIndex : visibleIndex; }
			set {
				visibleIndex = value;
				if (value < 0) { Visible = false; return; }
				visible = true;
				if (shown != null) {
					shown.Visible = true;
					if (shown.DataGridView != null) shown.DisplayIndex = Math.Min(value, shown.DataGridView.Columns.Count - 1);
				}
			}
		}
		public int Width {
			get { return shown != null ? shown.Width : width; }
			set { width = value; if (shown != null) shown.Width = value; }
		}
		public int GroupIndex { get; set; } = -1;
		public int SortIndex { get; set; } = -1;
		public FormatInfo DisplayFormat { get; private set; }
		public AppearanceObject AppearanceCell { get; private set; }
		public RepositoryItem ColumnEdit { get; set; }
		public string ColumnEditName { get { return ColumnEdit == null ? "" : ColumnEdit.Name ?? ""; } set { } }
		/// <summary>The editor the column's cells use (its own, or none).</summary>
		public RepositoryItem RealColumnEdit { get { return ColumnEdit; } }
		public ColumnFilterMode FilterMode { get; set; }
		public UnboundColumnType UnboundType { get; set; }
		public OptionsColumnFilter OptionsFilter { get; private set; }
		public GridColumnSummaryItemCollection Summary { get; private set; }
		public ColumnSortMode SortMode { get; set; }
		public ColumnSortOrder SortOrder {
			get { return sortOrder; }
			set { sortOrder = value; if (View != null && View.GridControl != null) View.Sort(this); }
		}
		internal DataGridViewColumn CreateGridColumn(Type type) {
			shown = type == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			shown.Name = string.IsNullOrEmpty(Name) ? FieldName : Name;
			shown.DataPropertyName = FieldName;
			shown.HeaderText = Caption;
			shown.Visible = visible;
			if (View is DevExpress.XtraGrid.Views.Grid.GridView && !((DevExpress.XtraGrid.Views.Grid.GridView)View).OptionsView.ColumnAutoWidth) shown.Width = width;
			else shown.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			return shown;
		}
	}
}
