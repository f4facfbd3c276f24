/*
 * Declares ribbon items for a table of contents in a rich-text editor: two plain buttons mapped to
 * the CreateTocField and UpdateTableOfContents client commands, and a drop-down that offers
 * paragraph levels. Each class overrides its base members with a client command, a caption and
 * tooltip looked up through XtraRichEditLocalizer, and an access key; the two buttons and the
 * drop-down also give an image name. The drop-down maps to RichEditClientCommand.None and builds
 * ten child items in FillItems, for body text and headings 1 to 9. The body text and heading 1 to
 * 7 items declared here are toggle items, each mapped to one SetParagraph...Level command.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Localization;
using System.Text;

namespace DevExpress.Web.ASPxRichEdit {
	#region RERInsertTableOfContentsCommand
	/// <summary>
	/// A plain button derived from RERButtonCommandBase, not a drop-down, mapped to the
	/// CreateTocField client command.
	/// </summary>
	public class RERInsertTableOfContentsCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.CreateTocField; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_InsertTableOfContents); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_InsertTableOfContents_Description); }
		}
		protected override string DefaultAccessKey {
			// The key T is also used by the bring-in-front-of-text item; the two are declared in
			// different groups.
			get { return "T"; }
		}
		protected override string ImageName {
			get { return "InsertTableOfContents"; }
		}
		/// <summary>
		/// This constructor has no explicit base() call, which in C# still runs the base
		/// parameterless constructor, just as the ': base()' form used elsewhere does.
		/// </summary>
		public RERInsertTableOfContentsCommand() { }
		/// <summary>
		/// The requested size is passed to the base unchanged.
		/// </summary>
		public RERInsertTableOfContentsCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERUpdateTableOfContentsCommand
	/// <summary>
	/// A plain button mapped to UpdateTableOfContents. It has the same shape as the insert button,
	/// with the two-letter access key UP.
	/// </summary>
	public class RERUpdateTableOfContentsCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.UpdateTableOfContents; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_UpdateTableOfContents); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_UpdateTableOfContents_Description); }
		}
		protected override string DefaultAccessKey {
			get { return "UP"; }
		}
		protected override string ImageName {
			get { return "UpdateTableOfContents"; }
		}
		public RERUpdateTableOfContentsCommand() { }
		public RERUpdateTableOfContentsCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERAddParagraphsToTableOfContentsCommand
	/// <summary>
	/// A drop-down group whose Command is None, so selecting a level is done only through the child
	/// items added in FillItems.
	/// </summary>
	public class RERAddParagraphsToTableOfContentsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_AddParagraphsToTableOfContentsPlaceholder); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_AddParagraphsToTableOfContentsPlaceholder_Description); }
		}
		protected override string DefaultAccessKey {
			get { return "A"; }
		}
		protected override string ImageName {
			// Of the paragraph-level items in this file, only this group names an image; the level
			// items do not override ImageName.
			get { return "AddParagraphToTableOfContents"; }
		}
		/// <summary>
		/// The group overrides the base default drop-down mode with false, as the floating-object
		/// placeholder groups do.
		/// </summary>
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERAddParagraphsToTableOfContentsCommand() : base() { }
		public RERAddParagraphsToTableOfContentsCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// Adds ten new items in list order: body text first, then headings 1 through 9 in
		/// ascending order. Each is built with its parameterless constructor, so every child takes
		/// the base default size.
		/// </summary>
		protected override void FillItems() {
			Items.Add(new RERSetParagraphBodyTextLevelCommand());
			Items.Add(new RERSetParagraphHeading1LevelCommand());
			Items.Add(new RERSetParagraphHeading2LevelCommand());
			Items.Add(new RERSetParagraphHeading3LevelCommand());
			Items.Add(new RERSetParagraphHeading4LevelCommand());
			Items.Add(new RERSetParagraphHeading5LevelCommand());
			Items.Add(new RERSetParagraphHeading6LevelCommand());
			Items.Add(new RERSetParagraphHeading7LevelCommand());
			Items.Add(new RERSetParagraphHeading8LevelCommand());
			Items.Add(new RERSetParagraphHeading9LevelCommand());
		}
	}
	#endregion
	#region RERSetParagraphBodyTextLevelCommand
	/// <summary>
	/// Toggle item mapped to SetParagraphBodyTextLevel; it is the first entry added by the group
	/// above.
	/// </summary>
	public class RERSetParagraphBodyTextLevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphBodyTextLevel; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphBodyTextLevel); }
		}
		protected override string DefaultToolTip {
			// This tooltip string id, Caption_SetParagraphbody_TextLevel, is also used by each
			// heading item declared here, so all of them show the same tooltip text.
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			// The body text key is D; the heading items use L followed by their level number.
			get { return "D"; }
		}
		/// <summary>
		/// The parameterless constructor is the one FillItems calls, so this item gets the base
		/// default size there.
		/// </summary>
		public RERSetParagraphBodyTextLevelCommand() : base() { }
		public RERSetParagraphBodyTextLevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading1LevelCommand
	/// <summary>
	/// Heading 1 toggle, mapped to SetParagraphHeading1Level with access key L1.
	/// </summary>
	public class RERSetParagraphHeading1LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading1Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading1Level); }
		}
		protected override string DefaultToolTip {
			// The tooltip comes from the same string id as the body text item, not from a
			// heading-specific id.
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L1"; }
		}
		public RERSetParagraphHeading1LevelCommand() : base() { }
		public RERSetParagraphHeading1LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading2LevelCommand
	/// <summary>
	/// Heading 2 toggle, mapped to SetParagraphHeading2Level with access key L2 and the shared
	/// tooltip.
	/// </summary>
	public class RERSetParagraphHeading2LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading2Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading2Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L2"; }
		}
		public RERSetParagraphHeading2LevelCommand() : base() { }
		public RERSetParagraphHeading2LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading3LevelCommand
	/// <summary>
	/// Heading 3 toggle, mapped to SetParagraphHeading3Level with access key L3.
	/// </summary>
	public class RERSetParagraphHeading3LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading3Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading3Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L3"; }
		}
		public RERSetParagraphHeading3LevelCommand() : base() { }
		public RERSetParagraphHeading3LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading4LevelCommand
	/// <summary>
	/// Heading 4 toggle, mapped to SetParagraphHeading4Level with access key L4.
	/// </summary>
	public class RERSetParagraphHeading4LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading4Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading4Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L4"; }
		}
		public RERSetParagraphHeading4LevelCommand() : base() { }
		public RERSetParagraphHeading4LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading5LevelCommand
	/// <summary>
	/// Heading 5 toggle, mapped to SetParagraphHeading5Level with access key L5.
	/// </summary>
	public class RERSetParagraphHeading5LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading5Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading5Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L5"; }
		}
		public RERSetParagraphHeading5LevelCommand() : base() { }
		public RERSetParagraphHeading5LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading6LevelCommand
	/// <summary>
	/// Heading 6 toggle, mapped to SetParagraphHeading6Level with access key L6.
	/// </summary>
	public class RERSetParagraphHeading6LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading6Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading6Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L6"; }
		}
		public RERSetParagraphHeading6LevelCommand() : base() { }
		public RERSetParagraphHeading6LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetParagraphHeading7LevelCommand
	/// <summary>
	/// Heading 7 toggle, mapped to SetParagraphHeading7Level with access key L7; like the other
	/// level items, it names no image.
	/// </summary>
	public class RERSetParagraphHeading7LevelCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetParagraphHeading7Level; } }
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphHeading7Level); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetParagraphbody_TextLevel); }
		}
		protected override string DefaultAccessKey {
			get { return "L7"; }
		}
		public RERSetParagraphHeading7LevelCommand() : base() { }
		public RERSetParagraphHeading7LevelCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
}
