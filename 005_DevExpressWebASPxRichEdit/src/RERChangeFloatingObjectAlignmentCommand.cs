/*
 * Builds the ribbon drop-down that collects the floating-object alignment choices, plus toggle
 * items for the top-left, top-center, top-right and middle-left choices. The drop-down has no
 * client command of its own. The base constructor calls FillItems, which adds nine alignment
 * toggles and then the layout-options item. Each toggle supplies only a client command, localized
 * caption and tooltip, an access key and an image base name. The toggle base class turns these
 * into the rendered name, text, tooltip and small and large images whenever nothing was set
 * explicitly on the item.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    /// <summary>
    /// Selecting an alignment happens only through the toggle items this drop-down holds.
    /// </summary>
    public class RERChangeFloatingObjectAlignmentCommand : RERDropDownCommandBase {
        /// <summary>
        /// With None, GetName falls back to the integer of None when no Name is set. This drop-down
        /// therefore gets the same default name as the text-wrap drop-down, which also returns
        /// None.
        /// </summary>
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectAlignment); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectAlignmentDescription); } }
        /// <summary>
        /// Read by GetAccessKey only while the AccessKey property is left empty.
        /// </summary>
        protected override string DefaultAccessKey { get { return "P"; } }
        protected override string ImageName { get { return "FloatingObjectAlignment"; } }
        /// <summary>
        /// Overrides the base default of true. The base constructor copies it into DropDownMode
        /// before this class's constructor body runs.
        /// </summary>
        protected override bool DefaultDropDownMode { get { return false; } }
        public RERChangeFloatingObjectAlignmentCommand() { }
        public RERChangeFloatingObjectAlignmentCommand(RibbonItemSize size) : base(size) { }
        /// <summary>
        /// Runs from the base constructor, so it executes before any derived constructor body and
        /// must not rely on state set there. The insertion order is the display order: top, middle
        /// and bottom rows, each left, center, right, then the layout-options item.
        /// </summary>
        protected override void FillItems() {
            Items.Add(new RERSetFloatingObjectTopLeftAlignmentCommand());
            Items.Add(new RERSetFloatingObjectTopCenterAlignmentCommand());
            Items.Add(new RERSetFloatingObjectTopRightAlignmentCommand());
            Items.Add(new RERSetFloatingObjectMiddleLeftAlignmentCommand());
            Items.Add(new RERSetFloatingObjectMiddleCenterAlignmentCommand());
            Items.Add(new RERSetFloatingObjectMiddleRightAlignmentCommand());
            Items.Add(new RERSetFloatingObjectBottomLeftAlignmentCommand());
            Items.Add(new RERSetFloatingObjectBottomCenterAlignmentCommand());
            Items.Add(new RERSetFloatingObjectBottomRightAlignmentCommand());
            // Its constructor sets BeginGroup, so it opens a new group after the nine alignment
            // toggles.
            Items.Add(new RERShowLayoutOptionsFormCommand());
        }
    }
    /// <summary>
    /// Toggle that sends the top-left alignment client command. The other alignment toggles differ
    /// from it only in command, localized strings, access key and image name.
    /// </summary>
    public class RERSetFloatingObjectTopLeftAlignmentCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectTopLeftAlignment; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopLeftAlignment); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopLeftAlignmentDescription); } }
        protected override string DefaultAccessKey { get { return "TL"; } }
        /// <summary>
        /// Image base name. GetSmallImage asks for AlignFloatingObjectTopLeft and GetLargeImage for
        /// AlignFloatingObjectTopLeftLarge, unless images were set on the item.
        /// </summary>
        protected override string ImageName { get { return "AlignFloatingObjectTopLeft"; } }
        public RERSetFloatingObjectTopLeftAlignmentCommand() { }
        /// <summary>
        /// Size overload for placing the toggle on a ribbon directly. FillItems uses the
        /// parameterless form, which the base maps to RibbonItemSize.Normal.
        /// </summary>
        public RERSetFloatingObjectTopLeftAlignmentCommand(RibbonItemSize size) : base(size) { }
    }
    /// <summary>
    /// Same pattern as the top-left toggle, sending SetFloatingObjectTopCenterAlignment with images
    /// named AlignFloatingObjectTopCenter.
    /// </summary>
    public class RERSetFloatingObjectTopCenterAlignmentCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectTopCenterAlignment; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopCenterAlignment); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopCenterAlignmentDescription); } }
        protected override string DefaultAccessKey { get { return "TC"; } }
        protected override string ImageName { get { return "AlignFloatingObjectTopCenter"; } }
        public RERSetFloatingObjectTopCenterAlignmentCommand() { }
        public RERSetFloatingObjectTopCenterAlignmentCommand(RibbonItemSize size) : base(size) { }
    }
    /// <summary>
    /// Same pattern, sending SetFloatingObjectTopRightAlignment with access key TR.
    /// </summary>
    public class RERSetFloatingObjectTopRightAlignmentCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectTopRightAlignment; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopRightAlignment); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectTopRightAlignmentDescription); } }
        protected override string DefaultAccessKey { get { return "TR"; } }
        protected override string ImageName { get { return "AlignFloatingObjectTopRight"; } }
        public RERSetFloatingObjectTopRightAlignmentCommand() { }
        public RERSetFloatingObjectTopRightAlignmentCommand(RibbonItemSize size) : base(size) { }
    }
    /// <summary>
    /// Same pattern, sending SetFloatingObjectMiddleLeftAlignment with access key ML.
    /// </summary>
    public class RERSetFloatingObjectMiddleLeftAlignmentCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectMiddleLeftAlignment; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectMiddleLeftAlignment); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_SetFloatingObjectMiddleLeftAlignmentDescription); } }
        protected override string DefaultAccessKey { get { return "ML"; } }
        protected override string ImageName { get { return "AlignFloatingObjectMiddleLeft"; } }
        public RERSetFloatingObjectMiddleLeftAlignmentCommand() { }
        public RERSetFloatingObjectMiddleLeftAlignmentCommand(RibbonItemSize size) : base(size) { }
    }
}
