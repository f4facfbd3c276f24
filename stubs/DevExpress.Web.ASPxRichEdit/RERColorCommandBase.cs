// Stand-in for the web rich edit's ribbon colour button base: a colour picker that sends one client command, with its automatic entry.
using System;
using System.Drawing;
using DevExpress.Web.ASPxRichEdit.Internal;
namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERColorCommandBase : RibbonColorButtonItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		protected virtual string ImageName { get { return String.Empty; } }
		protected virtual bool ShowText { get { return true; } }
		protected virtual string DefaultAutomaticColorItemCaption { get { return String.Empty; } }
		protected virtual string DefaultAutomaticColorItemValue { get { return String.Empty; } }
		protected virtual Color DefaultAutomaticColor { get { return Color.Empty; } }
		protected RERColorCommandBase() : this(RibbonItemSize.Normal) { }
		protected RERColorCommandBase(RibbonItemSize size) : base(String.Empty, size) {
			AutomaticColor = DefaultAutomaticColor;
			AutomaticColorItemCaption = DefaultAutomaticColorItemCaption;
			AutomaticColorItemValue = DefaultAutomaticColorItemValue;
		}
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
