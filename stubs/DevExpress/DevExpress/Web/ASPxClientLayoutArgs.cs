// Stand-in for DevExpress.Web.ASPxClientLayoutArgs: a grid's layout as text, being saved (the handler stores LayoutData)
// or restored (the handler sets LayoutData).
using System;
namespace DevExpress.Web {
	public class ASPxClientLayoutArgs : EventArgs {
		public ASPxClientLayoutArgs(ClientLayoutMode layoutMode, string layoutData) { LayoutMode = layoutMode; LayoutData = layoutData; }
		public ClientLayoutMode LayoutMode { get; private set; }
		public string LayoutData { get; set; }
	}
	public delegate void ASPxClientLayoutHandler(object sender, ASPxClientLayoutArgs e);
}
