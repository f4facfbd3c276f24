/*
 * Declares a plain ribbon button that sends InsertTableColumnToTheLeft, with a localized caption
 * and tooltip, access key L and the InsertTableColumnsToTheLeft image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit
{
	public class RERInsertTableColumnToTheLeftCommand : RERButtonCommandBase
	{
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.InsertTableColumnToTheLeft; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableColumnToTheLeftCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableColumnToTheLeftCommandDescription); } }
		protected override string DefaultAccessKey { get { return "L"; } }
		/// <summary>
		/// The image name uses the plural Columns, while the command and string ids use the
		/// singular Column, so each must be spelled as it stands.
		/// </summary>
		protected override string ImageName { get { return "InsertTableColumnsToTheLeft"; } }
		
		public RERInsertTableColumnToTheLeftCommand() { }
		public RERInsertTableColumnToTheLeftCommand(RibbonItemSize size) : base(size) { }
	}
}
