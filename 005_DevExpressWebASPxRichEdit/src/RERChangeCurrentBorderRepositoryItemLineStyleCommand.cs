/*
 * Builds a combo box item bound to the client command that changes the table border line style. It
 * has localized text and a fixed list of five style entries that serve as its default items.
 */
using System;
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.ASPxRichEdit.Localization;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERChangeCurrentBorderRepositoryItemLineStyleCommand : RERComboBoxCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeTableBorderStyleRepositoryItem; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderLineStyle); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderLineStyleDescription); } }
		protected override string DefaultAccessKey { get { return "L"; } }
		public RERChangeCurrentBorderRepositoryItemLineStyleCommand() { }
		protected override DevExpress.Web.ListEditItemCollection DefaultItems {
			get {
				// Default entries are supplied only while the item has no items of its own; once
				// Items holds anything, null is returned. Each call that does supply them builds a
				// new collection.
				if (Items == null || Items.Count == 0)
					return GetItems();
				return null;
			}
		}
		protected ListEditItemCollection GetItems() {
			// List order sets the display order, not the values: Double is paired with 3 yet
			// listed last, and no entry uses 2.
			return new ListEditItemCollection() {
				{ "None", 0 },
				{ "Single", 1 },
				{ "Dotted", 4 },
				{ "Dashed", 5 },
				{ "Double", 3 } };
		}
	}
}
