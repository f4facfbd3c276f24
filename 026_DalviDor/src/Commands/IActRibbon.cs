using Microsoft.Office.Tools.Ribbon;

namespace DalviDor.Commands
{
    /// <summary>
    /// The explorer ribbon as its commands and the database drop-down see it
    /// </summary>
    public interface IActRibbon
    {
        RibbonFactory RibbonFactory { get; }

        /// <summary>
        /// Whether the buttons that need the database are enabled
        /// </summary>
        bool Enabled { get; set; }

        bool SynchronizeNowEnabled { get; set; }

        string DatabaseToolTip { get; }

        /// <summary>
        /// Enables Change Preferences only while the primary database is the active one
        /// </summary>
        void SetPreferencesEnabled();
    }
}
