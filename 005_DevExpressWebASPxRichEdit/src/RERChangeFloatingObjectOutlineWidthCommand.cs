/*
 * Builds a ribbon combo box that sends the change-outline-width client command with an integer
 * taken from a fixed list of widths. The combo base constructor sets the value type to int and
 * calls FillItems, which reads DefaultItems. This class returns a preset list only while the item
 * list is still empty, so the presets are added once, at construction.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Web.ASPxRichEdit {
    public class RERChangeFloatingObjectOutlineWidthCommand : RERComboBoxCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeFloatingObjectOutlineWidth; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_CmdCaption_ChangeFloatingObjectOutlineWidth); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.RibbonStringId_MenuCmd_ChangeFloatingObjectOutlineWidthDescription); } }
        protected override string DefaultAccessKey { get { return "W"; } }
        /// <summary>
        /// Only a parameterless constructor is offered, matching the combo base, which takes no
        /// size argument.
        /// </summary>
        public RERChangeFloatingObjectOutlineWidthCommand() { }
        /// <summary>
        /// While Items is null or empty, each read builds a new collection through GetItems; after
        /// that it returns null. FillItems reads it twice (the count check and AddRange), so two
        /// lists are built during construction and the second one is added.
        /// </summary>
        protected override ListEditItemCollection DefaultItems { get { return (Items == null || Items.Count == 0) ? GetItems() : null; } }
        protected ListEditItemCollection GetItems() {
            // Each value is the width in twentieths of a point, points times 20: 0.25 pt maps to
            // 5, 1.5 pt to 30 and 6 pt to 120. The captions are fixed text, not localized.
            return new ListEditItemCollection {
                { "0 pt", 0 },
                { "0.25 pt", 5 },
                { "0.5 pt", 10 },
                { "0.75 pt", 15 },
                { "1 pt", 20 },
                { "1.5 pt", 30 },
                { "2.25 pt", 45 },
                { "3 pt", 60 },
                { "4.5 pt", 90 },
                { "6 pt", 120 }
            };
        }
    }
}
