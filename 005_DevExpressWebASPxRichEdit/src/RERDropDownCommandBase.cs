/*
 * Base for ribbon drop-down buttons that carry a rich-edit client command and a list of sub-items.
 * The size constructor passes empty text to the ribbon base, copies DefaultDropDownMode into
 * DropDownMode and then calls the virtual FillItems, where subclasses add their items. The Get
 * overrides prefer anything set on the item and otherwise fall back to the subclass defaults.
 * Those defaults are localized text with ampersands cleared, a trimmed tooltip, images looked up
 * by ImageName, and a name made from the command's integer value.
 */
using System;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.Internal;
using System.ComponentModel;

namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERDropDownCommandBase : RibbonDropDownButtonItem, IRibbonInternalItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultGroupName { get { return String.Empty; } }
		protected virtual bool DefaultDropDownMode { get { return true; } }
		protected virtual bool ShowText { get { return true; } }
		protected virtual string ImageName { get { return string.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		[Browsable(false)]
		public override string Name {
			get { return base.Name; }
			set { base.Name = value; }
		}
		/// <summary>
		/// The parameterless form uses RibbonItemSize.Normal.
		/// </summary>
		public RERDropDownCommandBase() : this(RibbonItemSize.Normal) { }
		public RERDropDownCommandBase(RibbonItemSize size) : base(String.Empty, size) {
			// Reads a virtual property during construction, so the subclass override applies even
			// though the subclass constructor has not run yet.
			this.DropDownMode = DefaultDropDownMode;
			FillItems();
		}
		protected override string GetSubGroupName() {
			if(!String.IsNullOrEmpty(SubGroupName))
				return base.GetSubGroupName();
			return DefaultGroupName;
		}
		/// <summary>
		/// Empty by default, which leaves the drop-down without items.
		/// </summary>
		protected virtual void FillItems() { }
		protected override ItemImagePropertiesBase GetSmallImage() {
			// An image set on the item itself wins; only an empty one leads to the ImageName
			// lookup.
			if(!base.GetSmallImage().IsEmpty)
				return base.GetSmallImage();
			return GetImage(ImageName);
		}
		protected override ItemImagePropertiesBase GetLargeImage() {
			if(!base.GetLargeImage().IsEmpty)
				return base.GetLargeImage();
			// Large images use the same base name plus the suffix Large, e.g.
			// FloatingObjectTextWrapType becomes FloatingObjectTextWrapTypeLarge.
			return GetImage(ImageName + "Large");
		}
		protected ItemImagePropertiesBase GetImage(string imageName) {
			// Finds the ribbon control that hosts this item and asks the helper for the named
			// image through it.
			return RichEditRibbonHelper.GetImage(RichEditRibbonHelper.GetRibbonControl(this), imageName);
		}
		protected override string GetText() {
			if(!String.IsNullOrEmpty(Text))
				return base.GetText();
			// With ShowText false and no explicit Text, the button shows no caption.
			if(!ShowText) return string.Empty;
			// ClearAmpersand applies only to the localized default, not to an explicit Text.
			return RichEditRibbonHelper.ClearAmpersand(DefaultText);
		}
		protected override string GetToolTip() {
			if(!String.IsNullOrEmpty(ToolTip))
				return base.GetToolTip();
			return DefaultToolTip.Trim();
		}
		protected override string GetName() {
			if(!String.IsNullOrEmpty(Name))
				return base.GetName();
			return ((int)Command).ToString();
		}
		protected override string GetAccessKey() {
			if(!String.IsNullOrEmpty(AccessKey))
				return base.GetAccessKey();
			return DefaultAccessKey;
		}
	}
}
