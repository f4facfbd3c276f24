using System;
using System.Windows.Forms;
using Act.Outlook.Addin.Shared;
using Act.Outlook.Service.Interfaces;

namespace DalviDor
{
    /// <summary>The desktop add-in's history options: quick attach creates missing contacts, unmatched addresses are shown, My Record is left out.</summary>
    public class HistoryOptions : Form
    {
        private readonly CheckBox createContacts = new CheckBox { Text = "Quick attach creates contacts for unknown addresses", AutoSize = true };
        private readonly CheckBox notifyUnmatched = new CheckBox { Text = "Show the addresses that match no contact", AutoSize = true };
        private readonly CheckBox excludeQuickAttach = new CheckBox { Text = "Leave My Record out of quick attach", AutoSize = true };
        private readonly CheckBox excludeAutoAttach = new CheckBox { Text = "Leave My Record out of automatic history", AutoSize = true };

        public HistoryOptions(IServiceProvider serviceProvider)
        {
            var configuration = (IConfigurationService)serviceProvider.GetService(typeof(IConfigurationService));
            var storage = new ApplicationStorage(new ACTExceptionLogger(serviceProvider));
            bool create;
            bool.TryParse(storage.GetValue(ApplicationStorage.AttachCreateContacts), out create);
            createContacts.Checked = create;
            notifyUnmatched.Checked = configuration.HistoryNotifyOfUnmatchedContacts;
            excludeQuickAttach.Checked = configuration.ExcludeMyRecordOption_QuickAttach;
            excludeAutoAttach.Checked = configuration.ExcludeMyRecordOption_AutoAttach;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { createContacts, notifyUnmatched, excludeQuickAttach, excludeAutoAttach, ok, cancel });
            Controls.Add(panel);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                storage.SetValue(ApplicationStorage.AttachCreateContacts, createContacts.Checked.ToString());
                storage.Save();
                configuration.HistoryNotifyOfUnmatchedContacts = notifyUnmatched.Checked;
                configuration.ExcludeMyRecordOption_QuickAttach = excludeQuickAttach.Checked;
                configuration.ExcludeMyRecordOption_AutoAttach = excludeAutoAttach.Checked;
            };
        }
    }
}
