/*
 * Declares the button bound to the ShowTablePropertiesForm client command, with access key O and
 * the TableProperties image. Its caption and tooltip come from the Ribbon_ShowTablePropertiesForm
 * ids.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERShowTablePropertiesFormCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ShowTablePropertiesForm; } }
		/// <summary>
		/// These string ids lack the Command suffix that the other commands' ids carry.
		/// </summary>
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ShowTablePropertiesForm); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ShowTablePropertiesFormDescription); } }
		protected override string DefaultAccessKey { get { return "O"; } }
		protected override string ImageName { get { return "TableProperties"; } }
		public RERShowTablePropertiesFormCommand() { }
		public RERShowTablePropertiesFormCommand(RibbonItemSize size) : base(size) { }
	}
}
