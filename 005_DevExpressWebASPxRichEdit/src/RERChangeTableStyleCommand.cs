/*
 * Declares the table style gallery bound to the client command that applies a table style, with a
 * localized caption, an access key and preset image sizes. It declares no constructors, so only
 * the implicit parameterless one exists.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERChangeTableStyleCommand : RERGalleryBarCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ApplyTableStyle; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_InsertTableTabTableStyleName); } }
		/// <summary>
		/// Height uses the table-specific preset, while width uses the general preset style width.
		/// </summary>
		protected override int DefaultImageHeight { get { return RichEditPresetStylesHelper.PresetTableStyleItemHeight; } }
		protected override int DefaultImageWidth { get { return RichEditPresetStylesHelper.PresetStyleItemWidth; } }
		protected override string DefaultAccessKey { get { return "S"; } }
	}
}
