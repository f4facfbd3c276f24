// Stand-in for DevExpress.XtraLayout.LayoutControl: a panel that lays its items out one under another (caption, then control), and saves and restores that layout (order, captions, visibility) as XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraLayout.Utils;
namespace DevExpress.XtraLayout {
	public class LayoutControl : Panel {
		public LayoutControl() {
			AutoScroll = true;
			Items = new ReadOnlyItemCollection();
		}
		public ReadOnlyItemCollection Items { get; private set; }
		/// <summary>The root group; items not put in another group stand in it.</summary>
		public LayoutControlGroup Root { get; set; } = new LayoutControlGroup();
		public bool AllowCustomization { get; set; } = true;
		public LayoutSerializationOptions OptionsSerialization { get; } = new LayoutSerializationOptions();
		public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
		internal void AddItem(BaseLayoutItem item) {
			item.Owner = this;
			Items.Add(item);
		}
		public void SaveLayoutToXml(string xmlFile) {
			new XElement("Layout", Items.Select(item => new XElement("Item",
				new XAttribute("Name", item.Name ?? ""), new XAttribute("Text", item.Text ?? ""), new XAttribute("Visibility", item.Visibility)))).Save(xmlFile);
		}
		// Items named in the file take its order, caption and visibility; the others follow in their own order.
		public void RestoreLayoutFromXml(string xmlFile) {
			List<BaseLayoutItem> ordered = new List<BaseLayoutItem>();
			foreach (XElement element in XDocument.Load(xmlFile).Root.Elements("Item")) {
				BaseLayoutItem item = Items.FirstOrDefault(i => i.Name == (string)element.Attribute("Name"));
				if (item == null || ordered.Contains(item)) continue;
				item.Text = (string)element.Attribute("Text");
				item.Visibility = (LayoutVisibility)Enum.Parse(typeof(LayoutVisibility), (string)element.Attribute("Visibility"));
				ordered.Add(item);
			}
			ordered.AddRange(Items.Except(ordered).ToList());
			Items.Clear();
			Items.AddRange(ordered);
			ArrangeItems();
		}
		internal void ArrangeItems() {
			SuspendLayout();
			int y = 6;
			foreach (LayoutControlItem item in Items.OfType<LayoutControlItem>()) {
				Control control = item.Control;
				if (control == null) continue;
				if (item.Visibility == LayoutVisibility.Never) {
					Controls.Remove(item.Label);
					Controls.Remove(control);
					continue;
				}
				item.Label.Text = item.Text;
				item.Label.SetBounds(6, y + 3, 110, 16);
				control.SetBounds(120, y, Math.Max(60, ClientSize.Width - 126), control.Height);
				control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				Controls.Add(item.Label);
				Controls.Add(control);
				y += Math.Max(control.Height, 20) + 6;
			}
			ResumeLayout();
		}
	}
}
