using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.Web.ASPxRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERSetFloatingObjectInlineTextWrapTypeCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectInlineTextWrapType; } }
        /// <summary>
        /// Caption and tooltip both read the LayoutOptions_Inline string from the ASPxRichEdit
        /// localizer, so they are identical. The other wrap toggles use separate caption and
        /// description strings.
        /// </summary>
        protected override string DefaultText { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.LayoutOptions_Inline); } }
        protected override string DefaultToolTip { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.LayoutOptions_Inline); } }
        protected override string DefaultAccessKey { get { return "I"; } }
        /// <summary>
        /// Looked up as TextWrapInline and TextWrapInlineLarge.
        /// </summary>
        protected override string ImageName { get { return "TextWrapInline"; } }
        public RERSetFloatingObjectInlineTextWrapTypeCommand() { }
        public RERSetFloatingObjectInlineTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
    }
}
