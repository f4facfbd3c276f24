/*
 * Builds the toggle that sends the top-and-bottom wrap command for a floating object, with a
 * localized caption and tooltip and access key TB.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectTopAndBottomTextWrapTypeCommand : RERDropDownToggleCommandBase {
        /// <summary>
        /// Its integer value becomes the toggle's name unless Name is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectTopAndBottomTextWrapType; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopAndBottomTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopAndBottomTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "TB"; } }
        /// <summary>
        /// Looked up as TextWrapTopAndBottom for the small image and TextWrapTopAndBottomLarge for
        /// the large one.
        /// </summary>
        protected override string ImageName { get { return "TextWrapTopAndBottom"; } }
        public RERSetFloatingObjectTopAndBottomTextWrapTypeCommand() { }
        public RERSetFloatingObjectTopAndBottomTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
