/*
 * Holds the field mappings grouped by record kind, with one list per kind, and it is the object
 * that SaveConfig and LoadConfig serialize.
 */
using System.Collections.Generic;

namespace ValroTix.Export.FieldMapping
{
    public class FieldMappings
    {
        public List<FieldMap> CustomTableMappings { get; set; }
        public List<FieldMap> ContactMappings { get; set; }
        public List<FieldMap> CompanyMappings { get; set; }
        public List<FieldMap> GroupMappings { get; set; }
        public List<FieldMap> OpportunityMappings { get; set; }
        /// <summary>
        /// Every list starts empty, not null, so callers can add to any of them right away.
        /// </summary>
        public FieldMappings()
        {
            CustomTableMappings = new List<FieldMap>();
            ContactMappings = new List<FieldMap>();
            CompanyMappings = new List<FieldMap>();
            GroupMappings = new List<FieldMap>();
            OpportunityMappings = new List<FieldMap>();
        }
    }
}
