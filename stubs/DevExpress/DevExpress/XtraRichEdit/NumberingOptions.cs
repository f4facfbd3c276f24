// Stand-in for DevExpress.XtraRichEdit.NumberingOptions: which list kinds may be used.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class NumberingOptions : BaseOptions {
		public virtual DocumentCapability Bulleted { get; set; }
		public virtual DocumentCapability MultiLevel { get; set; }
		public virtual DocumentCapability Simple { get; set; }
		public bool BulletedAllowed { get { return IsAllowed(Bulleted); } }
		public bool MultiLevelAllowed { get { return IsAllowed(MultiLevel); } }
		public bool SimpleAllowed { get { return IsAllowed(Simple); } }
		protected static bool IsAllowed(DocumentCapability capability) { return capability == DocumentCapability.Default || capability == DocumentCapability.Enabled; }
		public override void Assign(BaseOptions options) {
			NumberingOptions source = options as NumberingOptions;
			if (source == null) return;
			Bulleted = source.Bulleted; MultiLevel = source.MultiLevel; Simple = source.Simple;
		}
	}
}
