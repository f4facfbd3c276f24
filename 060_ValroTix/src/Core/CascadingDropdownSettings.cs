/*
 * Pairs a source and a target field alias with a list of CascadeValueSettings entries, each
 * holding one per-value rule.
 */
using System.Collections.Generic;

namespace ValroTix.Core
{
    public class CascadingDropdownSettings
    {
        private string sourceFieldAlias;
        private string targetFieldAlias;
        private List<CascadeValueSettings> cascadeValueSettings;

        public string SourceFieldAlias
        {
            get { return sourceFieldAlias; }
            set { sourceFieldAlias = value; }
        }

        public string TargetFieldAlias
        {
            get { return targetFieldAlias; }
            set { targetFieldAlias = value; }
        }

        public List<CascadeValueSettings> CascadeValueSettings
        {
            get { return cascadeValueSettings; }
            set { cascadeValueSettings = value; }
        }

        public CascadingDropdownSettings()
        {
            // Both aliases start as empty strings and the entry list starts empty, so a fresh
            // instance has no null members until a setter assigns one.
            this.SourceFieldAlias = "";
            this.TargetFieldAlias = "";
            this.CascadeValueSettings = new List<CascadeValueSettings>();
        }
    }
}
