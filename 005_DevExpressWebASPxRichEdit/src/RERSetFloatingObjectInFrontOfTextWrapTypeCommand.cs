/*
 * Builds the toggle that sends the in-front-of-text wrap command for a floating object, with a
 * localized caption and tooltip and access key IF.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectInFrontOfTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectInFrontOfTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectInFrontOfTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectInFrontOfTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "IF"; } }
        /// <summary>
        /// Looked up as TextWrapInFrontOfText for the small image and TextWrapInFrontOfTextLarge
        /// for the large one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapInFrontOfText"; } }
        public RERSetFloatingObjectInFrontOfTextWrapTypeCommand() { }
        public RERSetFloatingObjectInFrontOfTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
