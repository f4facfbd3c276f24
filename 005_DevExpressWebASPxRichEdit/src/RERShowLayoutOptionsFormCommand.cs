/*
 * Builds the toggle that sends the show-layout-options-form command, with a localized caption and
 * tooltip, access key L and image base name FloatingObjectLayoutOptions.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERShowLayoutOptionsFormCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.ShowLayoutOptionsForm; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_FloatingObjectShowLayoutOptionsForm); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_FloatingObjectShowLayoutOptionsFormDescription); } }
        protected override string DefaultAccessKey { get { return "L"; } }
        protected override string ImageName { get { return "FloatingObjectLayoutOptions"; } }
        /// <summary>
        /// Both constructors set BeginGroup, so the item opens a new group. Both floating-object
        /// drop-downs add it last, after their choice toggles.
        /// </summary>
        public RERShowLayoutOptionsFormCommand() { BeginGroup = true; }
        public RERShowLayoutOptionsFormCommand(RibbonItemSize size) : base(size) { BeginGroup = true; }
    }
}
