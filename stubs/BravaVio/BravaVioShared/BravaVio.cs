// Stand-in for the add-on's licence manager (a licence check): it reports not licensed with no trial days left, and
// refuses every serial, renewal code and registration.
using System;

namespace BravaVioShared
{
    public partial class BravaVio
    {
        public BravaVio(string productName)
        {
            ProductName = productName;
        }

        public string ProductName { get; }
        public string Serial => null;
        public int LicenseDaysLeft => 0;
        public int TrialDaysLeft => 0;

        public bool IsLicensed() => false;

        /// <summary>The licence data of a serial, as the licence server gives it: the stand-in's server refuses every serial.</summary>
        public LicensingData GetLicensingDataForSerial(string serial)
        {
            throw new InvalidOperationException("The licence server refused the key.");
        }

        public bool ApplyRenewalCode(string code) => false;

        public void RefreshLicensingData(bool fromServer) { }

        /// <summary>The registered licence's data: none is registered.</summary>
        public LicensingData GetLicensingData() => null;

        public bool RegisterSerial(LicensingData data) => false;
    }
}
