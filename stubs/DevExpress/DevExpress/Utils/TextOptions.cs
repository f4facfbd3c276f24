// Stand-in for DevExpress.Utils.TextOptions: how a text is wrapped and cut.
namespace DevExpress.Utils {
	public class TextOptions {
		public WordWrap WordWrap { get; set; }
		public Trimming Trimming { get; set; }
	}
}
