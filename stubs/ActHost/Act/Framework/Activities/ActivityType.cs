// Stand-in for the CRM SDK's activity type (call, meeting …), as the data file declares them.
using System;

namespace Act.Framework.Activities
{
    public class ActivityType
    {
        internal ActivityType(int id, string name)
        {
            ActivityTypeId = id;
            Name = name;
        }

        public int ActivityTypeId { get; }
        public string Name { get; }
        public int Id => ActivityTypeId;
        /// <summary>The type's record id, made from its number.</summary>
        public Guid ID => DataStore.IdOf("ActivityType:" + ActivityTypeId);
        public Guid ActivityTypeGuid => ID;
        /// <summary>The type's icon (none for the types a data file declares).</summary>
        public System.Drawing.Image Image { get; internal set; }

        public override string ToString() => Name;
    }
}
