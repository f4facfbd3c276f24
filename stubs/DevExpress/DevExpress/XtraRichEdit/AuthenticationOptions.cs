// Stand-in for DevExpress.XtraRichEdit.AuthenticationOptions: the user the editor works for, as editable ranges name them.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class AuthenticationOptions : BaseOptions {
		public virtual string EMail { get; set; }
		public virtual string Group { get; set; }
		public virtual string Password { get; set; }
		public virtual string UserName { get; set; }
	}
}
