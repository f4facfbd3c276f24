using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.UI.Dialogs;
using Act.WebAPI;

using DalviDor.Properties;

namespace DalviDor.Commands
{
    /// <summary>
    ///     This class implements ICommand, which can be bound to commands for the UI, 
    /// and enables us to expose changing preference functionality in the ACT! addin ribbon
    /// as ICommand.
    /// </summary>
    public class ChangePrefsCommand : ICommand
    {
        #region ICommand Members
        /// <summary>
        ///     Checks to see if the preferences can be changed currently
        /// 
        /// </summary>
        /// <param name="parameter">currently unused for this command, unsure of any use?</param>
        /// <returns>
        /// true if we can, false otherwise
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // Preferences can only be changed on the primary database, and only while it is
            // connected.
            var Ds = ServiceContainer.Current.Get<IActDatabaseService>();
            // make sure we're in a primary database, and connected.
            return Ds.ActiveDatabase.Connected && Ds.ActiveDatabase.IsPrimary;
        }

        /// <summary>
        /// Shows the preferences dialog, allows the user to adjust preferences
        /// </summary>
        /// <param name="parameter"></param>
        public async void Execute(object parameter)
        {
            // Runs as async void from the ribbon, so callers cannot await it or see its
            // exceptions.
            var log = ServiceContainer.Current.Get<ILogSupport>();
            var primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;
            Preferences preferenceDialog = new Preferences();
            log.LogDebug("ChangePreferences_Click * Dialog created");
            try
            {
                // Preferences are invalidated before the dialog is shown.
                await primaryServer.Preferences.LoadPreferences();
                bool? dialogResult = false;
                log.LogDebug("ChangePreferences_Click * -> BeginInvoke");
                // Awaiting the dispatcher operation means dialogResult is read only after the
                // modal dialog has closed.
                await preferenceDialog.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            try
                            {
                                log.LogDebug("ChangePreferences_Click * BeginInvoke * ShowDialog");
                                dialogResult = preferenceDialog.ShowDialog(true);
                            }
                            catch (Exception ex)
                            {
                                // A failed ShowDialog leaves dialogResult false, which counts as a
                                // cancel.
                                log.LogDebug(string.Format("ChangePreferences_Click * BeginInvoke * !!! Exception {0}", ex.Message));
                            }
                        }
                    )
                );
                log.LogDebug("ChangePreferences_Click * <- BeginInvoke");
                // Both null and false count as cancelled.
                if (dialogResult == true) // ok, otherwise cancelled.
                {
                    log.LogDebug(string.Format("ChangePreferences_Click * changes {0}",
                        string.Join(", ", preferenceDialog.ChangedPreferences.Select(p => p.Key))));

                    List<string> changeSummaryMessages = new List<string>();
                    // Nothing is saved when the dialog reports no changes.
                    if (preferenceDialog.ChangedPreferences.Any())
                    {
                        IPreferenceService preferenceService = primaryServer.Preferences;
                        Dictionary<string, SystemPreferenceList> changeSummary =
                            await preferenceService.SetPreferences(preferenceDialog.ChangedPreferences);
                        // Categories are listed in the order Edited, Added, Failed. A category
                        // missing from the summary adds no line.
                        GetSummaryMessage("EDITED", "Edited:", changeSummary, changeSummaryMessages);
                        GetSummaryMessage("ADDED", "Added:", changeSummary, changeSummaryMessages);
                        GetSummaryMessage("FAILED", "Failed:", changeSummary, changeSummaryMessages);
                        // The toast says saved only when something was edited or added; otherwise it
                        // lists what failed.
                        if (changeSummaryMessages.Any())
                        {
                            primaryServer.Preferences.SetRecordingOptions();
                            bool saved = changeSummary.ContainsKey("EDITED") || changeSummary.ContainsKey("ADDED");

                            // The toast is shown through the dialog's dispatcher, on its UI
                            // thread.
                            await preferenceDialog.Dispatcher.BeginInvoke(
                                new Action(
                                    () =>
                                    {
                                        ServiceContainer.Notifications.ShowNotification(
                                            saved ? Resources.Prefs_Save_Toast_Header : Resources.ActRibbon_Preferences, 
                                            saved ? Resources.ActRibbon_PrefsSaved : string.Join("\n", changeSummaryMessages), 
                                            Corner.BottomRight, 
                                            saved ? ToastType.Information : ToastType.Error);
                                    }
                                )
                            );
                        }
                    }
                    else
                    {
                        log.LogDebug("ChangePreferences_Click * Preferences NOT changed");
                    }
                }
            }
            catch (Exception ex)
            {
                log.LogDebug(string.Format("ChangePreferences_Click * !!! Exception {0}", ex.Message));
            }
            log.LogDebug("<<ChangePreferences_Click");
        }

        /// <summary>
        /// Appends one line per category found. The keys are joined with newline-tab so each sits
        /// on its own indented line, and an empty set shows "NONE".
        /// </summary>
        void GetSummaryMessage(string category, string messagePrefix,
            Dictionary<string, SystemPreferenceList> changeSummary, List<string> changeSummaryMessages)
        {
            SystemPreferenceList set;
            if (!changeSummary.TryGetValue(category, out set)) return;
            string changeDisplay = set.Any() ? string.Join("\n\t", set.Select(kv => kv.Key)) : "NONE";
            changeSummaryMessages.Add(string.Format("{0}\t{1}", messagePrefix, changeDisplay));
        }

        /// <summary>
        /// Event which can be used to bind this Commmand with a UI
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
