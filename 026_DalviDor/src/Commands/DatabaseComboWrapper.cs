/*
 * Binds a ribbon drop-down to the Act! database service. Configure fills the drop-down with one
 * item per database, each tagged with its ActDatabase, and preselects the primary one. A user
 * selection activates the tagged database by name. A change of active database enables or disables
 * the ribbon and updates the preferences state. Dispose detaches both event handlers.
 */
using System;

using Microsoft.Office.Tools.Ribbon;

using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API;

namespace DalviDor.Commands
{
    public class DatabaseComboWrapper : IDisposable
    {
        #region Constructor

        public DatabaseComboWrapper(RibbonDropDown dropDown, IActRibbon ribbon)
        {
            _ribbon = ribbon;
            _databaseCombo = dropDown;
            // Dispose detaches this handler and the ActiveDatabaseChanged handler added in
            // Configure; both must be removed to stop callbacks into this wrapper.
            _databaseCombo.SelectionChanged += DatabaseCombo_SelectionChanged;
            Configure();
        }
        #endregion

        #region Configuration
        private void Configure()
        {
            IActDatabaseService databaseService =
                ServiceContainer.Current.Get<IActDatabaseService>();
            databaseService.ActiveDatabaseChanged += Db_ActiveDatabaseChanged;
            var databases = databaseService.Databases;
            RibbonDropDownItem selectedDatabase = null;
            foreach (ActDatabase db in databases)
            {
                RibbonDropDownItem item =
                    _ribbon.RibbonFactory.CreateRibbonDropDownItem();
                item.Label = db.Name;
                // If several databases report IsPrimary, the last one becomes the selection; with
                // none, SelectedItem is left untouched.
                if (db.IsPrimary)
                    selectedDatabase = item;
                item.Tag = db;
                _databaseCombo.Items.Add(item);
            }
            if (selectedDatabase != null)
                _databaseCombo.SelectedItem = selectedDatabase;
            // Sets the preferences state for the current database before any change event has
            // arrived.
            _ribbon.SetPreferencesEnabled();
        }
        #endregion

        #region Event Handlers
        // Change to other databases also means we disable/enable server-only functions
        void Db_ActiveDatabaseChanged(object sender, EventArgs e)
        {
            ActDatabase db =
                ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            // The whole ribbon follows the connection state of the new active database.
            _ribbon.Enabled = db.Connected;
            _ribbon.SetPreferencesEnabled();
        }

        void DatabaseCombo_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            IActDatabaseService databaseService =
                ServiceContainer.Current.Get<IActDatabaseService>();
            // The Tag set in Configure is cast back to ActDatabase, and activation goes through
            // its name string.
            databaseService.ActivateDatabase(((ActDatabase)_databaseCombo.SelectedItem.Tag).Name);
        }
        #endregion
        #region IDisposable Methods & Members
        // This is practically the same as saying we can't
        // switch databases after we turn the thing off once. A
        // more advanced solution would be to track and destroys.
        public void Dispose()
        {
            // Clearing _ribbon makes any later Dispose call do nothing.
            if (_ribbon != null)
            {
                _ribbon = null;
                _databaseCombo.SelectionChanged -= DatabaseCombo_SelectionChanged;
                
                IActDatabaseService databaseService =
                    ServiceContainer.Current.Get<IActDatabaseService>();
                databaseService.ActiveDatabaseChanged -= Db_ActiveDatabaseChanged;
            }
        }

        #endregion

        #region Private Instance Fields
        private RibbonDropDown _databaseCombo;
        private IActRibbon _ribbon;
        #endregion
    }
}
