/*
 * Builds a combo box item bound to the client command that changes table border width. It has
 * localized text and six fixed thickness entries as its default items.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.ASPxRichEdit.Localization;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERChangeCurrentBorderRepositoryItemLineThicknessCommand : RERComboBoxCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeTableBorderWidthRepositoryItem; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderLineThickness); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderLineThicknessDescription); } }
		protected override string DefaultAccessKey { get { return "W"; } }
		public RERChangeCurrentBorderRepositoryItemLineThicknessCommand() { }
		protected override DevExpress.Web.ListEditItemCollection DefaultItems {
			get {
				// Same rule as the line-style item: the list is built afresh only when Items is
				// null or empty, and null is returned otherwise.
				if (Items == null || Items.Count == 0)
					return GetItems();
				return null;
			}
		}
		protected ListEditItemCollection GetItems() {
			// Each value is the point caption times 20, for example 0.75 pt gives 15 and 1.5 pt
			// gives 30, so values rise in step with the captions.
			return new ListEditItemCollection() {
				{ "0.25 pt", 5 }, { "0.5 pt", 10 }, { "0.75 pt", 15 }, { "1 pt", 20 }, { "1.5 pt", 30 }, { "2 pt", 40 } };
		}
	}
}
