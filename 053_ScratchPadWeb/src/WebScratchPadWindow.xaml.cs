using Unity;
using ScratchPad;
using ScratchPad.Common;
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Input;

namespace ScratchPadWeb
{
    /// <summary>
    /// Interaction logic for WebScratchPadWindow.xaml
    /// </summary>
    public partial class WebScratchPadWindow : WindowBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebScratchPadWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Configure the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Properties_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exceptions from resolving or configuring are traced and shown to the user, so they
            // never leave the command handler.
            try
            {
                // Check
                if (ScratchPadViewModel != null)
                {
                    // Get the Configure service.
                    IConfigureScratchPad config = this.Container.Resolve<IConfigureScratchPad>();
                    if (config != null)
                    {
                        // Call this to configure (i.e. invoke the UI)
                        config.Configure();
                    } // End if...
                } // End if...
            }
            catch (Exception ex)
            {
                // Write trace output.
                Trace.WriteLine(ex);
                // Show message.
                MessageBox.Show(ex.Message);
            } // End try...catch...
        }

        /// <summary>
        /// Called to determine if the Properties command can be invoked.
        /// Allways returns TRUE.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Properties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled. Whether it does anything is decided in
            // Properties_Executed.
            e.CanExecute = true;
        }
    }
}
