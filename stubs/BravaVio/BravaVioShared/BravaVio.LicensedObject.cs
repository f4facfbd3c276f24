// Stand-in for the add-on's licence manager: one object (a user in a database) a licence covers.
namespace BravaVioShared
{
    public partial class BravaVio
    {
        public class LicensedObject
        {
            public LicensedObjectType Type { get; set; }
            public string ID { get; set; }
            public string Name { get; set; }
            public string DBName { get; set; }
            public bool ForceDisable { get; set; }
        }
    }
}
