// Stand-in for the field layout of the CRM desktop program's contact and company detail views: a label and a pick-list control per field of the current record.
using System;
using System.Collections.Generic;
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
        private MutableEntity shown;
        private Dictionary<string, object> shownValues;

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
            application.ViewUnloaded += Unloaded;
        }

        /// <summary>When the user moves off this view (it stays loaded), the shown record's edits are saved.</summary>
        private void Unloaded(object sender, ViewEventArgs e)
        {
            if (e.View == Parent) Bind(sender, e);
        }

        /// <summary>Saves the edits made to the record shown, then shows the current record.</summary>
        private void Bind(object sender, EventArgs e)
        {
            SaveShown();
            shown = contacts ? (MutableEntity)application.ApplicationState.CurrentContact : application.ApplicationState.CurrentCompany;
            shownValues = shown == null ? null : new Dictionary<string, object>(shown.Values);
            foreach (BasePickListControl field in Controls.OfType<BasePickListControl>()) field.Bind(shown);
        }

        /// <summary>As the program does when the user moves off a record or its view, or the view closes: the record's edits are saved.</summary>
        private void SaveShown()
        {
            object was;
            if (shown != null && shown.Values.Any(v => !shownValues.TryGetValue(v.Key, out was) || !Equals(was, v.Value))) shown.Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) SaveShown();
            application.CurrentContactChanged -= Bind;
            application.CurrentCompanyChanged -= Bind;
            application.ViewUnloaded -= Unloaded;
            base.Dispose(disposing);
        }
    }
}
