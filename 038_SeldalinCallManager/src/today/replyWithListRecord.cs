// The JSON model of RingCentral's device list (GET /restapi/v1.0/account/~/device): the fields the device lookup reads.
using System.Collections.Generic;

namespace Seldalin.CallManager.today.Expanded.account.telephony.device
{
    public class replyWithListRecord
    {
        public List<DeviceRecord> records { get; set; } = new List<DeviceRecord>();
    }

    public class DeviceRecord
    {
        public string id { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public DeviceExtension extension { get; set; }
    }

    public class DeviceExtension
    {
        public string id { get; set; }
    }
}
