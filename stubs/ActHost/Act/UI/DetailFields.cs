// Stand-in for the field layout of the CRM desktop program's contact and company detail views: a label and a pick-list control per field of the current record.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.MutableEntities;
using Act.UI.PickList;

namespace Act.UI
{
    internal class DetailFields : Panel
    {
        private readonly ActApplication application;
        private readonly bool contacts;

        /// <summary>The fields of the view's record kind, or null for a view that is no contact or company detail view.</summary>
        internal static DetailFields For(ActApplication application, string viewName)
        {
            if (!viewName.Contains("DetailView")) return null;
            if (viewName.Contains("Contact")) return new DetailFields(application, true);
            if (viewName.Contains("Company")) return new DetailFields(application, false);
            return null;
        }

        private DetailFields(ActApplication application, bool contacts)
        {
            this.application = application;
            this.contacts = contacts;
            Name = "PanelDetail";
            Dock = DockStyle.Top;
            AutoScroll = true;
            MutableEntityFieldDescriptor[] fields = contacts
                ? application.ActFramework.Contacts.GetContactFieldDescriptors().Cast<MutableEntityFieldDescriptor>().ToArray()
                : application.ActFramework.Companies.GetCompanyFieldDescriptors().Cast<MutableEntityFieldDescriptor>().ToArray();
            int y = 6;
            foreach (MutableEntityFieldDescriptor field in fields)
            {
                Controls.Add(new Label { Text = field.DisplayName, Location = new Point(8, y + 3), Size = new Size(130, 20) });
                Controls.Add(contacts ? (Control)new NuPicklistControl(field) : new CompanyPickListControl(field));
                Controls[Controls.Count - 1].SetBounds(140, y, 260, 24);
                y += 28;
            }
            Height = Math.Min(y + 4, 240);
            Bind(this, EventArgs.Empty);
            if (contacts) application.CurrentContactChanged += Bind; else application.CurrentCompanyChanged += Bind;
        }

        private void Bind(object sender, EventArgs e)
        {
            MutableEntity record = contacts ? (MutableEntity)application.ApplicationState.CurrentContact : application.ApplicationState.CurrentCompany;
            foreach (BasePickListControl field in Controls.OfType<BasePickListControl>()) field.Bind(record);
        }

        protected override void Dispose(bool disposing)
        {
            application.CurrentContactChanged -= Bind;
            application.CurrentCompanyChanged -= Bind;
            base.Dispose(disposing);
        }
    }
}
