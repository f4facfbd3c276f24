/*
 * Declares the button that sends InsertTableColumnToTheRight. It mirrors the left-insert command,
 * with access key R and the InsertTableColumnsToTheRight image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit
{
	public class RERInsertTableColumnToTheRightCommand : RERButtonCommandBase
	{
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.InsertTableColumnToTheRight; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableColumnToTheRightCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableColumnToTheRightCommandDescription); } }
		/// <summary>
		/// R pairs with L on the left-insert button. The delete-rows and select-row commands use
		/// the same letter.
		/// </summary>
		protected override string DefaultAccessKey { get { return "R"; } }
		protected override string ImageName { get { return "InsertTableColumnsToTheRight"; } }
		
		public RERInsertTableColumnToTheRightCommand() { }
		public RERInsertTableColumnToTheRightCommand(RibbonItemSize size) : base(size) { }
	}
}
