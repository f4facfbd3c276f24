// Stand-in for the web rich edit's ribbon gallery base: a gallery of style images that sends one client command.
using System;
using DevExpress.Web.ASPxRichEdit.Internal;
namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERGalleryBarCommandBase : RibbonGalleryBarItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		protected virtual int DefaultImageWidth { get { return 0; } }
		protected virtual int DefaultImageHeight { get { return 0; } }
		protected RERGalleryBarCommandBase() {
			ImageWidth = DefaultImageWidth;
			ImageHeight = DefaultImageHeight;
		}
		protected override string GetText() {
			if(!String.IsNullOrEmpty(Text)) return base.GetText();
			return RichEditRibbonHelper.ClearAmpersand(DefaultText);
		}
		protected override string GetToolTip() { return !String.IsNullOrEmpty(ToolTip) ? base.GetToolTip() : DefaultToolTip.Trim(); }
		protected override string GetName() { return !String.IsNullOrEmpty(Name) ? base.GetName() : ((int)Command).ToString(); }
		protected override string GetAccessKey() { return !String.IsNullOrEmpty(AccessKey) ? base.GetAccessKey() : DefaultAccessKey; }
	}
}
