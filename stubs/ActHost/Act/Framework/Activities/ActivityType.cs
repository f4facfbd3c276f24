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

        public override string ToString() => Name;
    }
}
