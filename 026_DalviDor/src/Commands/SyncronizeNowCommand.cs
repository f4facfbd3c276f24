/*
 * Starts a manual synchronization and keeps the ribbon's Synchronize Now button disabled while it
 * runs.
 */
using System;
using System.Windows.Input;
using Act.Outlook.API;
using Act.WebAPI;

namespace DalviDor.Commands
{
    public class SyncronizeNowCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var log = ServiceContainer.Current.Get<ILogSupport>();
            // A parameter that is not an IActRibbon still runs the sync; only the enabling and
            // disabling of the button is skipped.
            var ribbon = parameter as IActRibbon;
            try
            {
                LogHelper.LogBegin();
                // The button stays disabled while StartSync runs. If StartSync throws, the catch
                // logs the error and re-enables the button.
                if (ribbon != null)
                    ribbon.SynchronizeNowEnabled = false;
                AddinQUAREVANHelper ai =
                    new AddinQUAREVANHelper(
                        AddinQUAREVANHelper.ServiceProviderType.ActOutlookQUAREVAN);
                ai.StartSync(AddinQUAREVANHelper.SyncRequestType.Manual);
                if (ribbon != null)
                    ribbon.SynchronizeNowEnabled = true;
                // LogEnd is reached only when StartSync returns normally; after an exception, the
                // log gets the error instead.
                LogHelper.LogEnd();
            }
            catch (Exception e)
            {
                log.LogError(e);
                if (ribbon != null)
                    ribbon.SynchronizeNowEnabled = true;
            }
        }

        public event EventHandler CanExecuteChanged;
    }
}
