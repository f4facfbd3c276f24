// Stand-in for QlmControls.QlmBaseControl: the base of the licence controls, with the product and key settings they share.
using System.Windows.Forms;
using QlmLicenseLib;

namespace QlmControls
{
    public class QlmBaseControl : UserControl
    {
        public enum LicenseType
        {
            Web
        }

        public string QlmComputerID { get; set; }
        public bool QlmEnableMultiByte { get; set; }
        public string QlmEncryptionKey { get; set; }
        public string QlmEvaluationLicenseKey { get; set; }
        public bool QlmEvaluationPerUser { get; set; }
        public bool QlmFavorMachineLevelLicenseKey { get; set; }
        public string QlmGUID { get; set; }
        public QlmBaseControlProperties QlmLicenseProperties { get; set; }
        public LicenseType QlmLicenseType { get; set; }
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
