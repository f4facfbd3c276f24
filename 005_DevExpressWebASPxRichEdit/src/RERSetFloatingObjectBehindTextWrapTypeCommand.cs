/*
 * Builds the toggle that sends the behind-text wrap command for a floating object, with a
 * localized caption and tooltip and access key BT.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectBehindTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectBehindTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectBehindTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectBehindTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "BT"; } }
        /// <summary>
        /// Looked up as TextWrapBehind for the small image and TextWrapBehindLarge for the large
        /// one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapBehind"; } }
        public RERSetFloatingObjectBehindTextWrapTypeCommand() { }
        public RERSetFloatingObjectBehindTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
