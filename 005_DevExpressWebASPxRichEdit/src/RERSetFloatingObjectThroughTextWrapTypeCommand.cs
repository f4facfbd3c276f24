/*
 * Builds the toggle that sends the through wrap command for a floating object, with a localized
 * caption and tooltip and access key TH.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectThroughTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectThroughTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectThroughTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectThroughTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "TH"; } }
        /// <summary>
        /// Looked up as TextWrapThrough for the small image and TextWrapThroughLarge for the large
        /// one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapThrough"; } }
        public RERSetFloatingObjectThroughTextWrapTypeCommand() { }
        public RERSetFloatingObjectThroughTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
