/*
 * Declares ribbon command items for the rich edit control's Home and References tabs, each built
 * only from property overrides. Each class supplies a client command, text and tooltip from
 * XtraRichEditLocalizer, and an access key; most also give an image name. Both constructors defer
 * to the base, the second passing a RibbonItemSize. The two caption groups are parent drop-downs
 * that map to RichEditClientCommand.None and fill their Items with three child commands, so the
 * children carry the client commands for figures, tables and equations.
 */
using DevExpress.Web.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.API.Native;
using Size = System.Drawing.Size;
using System.Drawing;
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Mouse;
using DevExpress.Web.ASPxRichEdit.Export;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.XtraRichEdit.Printing;
using DevExpress.XtraSpelling.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.Office.History;

namespace DevExpress.Web.ASPxRichEdit {
    #region HomeTab
    #region Head Paragraph
    /// <summary>
    /// Ribbon toggle for heading level 8; it pairs with the level 9 class below, and the two differ
    /// only in client command, text string id and access key.
    /// </summary>
    public class RERSetParagraphHeading8LevelCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading8Level; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandSetParagraphHeading8LevelText); } }
        /// <summary>
        /// The tooltip comes from the add-paragraph-to-table-of-contents description, which both
        /// heading levels share.
        /// </summary>
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandAddParagraphToTableOfContentsDescription); } }
        /// <summary>
        /// Access keys here are two characters, L8 for level 8, matching L9 in the next class.
        /// </summary>
        protected override string DefaultAccessKey { get { return "L8"; } }
        /// <summary>
        /// Leaves the item size to whatever the base class uses when none is given.
        /// </summary>
        public RERSetParagraphHeading8LevelCommand() {
        }
        /// <summary>
        /// Passes the requested ribbon item size straight to the base constructor; every command in
        /// this file has this same constructor pair.
        /// </summary>
        public RERSetParagraphHeading8LevelCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    /// <summary>
    /// Level 9 counterpart of the heading command above, sending SetParagraphHeading9Level.
    /// </summary>
    public class RERSetParagraphHeading9LevelCommand : RERDropDownToggleCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading9Level; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandSetParagraphHeading9LevelText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandAddParagraphToTableOfContentsDescription); } }
        protected override string DefaultAccessKey { get { return "L9"; } }
        public RERSetParagraphHeading9LevelCommand() {
        }
        public RERSetParagraphHeading9LevelCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #endregion
    #region ReferenceTab 
    #region Captions
    #region RERInsertCaptionCommand
    /// <summary>
    /// Parent drop-down that groups the three caption kinds; it maps to RichEditClientCommand.None,
    /// so the item itself names no client action and the work is done by its child commands.
    /// </summary>
    public class RERInsertCaptionCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertCaptionText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertCaptionDescription); } }
        protected override string DefaultAccessKey { get { return "IN"; } }
        protected override string ImageName { get { return "InsertCaption"; } }
        /// <summary>
        /// Overrides the drop-down mode to false, as the table-of-captions parent below also does;
        /// the child caption commands do not override it.
        /// </summary>
        protected override bool DefaultDropDownMode { get { return false; } }
        public RERInsertCaptionCommand() { }
        public RERInsertCaptionCommand(RibbonItemSize size)
            : base(size) {
        }
        /// <summary>
        /// Builds the child list by appending to Items, so the list runs figures, tables, then
        /// equations.
        /// </summary>
        protected override void FillItems() {
            Items.Add(new RERInsertFiguresCaptionCommand());
            Items.Add(new RERInsertTablesCaptionCommand());
            Items.Add(new RERInsertEquationsCaptionCommand());
        }
    }
    #endregion
    #region RERInsertFiguresCaptionCommand
    /// <summary>
    /// Child item that sends CreateFigureCaptionField; it derives from the drop-down base but does
    /// not override FillItems.
    /// </summary>
    public class RERInsertFiguresCaptionCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateFigureCaptionField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertFigureCaptionText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertFigureCaptionDescription); } }
        /// <summary>
        /// Single-letter keys F, T and E tell the three child items of the caption parent apart.
        /// </summary>
        protected override string DefaultAccessKey { get { return "F"; } }
        protected override string ImageName { get { return "InsertFigureCaption"; } }
        public RERInsertFiguresCaptionCommand() { }
        public RERInsertFiguresCaptionCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERInsertTablesCaptionCommand
    /// <summary>
    /// Child item that sends CreateTableCaptionField for the caption parent.
    /// </summary>
    public class RERInsertTablesCaptionCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateTableCaptionField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableCaptionText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableCaptionDescription); } }
        protected override string DefaultAccessKey { get { return "T"; } }
        protected override string ImageName { get { return "InsertTableCaption"; } }
        public RERInsertTablesCaptionCommand() { }
        public RERInsertTablesCaptionCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERInsertEquationsCaptionCommand
    /// <summary>
    /// Child item that sends CreateEquationCaptionField, last in the caption parent's list.
    /// </summary>
    public class RERInsertEquationsCaptionCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateEquationCaptionField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertEquationCaptionText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertEquationCaptionDescription); } }
        protected override string DefaultAccessKey { get { return "E"; } }
        protected override string ImageName { get { return "InsertEquationCaption"; } }
        public RERInsertEquationsCaptionCommand() { }
        public RERInsertEquationsCaptionCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERInsertTableOfCaptionsCommand
    /// <summary>
    /// Parent drop-down for tables of captions, built like RERInsertCaptionCommand: it maps to None
    /// and only groups three child commands, with access key IS beside the caption parent's IN.
    /// </summary>
    public class RERInsertTableOfCaptionsCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfCaptionsText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfCaptionsDescription); } }
        protected override string DefaultAccessKey { get { return "IS"; } }
        protected override string ImageName { get { return "InsertTableOfCaptions"; } }
        protected override bool DefaultDropDownMode { get { return false; } }
        public RERInsertTableOfCaptionsCommand() { }
        public RERInsertTableOfCaptionsCommand(RibbonItemSize size)
            : base(size) {
        }
        /// <summary>
        /// Adds children in the same figures, tables, equations order as the caption parent, so the
        /// two menus line up entry for entry.
        /// </summary>
        protected override void FillItems() {
            Items.Add(new RERInsertTableOfFiguresCommand());
            Items.Add(new RERInsertTableOfTablesCommand());
            Items.Add(new RERInsertTableOfEquationsCommand());
        }
    }
    #region RERInsertTableOfFiguresCommand
    public class RERInsertTableOfFiguresCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateTableOfFiguresField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfFiguresText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfFiguresDescription); } }
        /// <summary>
        /// Keys TA, TB and TL separate the three table-of-captions children.
        /// </summary>
        protected override string DefaultAccessKey { get { return "TA"; } }
        protected override string ImageName { get { return "InsertTableOfFigures"; } }
        public RERInsertTableOfFiguresCommand() { }
        public RERInsertTableOfFiguresCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERInsertTableOfTablesCommand
    public class RERInsertTableOfTablesCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateTableOfTablesField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfTablesText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfTablesDescription); } }
        protected override string DefaultAccessKey { get { return "TB"; } }
        /// <summary>
        /// Shares the InsertTableCaption image name with RERInsertTablesCaptionCommand.
        /// </summary>
        protected override string ImageName { get { return "InsertTableCaption"; } }
        public RERInsertTableOfTablesCommand() { }
        public RERInsertTableOfTablesCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERInsertTableOfEquationsCommand
    public class RERInsertTableOfEquationsCommand : RERDropDownCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateTableOfEquationsField; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfEquationsText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandInsertTableOfEquationsDescription); } }
        protected override string DefaultAccessKey { get { return "TL"; } }
        protected override string ImageName { get { return "InsertTableOfEquations"; } }
        public RERInsertTableOfEquationsCommand() { }
        public RERInsertTableOfEquationsCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #region RERUpdateTableOfCaptionsCommand
    /// <summary>
    /// Plain button, not a drop-down, that sends the UpdateTableOfContents client command and uses
    /// its image while showing caption-specific text and tooltip.
    /// </summary>
    public class RERUpdateTableOfCaptionsCommand : RERButtonCommandBase {
        protected override RichEditClientCommand Command { get { return RichEditClientCommand.UpdateTableOfContents; } }
        protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandUpdateTableOfCaptionsText); } }
        protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.CommandUpdateTableOfCaptionsDescription); } }
        protected override string DefaultAccessKey { get { return "UD"; } }
        protected override string ImageName { get { return "UpdateTableOfContents"; } }
        public RERUpdateTableOfCaptionsCommand() { }
        public RERUpdateTableOfCaptionsCommand(RibbonItemSize size)
            : base(size) {
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
}
