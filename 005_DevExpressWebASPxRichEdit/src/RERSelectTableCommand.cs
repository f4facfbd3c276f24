/*
 * Declares the select-whole-table entry, which RERSelectTableElementsCommand adds last. It sends
 * SelectTable, with a localized caption and tooltip, key T and the SelectTable image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	/// <summary>
	/// Like its three siblings, this class derives from RERDropDownCommandBase but overrides
	/// neither FillItems nor DefaultDropDownMode.
	/// </summary>
	public class RERSelectTableCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SelectTable; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableCommandDescription); } }
		protected override string DefaultAccessKey { get { return "T"; } }
		protected override string ImageName { get { return "SelectTable"; } }
		public RERSelectTableCommand() { }
		public RERSelectTableCommand(RibbonItemSize size) : base(size) { }
	}
}
