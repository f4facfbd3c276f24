using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Phones;

namespace PrinoLio.Web
{
    public partial class Send
    {
        /// <summary>
        /// Fills the phone field lists, in display-name order: each contact phone field, by the name the phone manager
        /// finds it by. The current contact's list shows the contact's number beside each field.
        /// </summary>
        private void LoadPhoneFieldList()
        {
            var fields = new List<ContactFieldDescriptor>(ACTSessionManager.Framework.Contacts.GetContactFieldDescriptors()
                .Where(f => f.ACTFieldType == FieldDataType.Phone));
            fields.Sort(new cfdSorter());

            ddPhoneNumbers.Items.Clear();
            ddLookupNumbers.Items.Clear();
            foreach (ContactFieldDescriptor field in fields)
            {
                string name = field.TableName + "." + field.ColumnName;
                var number = currentContact == null ? null : field.GetValue(currentContact);
                ddPhoneNumbers.Items.Add(new ListItem(number == null ? field.DisplayName : field.DisplayName + ": " + number, name));
                ddLookupNumbers.Items.Add(new ListItem(field.DisplayName, name));
            }
        }
    }
}
