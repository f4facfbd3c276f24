// Stand-in for the rich-edit model's DocumentProtectionProperties: whether editing is restricted, and the password hash that lifts it.
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentProtectionProperties {
		public bool EnforceProtection { get; set; }
		public DocumentProtectionType ProtectionType { get; set; }
		public HashAlgorithmType HashAlgorithmType { get; set; }
		public int HashIterationCount { get; set; }
		public byte[] PasswordHash { get; set; }
		public byte[] PasswordPrefix { get; set; }
		public byte[] Word2003PasswordHash { get; set; }
		public byte[] OpenOfficePasswordHash { get; set; }
	}
}
