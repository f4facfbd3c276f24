/*
 * Describes a named custom-table layout: its XML, whether it is the default, and per-field
 * appearance settings held in a string-keyed dictionary that the constructor creates empty.
 * LayoutName and DefaultDropdown are left out of JSON. Equality compares Name case-insensitively
 * with any object's ToString, so a layout also equals a plain string holding its name.
 */
using System.Collections.Generic;

namespace ValroTix.Core
{
    public class CustomTableLayout
    {
        public string Name { get; set; }
        public string LayoutXML { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>The layout's name (under the name 037's form reads) and how the form's layout list drops down.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string LayoutName { get => Name; set => Name = value; }
        [Newtonsoft.Json.JsonIgnore]
        public System.Windows.Forms.ComboBoxStyle DefaultDropdown { get; set; }

        public Dictionary<string, LayoutAppearanceSchema> FieldAppearanceSettings { get; set; }

        public CustomTableLayout()
        {
            this.FieldAppearanceSettings = new Dictionary<string, LayoutAppearanceSchema>();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A null Name or null argument throws inside the try, and the catch yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                return Name.ToLower().Equals(obj.ToString().ToLower());
            }
            catch
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
