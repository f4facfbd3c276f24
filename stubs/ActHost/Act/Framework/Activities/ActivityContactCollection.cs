// Stand-in for the CRM SDK's contacts of an activity: adding or clearing them links the activity to the contacts at once.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Contacts;

namespace Act.Framework.Activities
{
    public class ActivityContactCollection : IEnumerable<ActivityContact>
    {
        private readonly Activity activity;

        internal ActivityContactCollection(Activity activity)
        {
            this.activity = activity;
        }

        private List<ActivityContact> Items => activity.GetContacts().Cast<Contact>().Select(c => new ActivityContact(c)).ToList();

        public int Count => Items.Count;
        public ActivityContact this[int index] => Items[index];

        public void Add(Contact contact) => activity.LinkTo(contact);

        public void Clear() => activity.SetContacts(null);

        public IEnumerator<ActivityContact> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
