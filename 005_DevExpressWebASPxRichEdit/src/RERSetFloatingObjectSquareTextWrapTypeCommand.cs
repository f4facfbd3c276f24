/*
 * Builds the toggle that sends the square wrap command for a floating object, with a localized
 * caption and tooltip and access key S.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectSquareTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectSquareTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectSquareTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectSquareTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "S"; } }
        /// <summary>
        /// Looked up as TextWrapSquare for the small image and TextWrapSquareLarge for the large
        /// one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapSquare"; } }
        public RERSetFloatingObjectSquareTextWrapTypeCommand() { }
        public RERSetFloatingObjectSquareTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
