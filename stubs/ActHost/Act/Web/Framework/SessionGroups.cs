// Stand-in for the CRM web program's groups of a session (named apart from Act.Framework.Lookups.GroupLookup, which code importing both namespaces names): the group the user has open.
namespace Act.Web.Framework
{
    public class SessionGroups
    {
        /// <summary>The id of the group the user has open (as the group detail view sets it); null until one is opened.</summary>
        public string CurrentGroupID { get; set; }

        /// <summary>The groups of the current lookup (null until one is set) and its name.</summary>
        public Act.Framework.Groups.GroupList CurrentGroupList { get; private set; }
        public string CurrentLookupName { get; private set; }

        public void SetCurrentGroupList(Act.Framework.Groups.GroupList groups, string lookupName)
        {
            CurrentGroupList = groups;
            CurrentLookupName = lookupName;
        }
    }
}
