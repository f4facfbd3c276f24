/*
 * Base for the toggle items placed inside the floating-object drop-downs. It uses the same order
 * as the drop-down base: explicit property first, subclass default second. This covers the
 * sub-group name, text, tooltip, name, access key and small and large images. Its constructor only
 * applies DefaultDropDownMode and fills no items.
 */
using System;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.Internal;
using System.ComponentModel;

namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERDropDownToggleCommandBase : RibbonDropDownToggleButtonItem, IRibbonInternalItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultGroupName { get { return String.Empty; } }
		/// <summary>
		/// True unless a subclass overrides it; none of the toggle items in these files do.
		/// </summary>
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
		/// The parameterless form is the one both drop-downs use, giving RibbonItemSize.Normal.
		/// </summary>
		public RERDropDownToggleCommandBase() : this(RibbonItemSize.Normal) { }
		public RERDropDownToggleCommandBase(RibbonItemSize size) : base(String.Empty, size) {
			this.DropDownMode = DefaultDropDownMode;
		}
		protected override string GetSubGroupName() {
			if(!String.IsNullOrEmpty(SubGroupName))
				return base.GetSubGroupName();
			return DefaultGroupName;
		}
		protected override ItemImagePropertiesBase GetSmallImage() {
			if(!base.GetSmallImage().IsEmpty)
				return base.GetSmallImage();
			// The small image uses ImageName unchanged, e.g. TextWrapSquare. GetLargeImage asks
			// for TextWrapSquareLarge instead.
			return GetImage(ImageName);
		}
		protected override ItemImagePropertiesBase GetLargeImage() {
			if(!base.GetLargeImage().IsEmpty)
				return base.GetLargeImage();
			return GetImage(ImageName + "Large");
		}
		protected ItemImagePropertiesBase GetImage(string imageName) {
			return RichEditRibbonHelper.GetImage(RichEditRibbonHelper.GetRibbonControl(this), imageName);
		}
		protected override string GetText() {
			if(!String.IsNullOrEmpty(Text))
				return base.GetText();
			// With ShowText false and no explicit Text, the toggle has no caption; otherwise
			// ampersands are stripped from the localized default.
			if(!ShowText) return string.Empty;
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
			// When Name is empty, the toggle is named by the decimal integer of its Command.
			return ((int)Command).ToString();
		}
		protected override string GetAccessKey() {
			if(!String.IsNullOrEmpty(AccessKey))
				return base.GetAccessKey();
			// The subclass access key is used only while AccessKey is empty.
			return DefaultAccessKey;
		}
	}
}
