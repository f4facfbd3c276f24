// Stand-in for DevExpress.XtraBars.Bar: a toolbar (or the main menu, or the status bar) of a bar manager: its links,
// where it docks and its options.
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class Bar {
		public Bar() {
			LinksPersistInfo = new LinksInfo();
			OptionsBar = new OptionsBar();
		}
		public string BarName { get; set; }
		public string Text { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public LinksInfo LinksPersistInfo { get; private set; }
		public OptionsBar OptionsBar { get; private set; }
		// The strip that shows the bar's links.
		internal ToolStrip CreateStrip() {
			ToolStrip strip = DockStyle == BarDockStyle.Bottom ? new StatusStrip { SizingGrip = false } : new ToolStrip();
			strip.Dock = System.Windows.Forms.DockStyle.Fill;
			strip.GripStyle = ToolStripGripStyle.Hidden;
			strip.Text = Text;
			foreach (LinkPersistInfo link in LinksPersistInfo) {
				if (link.BeginGroup) strip.Items.Add(new ToolStripSeparator());
				strip.Items.Add(link.Item.CreateStripItem());
			}
			return strip;
		}
	}
}
