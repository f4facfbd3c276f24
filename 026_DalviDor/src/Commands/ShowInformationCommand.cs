/*
 * Shows the ribbon's database tooltip text in an information message box.
 */
using System;
using System.Windows;
using System.Windows.Input;

using DalviDor.Properties;

namespace DalviDor.Commands
{
    public class ShowInformationCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Any parameter other than an IActRibbon, including null, makes the command do
            // nothing, even though CanExecute always returns true.
            IActRibbon ribbon = parameter as IActRibbon;
            if (ribbon == null) return;
            MessageBox.Show(
                ribbon.DatabaseToolTip,
                Resources.Caption_Title_ActForOutlook,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
        }

        public event EventHandler CanExecuteChanged;
    }
}
