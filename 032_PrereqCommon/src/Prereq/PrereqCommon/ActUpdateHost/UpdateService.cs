using System.Web.Services;
using System.Web.Services.Protocols;

namespace Prereq.PrereqCommon.ActUpdateHost
{
    /// <summary>
    /// SOAP client of the update web service (ActUpdateWebService.asmx); the caller sets Url.
    /// </summary>
    [WebServiceBinding(Name = "UpdateServiceSoap", Namespace = "http://tempuri.org/")]
    public class UpdateService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Asks whether a newer setup than productVersion exists for the product and language; when one does, the
        /// out values describe it and oobUpdateURL is where it is downloaded from.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/CheckForNewUpdate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public bool CheckForNewUpdate(string productID, string productVersion, string productLanguage, bool isInstall,
            out string oobUpdateURL, out string version, out string updateDescription, out string fileName,
            out bool isCritical, out bool isCriticalForCurrentUser, out string size)
        {
            object[] results = this.Invoke("CheckForNewUpdate", new object[] { productID, productVersion, productLanguage, isInstall });
            oobUpdateURL = (string)results[1];
            version = (string)results[2];
            updateDescription = (string)results[3];
            fileName = (string)results[4];
            isCritical = (bool)results[5];
            isCriticalForCurrentUser = (bool)results[6];
            size = (string)results[7];
            return (bool)results[0];
        }
    }
}
