// Stand-in for DevExpress.XtraGrid.GridControl: a grid (a DataGridView inside the control) that shows its data source through its main view.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid {
	public class GridControl : Control, ISupportInitialize {
		readonly DataGridView grid = new DataGridView {
			Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window
		};
		object dataSource;
		BaseView mainView;
		int updates;
		public GridControl() {
			ViewCollection = new BaseViewCollection();
			Controls.Add(grid);
		}
		internal DataGridView Grid { get { return grid; } }
		public BaseViewCollection ViewCollection { get; private set; }
		public BaseView MainView { get { return mainView; } set { mainView = value; Bind(); } }
		public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
		public IDXMenuManager MenuManager { get; set; }
		public void BeginUpdate() { updates++; }
		public void EndUpdate() {
			if (updates > 0) updates--;
			Bind();
		}
		public void RefreshDataSource() { Bind(); }
		void Bind() {
			if (updates == 0 && mainView != null && mainView.GridControl == this) mainView.Bind();
		}
		void ISupportInitialize.BeginInit() { BeginUpdate(); }
		void ISupportInitialize.EndInit() { EndUpdate(); }
	}
}
