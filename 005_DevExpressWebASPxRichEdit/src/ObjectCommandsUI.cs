/*
 * Declares ribbon items for floating objects in a rich-text editor: five toggle items for
 * alignment positions, from middle center to bottom right, and two drop-down groups for layering
 * order. Each class only overrides members of its base class: the client command it maps to, a
 * caption and tooltip looked up through XtraRichEditLocalizer by string id, an access key and an
 * image name. The two placeholder groups map to RichEditClientCommand.None and fill their Items
 * with three concrete layering items each, so the real operations sit on the children. Each class
 * has two constructors: the parameterless one leaves the size to the base, and the RibbonItemSize
 * overload passes a chosen size through.
 */
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit.Localization;
using System.Text;
using DevExpress.Web.ASPxRichEdit.Commands;
using DevExpress.Utils.IoC;
using DevExpress.Utils;
namespace DevExpress.Web.ASPxRichEdit {
	#region RERSetFloatingObjectMiddleCenterAlignmentCommand
	/// <summary>
	/// Toggle item for one alignment position; the other four alignment classes below have the same
	/// shape and differ only in command, string ids, access key and image name.
	/// </summary>
	public class RERSetFloatingObjectMiddleCenterAlignmentCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectMiddleCenterAlignment; ; } }
		/// <summary>
		/// The caption is fetched from the localizer on every read of the property rather than
		/// stored, so it follows whatever localization is active when it is read.
		/// </summary>
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectMiddleCenterAlignment); } }
		/// <summary>
		/// The tooltip uses the matching _Description string id, read on each access in the same
		/// way as the caption.
		/// </summary>
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectMiddleCenterAlignment_Description); } }
		/// <summary>
		/// The five alignment items use the keys MC, MR, BL, BC and BR, which are all different
		/// from one another.
		/// </summary>
		protected override string DefaultAccessKey { get { return "MC"; } }
		protected override string ImageName { get { return "AlignFloatingObjectMiddleCenter"; } }
		/// <summary>
		/// The parameterless constructor keeps the base default size.
		/// </summary>
		public RERSetFloatingObjectMiddleCenterAlignmentCommand() : base() { }
		/// <summary>
		/// The size given here is handed to the base unchanged.
		/// </summary>
		public RERSetFloatingObjectMiddleCenterAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetFloatingObjectMiddleRightAlignmentCommand
	/// <summary>
	/// Middle-right alignment toggle with access key MR; it is built the same way as the
	/// middle-center item.
	/// </summary>
	public class RERSetFloatingObjectMiddleRightAlignmentCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectMiddleRightAlignment; ; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectMiddleRightAlignment); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectMiddleRightAlignment_Description); } }
		protected override string DefaultAccessKey { get { return "MR"; } }
		protected override string ImageName { get { return "AlignFloatingObjectMiddleRight"; } }
		public RERSetFloatingObjectMiddleRightAlignmentCommand() : base() { }
		public RERSetFloatingObjectMiddleRightAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetFloatingObjectBottomLeftAlignmentCommand
	/// <summary>
	/// Bottom-left alignment toggle with access key BL.
	/// </summary>
	public class RERSetFloatingObjectBottomLeftAlignmentCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectBottomLeftAlignment; ; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomLeftAlignment); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomLeftAlignment_Description); } }
		protected override string DefaultAccessKey { get { return "BL"; } }
		protected override string ImageName { get { return "AlignFloatingObjectBottomLeft"; } }
		public RERSetFloatingObjectBottomLeftAlignmentCommand() : base() { }
		public RERSetFloatingObjectBottomLeftAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetFloatingObjectBottomCenterAlignmentCommand
	/// <summary>
	/// Bottom-center alignment toggle with access key BC.
	/// </summary>
	public class RERSetFloatingObjectBottomCenterAlignmentCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectBottomCenterAlignment; ; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomCenterAlignment); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomCenterAlignment_Description); } }
		protected override string DefaultAccessKey { get { return "BC"; } }
		protected override string ImageName { get { return "AlignFloatingObjectBottomCenter"; } }
		public RERSetFloatingObjectBottomCenterAlignmentCommand() : base() { }
		public RERSetFloatingObjectBottomCenterAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERSetFloatingObjectBottomRightAlignmentCommand
	/// <summary>
	/// Bottom-right alignment toggle with access key BR.
	/// </summary>
	public class RERSetFloatingObjectBottomRightAlignmentCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFloatingObjectBottomRightAlignment; ; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomRightAlignment); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_SetFloatingObjectBottomRightAlignment_Description); } }
		protected override string DefaultAccessKey { get { return "BR"; } }
		protected override string ImageName { get { return "AlignFloatingObjectBottomRight"; } }
		public RERSetFloatingObjectBottomRightAlignmentCommand() : base() { }
		public RERSetFloatingObjectBottomRightAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectBringForwardPlaceholderCommand
	/// <summary>
	/// Group button for the bring-forward family; it derives from RERDropDownCommandBase rather
	/// than the toggle base used by the alignment items.
	/// </summary>
	public class RERFloatingObjectBringForwardPlaceholderCommand : RERDropDownCommandBase {
		/// <summary>
		/// Mapping to None means the group carries no layering command of its own; the actual
		/// commands come only from the items added in FillItems.
		/// </summary>
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringForwardPlaceholder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringForwardPlaceholder_Description); } }
		/// <summary>
		/// The group key AF differs from the keys F, R and T of its three children.
		/// </summary>
		protected override string DefaultAccessKey { get { return "AF"; } }
		/// <summary>
		/// The group reuses the image name of RERFloatingObjectBringForwardCommand, so the group
		/// button and its first child name the same icon.
		/// </summary>
		protected override string ImageName { get { return "FloatingObjectBringForward"; } }
		/// <summary>
		/// Only the two placeholder groups override DefaultDropDownMode with false; the concrete
		/// layering items keep the base default.
		/// </summary>
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERFloatingObjectBringForwardPlaceholderCommand() : base() { }
		public RERFloatingObjectBringForwardPlaceholderCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// Adds three new items in this order: bring forward, bring to front, bring in front of
		/// text. Each is built with its parameterless constructor, so the children take the base
		/// default size rather than the size given to this group.
		/// </summary>
		protected override void FillItems() {
			Items.Add(new RERFloatingObjectBringForwardCommand());
			Items.Add(new RERFloatingObjectBringToFrontCommand());
			Items.Add(new RERFloatingObjectBringInFrontOfTextCommand());
		}
	}
	#endregion
	#region RERFloatingObjectBringForwardCommand
	/// <summary>
	/// First child of the bring-forward group; unlike the group, it maps to a real client command.
	/// </summary>
	public class RERFloatingObjectBringForwardCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectBringForward; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringForward); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringForward_Description); } }
		protected override string DefaultAccessKey { get { return "F"; } }
		protected override string ImageName { get { return "FloatingObjectBringForward"; } }
		public RERFloatingObjectBringForwardCommand() : base() { }
		public RERFloatingObjectBringForwardCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectBringToFrontCommand
	/// <summary>
	/// Second child of the bring-forward group, mapped to FloatingObjectBringToFront with access
	/// key R.
	/// </summary>
	public class RERFloatingObjectBringToFrontCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectBringToFront; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringToFront); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringToFront_Description); } }
		protected override string DefaultAccessKey { get { return "R"; } }
		protected override string ImageName { get { return "FloatingObjectBringToFront"; } }
		public RERFloatingObjectBringToFrontCommand() : base() { }
		public RERFloatingObjectBringToFrontCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectBringInFrontOfTextCommand
	/// <summary>
	/// Third child of the bring-forward group, mapped to FloatingObjectBringInFrontOfText with
	/// access key T.
	/// </summary>
	public class RERFloatingObjectBringInFrontOfTextCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectBringInFrontOfText; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringInFrontOfText); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectBringInFrontOfText_Description); } }
		protected override string DefaultAccessKey { get { return "T"; } }
		protected override string ImageName { get { return "FloatingObjectBringInFrontOfText"; } }
		public RERFloatingObjectBringInFrontOfTextCommand() : base() { }
		public RERFloatingObjectBringInFrontOfTextCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectSendBackwardPlaceholderCommand
	/// <summary>
	/// Group button for the send-backward family, built like the bring-forward group.
	/// </summary>
	public class RERFloatingObjectSendBackwardPlaceholderCommand : RERDropDownCommandBase {
		/// <summary>
		/// As with the bring-forward group, None leaves all real commands to the children.
		/// </summary>
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBackwardPlaceholder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBackwardPlaceholder_Description); } }
		/// <summary>
		/// The group key AE differs from the keys B, K and H of its children.
		/// </summary>
		protected override string DefaultAccessKey { get { return "AE"; } }
		/// <summary>
		/// The image name is shared with RERFloatingObjectSendBackwardCommand, its first child.
		/// </summary>
		protected override string ImageName { get { return "FloatingObjectSendBackward"; } }
		/// <summary>
		/// Same false override as the bring-forward group.
		/// </summary>
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERFloatingObjectSendBackwardPlaceholderCommand() : base() { }
		public RERFloatingObjectSendBackwardPlaceholderCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// Adds send backward, send to back and send behind text in that order, each with the base
		/// default size.
		/// </summary>
		protected override void FillItems() {
			Items.Add(new RERFloatingObjectSendBackwardCommand());
			Items.Add(new RERFloatingObjectSendToBackCommand());
			Items.Add(new RERFloatingObjectSendBehindTextCommand());
		}
	}
	#endregion
	#region RERFloatingObjectSendBackwardCommand
	/// <summary>
	/// First child of the send-backward group, mapped to FloatingObjectSendBackward.
	/// </summary>
	public class RERFloatingObjectSendBackwardCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectSendBackward; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBackward); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBackward_Description); } }
		protected override string DefaultAccessKey { get { return "B"; } }
		protected override string ImageName { get { return "FloatingObjectSendBackward"; } }
		public RERFloatingObjectSendBackwardCommand() : base() { }
		public RERFloatingObjectSendBackwardCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectSendToBackCommand
	/// <summary>
	/// Second child of the send-backward group, mapped to FloatingObjectSendToBack with access key
	/// K.
	/// </summary>
	public class RERFloatingObjectSendToBackCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectSendToBack; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendToBack); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendToBack_Description); } }
		protected override string DefaultAccessKey { get { return "K"; } }
		protected override string ImageName { get { return "FloatingObjectSendToBack"; } }
		public RERFloatingObjectSendToBackCommand() : base() { }
		public RERFloatingObjectSendToBackCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
	#region RERFloatingObjectSendBehindTextCommand
	/// <summary>
	/// Third child of the send-backward group, mapped to FloatingObjectSendBehindText with access
	/// key H.
	/// </summary>
	public class RERFloatingObjectSendBehindTextCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.FloatingObjectSendBehindText; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBehindText); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Caption_FloatingObjectSendBehindText_Description); } }
		protected override string DefaultAccessKey { get { return "H"; } }
		protected override string ImageName { get { return "FloatingObjectSendBehindText"; } }
		public RERFloatingObjectSendBehindTextCommand() : base() { }
		public RERFloatingObjectSendBehindTextCommand(RibbonItemSize size) : base(size) { }
	}
	#endregion
}
