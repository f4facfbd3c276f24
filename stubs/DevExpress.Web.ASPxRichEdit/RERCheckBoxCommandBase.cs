// Stand-in for the web rich edit's ribbon check box base: a check box that sends one client command.
using System;
using DevExpress.Web.ASPxRichEdit.Internal;
namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERCheckBoxCommandBase : RibbonCheckBoxItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		protected override string GetText() {
			if(!String.IsNullOrEmpty(Text)) return base.GetText();
			return RichEditRibbonHelper.ClearAmpersand(DefaultText);
		}
		protected override string GetToolTip() { return !String.IsNullOrEmpty(ToolTip) ? base.GetToolTip() : DefaultToolTip.Trim(); }
		protected override string GetName() { return !String.IsNullOrEmpty(Name) ? base.GetName() : ((int)Command).ToString(); }
		protected override string GetAccessKey() { return !String.IsNullOrEmpty(AccessKey) ? base.GetAccessKey() : DefaultAccessKey; }
	}
}
