namespace DalviDorAPFW.Controls
{
    using System;
    using System.Windows.Forms;

    using Act.Outlook.Addin.Shared;
    using Act.Outlook.Service.Interfaces;

    /// <summary>
    /// A page of the history options: labelled choices loaded when the add-in's services are given, and saved by
    /// SaveSettings into the add-in's storage (by preference name) and its configuration.
    /// </summary>
    public abstract class OptionsPage : UserControl
    {
        private readonly TableLayoutPanel rows = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
        private IServiceProvider serviceProvider;

        protected OptionsPage()
        {
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.Controls.Add(rows);
        }

        public IServiceProvider ServiceProvider
        {
            get { return this.serviceProvider; }
            set
            {
                this.serviceProvider = value;
                this.LoadSettings();
            }
        }

        protected ApplicationStorage Storage => APFWAddinActionHandler.AppPreferences;

        protected IConfigurationService Configuration => this.serviceProvider.GetService(typeof(IConfigurationService)) as IConfigurationService;

        protected abstract void LoadSettings();

        public abstract void SaveSettings();

        /// <summary>Adds a labelled row (no label: the control spans the row).</summary>
        protected T Row<T>(string label, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            if (label != null)
            {
                rows.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            }
            rows.Controls.Add(control);
            if (label == null)
            {
                rows.SetColumnSpan(control, 2);
            }
            return control;
        }

        /// <summary>Fills the combo box with the enumeration, selecting the stored choice or else the default.</summary>
        protected void LoadChoice(ComboBox comboBox, string preference, object defaultValue)
        {
            object value = defaultValue;
            string stored = this.Storage.GetValue(preference);
            if (stored != null && Enum.IsDefined(defaultValue.GetType(), stored))
            {
                value = Enum.Parse(defaultValue.GetType(), stored);
            }
            FrameworkEnumPreference.PopulateComboBox(defaultValue.GetType(), comboBox, value);
        }

        protected void SaveChoice(ComboBox comboBox, string preference, Type enumerationType)
        {
            object value = FrameworkEnumPreference.GetComboBoxValue(enumerationType, comboBox);
            if (value != null)
            {
                this.Storage.SetValue(preference, value.ToString());
            }
        }

        protected bool LoadFlag(string preference, bool defaultValue)
        {
            bool value;
            return bool.TryParse(this.Storage.GetValue(preference), out value) ? value : defaultValue;
        }
    }
}
