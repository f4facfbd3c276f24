/*
 * One source-to-destination field pairing, with a duplicate-check flag that is off by default.
 */
namespace ValroTix.Export.FieldMapping
{
    public class FieldMap
    {
        public string SourceField { get; set; }
        public string DestinationField { get; set; }
        public bool DuplicateCheck { get; set; } = false;

        public FieldMap()
        {

        }
    }
}
