/*
 * Holds five separate lists of strings, one each for navbar, contact, group, company and
 * opportunity settings. Each list sits behind a plain get/set property over a private field. The
 * constructor gives every list an empty instance, so callers can enumerate or add without a null
 * check, though any setter may later replace a list, null included.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ValroTix.Shared;

namespace ValroTix.Core
{
    public class TableOrderSettings
    {
        private List<string> navbarSettings;

        private List<string> contactSettings;

        private List<string> groupSettings;

        private List<string> companySettings;

        private List<string> opportunitySettings;

        public List<string> NavbarSettings
        {
            get
            {
                return navbarSettings;
            }
            set
            {
                navbarSettings = value;
            }
        }

        public List<string> ContactSettings
        {
            get
            {
                return contactSettings;
            }
            set
            {
                contactSettings = value;
            }
        }

        public List<string> GroupSettings
        {
            get
            {
                return groupSettings;
            }
            set
            {
                groupSettings = value;
            }
        }

        public List<string> CompanySettings
        {
            get
            {
                return companySettings;
            }
            set
            {
                companySettings = value;
            }
        }

        public List<string> OpportunitySettings
        {
            get
            {
                return opportunitySettings;
            }
            set
            {
                opportunitySettings = value;
            }
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, which has the same effect because
        /// the setters only store the value. A freshly built instance therefore never holds a null
        /// list.
        /// </summary>
        public TableOrderSettings()
        {
            NavbarSettings = new List<string>();
            ContactSettings = new List<string>();
            GroupSettings = new List<string>();
            CompanySettings = new List<string>();
            OpportunitySettings = new List<string>();
        }
    }
}
