/*
 * Builds the toggle that sends the tight wrap command for a floating object, with a localized
 * caption and tooltip and access key T.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectTightTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectTightTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTightTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTightTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "T"; } }
        /// <summary>
        /// Looked up as TextWrapTight for the small image and TextWrapTightLarge for the large one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapTight"; } }
        public RERSetFloatingObjectTightTextWrapTypeCommand() { }
        public RERSetFloatingObjectTightTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
