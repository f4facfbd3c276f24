/*
 * Options dialog whose three tab controls share one service provider and save their settings
 * together when OK is pressed.
 */
namespace DalviDorAPFW.Forms
{
    using System;
    using System.Windows.Forms;

    using Act.Outlook.Addin.Shared;

    public partial class HistoryOptions : Form
    {
        private readonly IServiceProvider serviceProvider;

        public HistoryOptions(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;

            InitializeComponent();
            // Passed only after InitializeComponent has created the child controls.
            this.recordHistoryOptions.ServiceProvider = this.serviceProvider;
            this.inboundOptions.ServiceProvider = this.serviceProvider;
            this.attachOptions.ServiceProvider = this.serviceProvider;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.recordHistoryOptions.SaveSettings();
                this.inboundOptions.SaveSettings();
                this.attachOptions.SaveSettings();
            }
            catch (Exception exception)
            {
                // A failure in any SaveSettings call skips the later ones; it is logged through
                // the registered action handler, and the dialog still closes with OK.
                var errorHandler = this.serviceProvider.GetService(typeof(IACTAddinActionHandler)) as IACTAddinActionHandler;
                if (errorHandler != null)
                {
                    ((IACTExceptionLogger)errorHandler).LogException(exception, false);
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
