using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using App.Records;

namespace App.Snapshots
{
    /// <summary>
    /// The stored document (user_coordinates.json): its version, when it was written and its entries.
    /// </summary>
    [DataContract]
    public class Snapshot
    {
        [DataMember] public int Version { get; set; }
        [DataMember] public DateTime Timestamp { get; set; }
        [DataMember] public List<Entry> Entries { get; set; } = new List<Entry>();
    }
}
