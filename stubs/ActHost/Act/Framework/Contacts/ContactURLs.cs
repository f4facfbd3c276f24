// Stand-in for the CRM SDK's web links of contacts: read from the user preference "ContactURLs", one "group<TAB>name<TAB>url" a line.
using System.Collections;
using System.Linq;
using Act.Framework.Preferences;

namespace Act.Framework.Contacts
{
    public class ContactURLs
    {
        public ContactURLs(UserPreferences preferences, string key, ContactManager contacts)
        {
            foreach (string line in preferences.GetStringValue("ContactURLs" + key, "").Split('\n'))
            {
                string[] parts = line.Trim('\r').Split('\t');
                if (parts.Length < 3) continue;
                MutableEntityURLGroup group = MutableEntityURLGroups.Cast<MutableEntityURLGroup>().FirstOrDefault(g => g.Name == parts[0]);
                if (group == null) MutableEntityURLGroups.Add(group = new MutableEntityURLGroup(parts[0]));
                group.MutableEntityURLs.Add(new MutableEntityURL(parts[1], parts[2]));
            }
        }

        public ArrayList MutableEntityURLGroups { get; } = new ArrayList();
    }
}
