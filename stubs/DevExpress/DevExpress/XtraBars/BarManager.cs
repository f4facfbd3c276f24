// Stand-in for DevExpress.XtraBars.BarManager: the bars, items and editors of a form or control; at the end of its
// initialisation each bar is shown as a strip in the dock control on its side.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraBars {
	public class BarManager : Component, ISupportInitialize {
		public BarManager() {
			Bars = new Bars();
			DockControls = new List<BarDockControl>();
			Items = new BarItems();
			RepositoryItems = new RepositoryItemCollection();
		}
		public BarManager(IContainer container) : this() { container.Add(this); }
		public Bars Bars { get; private set; }
		public List<BarDockControl> DockControls { get; private set; }
		public BarItems Items { get; private set; }
		public RepositoryItemCollection RepositoryItems { get; private set; }
		public Control Form { get; set; }
		public Bar MainMenu { get; set; }
		public Bar StatusBar { get; set; }
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool AllowShowToolbarsPopup { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() {
			foreach (BarItem item in Items) item.Manager = this;
			foreach (BarDockControl dock in DockControls) {
				dock.Controls.Clear();
				List<Bar> bars = Bars.Where(bar => bar.DockStyle.ToString() == dock.Dock.ToString()).ToList();
				foreach (Bar bar in bars) {
					ToolStrip strip = bar.CreateStrip();
					dock.Controls.Add(strip);
					dock.Height = strip.PreferredSize.Height + 2;
				}
				if (bars.Count == 0 && (dock.Dock == DockStyle.Left || dock.Dock == DockStyle.Right)) dock.Width = 0;
			}
		}
	}
}
