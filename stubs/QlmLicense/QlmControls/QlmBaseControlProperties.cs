// Stand-in for QlmControls.QlmBaseControlProperties: the licence settings an activation control works with.
using QlmLicenseLib;

namespace QlmControls
{
    public class QlmBaseControlProperties
    {
        public string EQlmEncryptionKey { get; set; }
        public string EQlmGUID { get; set; }
        public string EQlmProductID { get; set; }
        public string EQlmWebCommunicationEncryptionKey { get; set; }
        public string QlmComputerID { get; set; }
        public bool QlmEnableMultiByte { get; set; }
        public bool QlmEnableSoapExtension { get; set; }
        public string QlmEncryptionKey { get; set; }
        public string QlmEvaluationLicenseKey { get; set; }
        public bool QlmEvaluationPerUser { get; set; }
        public bool QlmFavorMachineLevelLicenseKey { get; set; }
        public bool QlmFormatLicenseKey { get; set; }
        public int QlmFormatLicenseKeyGroupSize { get; set; }
        public string QlmGUID { get; set; }
        public ELicenseStatus QlmLicenseStatus { get; set; }
        public QlmBaseControl.LicenseType QlmLicenseType { get; set; }
        public int QlmMajorVersion { get; set; }
        public int QlmMinorVersion { get; set; }
        public string QlmOverrideKeyStoreRegistry { get; set; }
        public int QlmProductID { get; set; }
        public string QlmProductName { get; set; }
        public string QlmPublicKey { get; set; }
        public EStoreKeysTo QlmStoreKeysLocation { get; set; }
        public EStoreKeysOptions QlmStoreKeysOptions { get; set; }
        public bool QlmValidateCertificate { get; set; }
        public string QlmVersion { get; set; }
        public string QlmWebCommunicationEncryptionKey { get; set; }
        public string QlmWebServiceUrl { get; set; }
    }
}
