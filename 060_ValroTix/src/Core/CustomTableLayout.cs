/*
 * Holds a named table layout with its XML text and a default flag; equality and hashing both go by
 * the name, ignoring case.
 */
using System;

namespace ValroTix.Core
{
    public class CustomTableLayout
    {
        string name;
        string layoutXML;
        bool isDefault;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string LayoutXML
        {
            get { return layoutXML; }
            set { layoutXML = value; }
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        public CustomTableLayout()
        {
            this.IsDefault = false;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            try
            {
                // Matches against obj.ToString(), so a plain string equal to the name in any case
                // also matches; a null Name or null obj throws, is caught, and gives false.
                return ((string)this.Name.ToLower()).Equals((string)obj.ToString().ToLower());
            }
            catch
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Throws when Name is null.
            return this.Name.ToLower().GetHashCode();
        }
    }
}
