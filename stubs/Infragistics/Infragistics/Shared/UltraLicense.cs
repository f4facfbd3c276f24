// Stand-in for the Infragistics.Shared licence: the licence a licensed component was granted; nothing here grants one.
using System.ComponentModel;

namespace Infragistics.Shared
{
    public class UltraLicense : License
    {
        private readonly string licenseKey;

        public UltraLicense(string productName, string licenseKey)
        {
            this.ProductName = productName;
            this.licenseKey = licenseKey;
        }

        public string ProductName { get; private set; }

        public override string LicenseKey { get { return this.licenseKey; } }

        public override void Dispose() { }
    }
}
