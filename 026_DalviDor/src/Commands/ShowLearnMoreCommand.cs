/*
 * Opens the Learn More address stored in the resources.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

using DalviDor.Properties;

namespace DalviDor.Commands
{
    public class ShowLearnMoreCommand : ICommand
    {
        #region ICommand Members
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Process.Start hands the resource string to the shell, which opens it with the
            // default handler for that kind of address.
            Process.Start(Resources.ActRibbon_LearnMoreURL);
        }

        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
