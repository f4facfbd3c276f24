// Stand-in for DevExpress.Web.TabPageCollection: the tab pages of an ASPxPageControl (its TabPage children), found by
// position or name; adding one adds it to the control.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
namespace DevExpress.Web {
	public class TabPageCollection : IEnumerable<TabPage> {
		readonly Control owner;
		public TabPageCollection(Control owner) { this.owner = owner; }
		List<TabPage> Pages { get { return owner.Controls.OfType<TabPage>().ToList(); } }
		public int Count { get { return Pages.Count; } }
		public TabPage this[int index] { get { return Pages[index]; } }
		public void Add(TabPage page) { owner.Controls.Add(page); }
		/// <summary>The page of that name, else null.</summary>
		public TabPage FindByName(string name) { return Pages.FirstOrDefault(p => p.Name == name); }
		public IEnumerator<TabPage> GetEnumerator() { return Pages.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
