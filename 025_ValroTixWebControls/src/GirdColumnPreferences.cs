/*
 * Carries a grid's column settings and a save-filters flag, starting with an empty column list.
 */
namespace ValroTix.Web.Controls
{
    public class GirdColumnPreferences
    {
        #region Properties

        public System.Collections.Generic.List<ValroTix.Core.CustomizeColumnsObject> Columns { get; set; }

        public bool SaveFilters { get; set; }

        #endregion

        #region Construction

        public GirdColumnPreferences()
        {
            // Columns is non-null after construction, though its public setter can still assign
            // null.
            this.Columns = new System.Collections.Generic.List<ValroTix.Core.CustomizeColumnsObject>();
        }

        #endregion
    }
}
