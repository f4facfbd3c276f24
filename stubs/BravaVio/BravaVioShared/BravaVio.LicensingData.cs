// Stand-in for the add-on's licence manager: the data of a licence (its mode, dates, seats and the users it covers).
using System;
using System.Collections.Generic;

namespace BravaVioShared
{
    public partial class BravaVio
    {
        public class LicensingData
        {
            public LicensingMode Type { get; set; }
            public DateTimeOffset InstallDate { get; set; }
            public DateTimeOffset LastVerificationDate { get; set; }
            public int NumberOfLicenses { get; set; }
            public TimeSpan LicenseDuration { get; set; }
            public List<LicensedObject> LicensedObjects { get; } = new List<LicensedObject>();
        }

        public enum LicensingMode { Test }

        public enum LicensedObjectType { lpo_User }
    }
}
