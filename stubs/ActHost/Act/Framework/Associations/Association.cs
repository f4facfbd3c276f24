// Stand-in for the CRM SDK's association (relationship) between two records, with its field values (e.g. the role).
using System.Collections;
using Act.Framework.MutableEntities;

namespace Act.Framework.Associations
{
    public class Association
    {
        internal Association(MutableEntity one, MutableEntity two, string role)
        {
            EntityOne = one;
            EntityTwo = two;
            Fields[StandardField.RoleX] = role;
        }

        public MutableEntity EntityOne { get; }
        public MutableEntity EntityTwo { get; }
        /// <summary>The association's values by StandardField; a field without a value gives null.</summary>
        public Hashtable Fields { get; } = new Hashtable();
    }
}
