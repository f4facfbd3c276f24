// Stand-in for the rich-edit model's HashAlgorithmType: the hash of a protection password.
namespace DevExpress.XtraRichEdit.Model {
	public enum HashAlgorithmType { None, Sha1, Sha256, Sha384, Sha512 }
}
