// Stand-in for the web rich edit's ribbon button base: a button that sends one client command, with default caption, tooltip, key and icon.
using System;
using DevExpress.Web.ASPxRichEdit.Internal;
namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERButtonCommandBase : RibbonButtonItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		protected virtual string ImageName { get { return String.Empty; } }
		protected virtual bool ShowText { get { return true; } }
		protected RERButtonCommandBase() : this(RibbonItemSize.Normal) { }
		protected RERButtonCommandBase(RibbonItemSize size) : base(String.Empty, size) { }
		protected override string GetText() {
			if(!String.IsNullOrEmpty(Text)) return base.GetText();
			if(!ShowText) return String.Empty;
			return RichEditRibbonHelper.ClearAmpersand(DefaultText);
		}
		protected override string GetToolTip() { return !String.IsNullOrEmpty(ToolTip) ? base.GetToolTip() : DefaultToolTip.Trim(); }
		protected override string GetName() { return !String.IsNullOrEmpty(Name) ? base.GetName() : ((int)Command).ToString(); }
		protected override string GetAccessKey() { return !String.IsNullOrEmpty(AccessKey) ? base.GetAccessKey() : DefaultAccessKey; }
		protected override ItemImagePropertiesBase GetSmallImage() {
			return !base.GetSmallImage().IsEmpty ? base.GetSmallImage() : RichEditRibbonHelper.GetImage(RichEditRibbonHelper.GetRibbonControl(this), ImageName);
		}
		protected override ItemImagePropertiesBase GetLargeImage() {
			return !base.GetLargeImage().IsEmpty ? base.GetLargeImage() : RichEditRibbonHelper.GetImage(RichEditRibbonHelper.GetRibbonControl(this), ImageName + "Large");
		}
	}
}
