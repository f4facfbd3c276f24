/*
 * Builds the ribbon drop-down that lists the text-wrap choices for floating objects. Like the
 * alignment drop-down, it has no command of its own and turns DropDownMode off. Its FillItems,
 * called from the base constructor, adds seven wrap toggles in display order (inline, square,
 * tight, through, top and bottom, behind, in front). It then adds the layout-options item, which
 * begins a group.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERChangeFloatingObjectTextWrapTypeCommand : RERDropDownCommandBase {
        /// <summary>
        /// None gives this drop-down the same fallback name as the alignment drop-down when no Name
        /// is set.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectTextWrapType); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectTextWrapTypeDescription); } }
        protected override string DefaultAccessKey { get { return "TW"; } }
        protected override string ImageName { get { return "FloatingObjectTextWrapType"; } }
        protected override bool DefaultDropDownMode { get { return false; } }
        public RERChangeFloatingObjectTextWrapTypeCommand() { }
        public RERChangeFloatingObjectTextWrapTypeCommand(RibbonItemSize size) : base(size) { }
        /// <summary>
        /// Each call creates new instances, so every drop-down owns its own item objects. The
        /// layout-options item here is a separate object from the one in the alignment drop-down.
        /// </summary>
        protected override void FillItems() {
            Items.Add(new RERSetFloatingObjectInlineTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectSquareTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectTightTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectThroughTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectTopAndBottomTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectBehindTextWrapTypeCommand());
            Items.Add(new RERSetFloatingObjectInFrontOfTextWrapTypeCommand());
            Items.Add(new RERShowLayoutOptionsFormCommand());
        }
    }
}
