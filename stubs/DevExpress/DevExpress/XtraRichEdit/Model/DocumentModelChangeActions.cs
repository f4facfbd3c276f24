// Stand-in for the rich-edit model's DocumentModelChangeActions: what a model change asks the views to redo.
using System;
namespace DevExpress.XtraRichEdit.Model {
	[Flags]
	public enum DocumentModelChangeActions { None = 0, Redraw = 1, ResetPrimaryLayout = 2 }
}
