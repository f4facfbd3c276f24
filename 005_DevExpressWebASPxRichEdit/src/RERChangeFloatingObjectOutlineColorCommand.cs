/*
 * Builds the ribbon color item that sends the change-outline-color client command for floating
 * objects. Besides the localized caption, tooltip, access key and image name, it gives the color
 * base class the caption and value of its automatic-color entry.
 */
using System.Drawing;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERChangeFloatingObjectOutlineColorCommand : RERColorCommandBase {
        protected override bool ShowText { get { return true; } }
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeFloatingObjectOutlineColor; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectOutlineColor); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectOutlineColorDescription); } }
        protected override string DefaultAccessKey { get { return "SA"; } }
        protected override string ImageName { get { return "FloatingObjectOutlineColor"; } }
        /// <summary>
        /// Reuses the text color picker's Automatic string from the extensions localizer, not a
        /// floating-object string.
        /// </summary>
        protected override string DefaultAutomaticColorItemCaption { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.TextColorPicker_Automatic); } }
        /// <summary>
        /// Color.Transparent is converted by ColorTranslator.ToOle to an OLE color integer and
        /// written as decimal text. The OLE form holds only red, green and blue.
        /// </summary>
        protected override string DefaultAutomaticColorItemValue { get { return ColorTranslator.ToOle(Color.Transparent).ToString(); } }
        public RERChangeFloatingObjectOutlineColorCommand() { }
        public RERChangeFloatingObjectOutlineColorCommand(RibbonItemSize size) : base(size) { }
    }
}
