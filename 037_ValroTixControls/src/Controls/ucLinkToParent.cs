using System;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using DevExpress.XtraEditors;
using ValroTix.Common;

namespace ValroTix.Controls
{
    /// <summary>
    /// The record of the parent table a record links to (its ID is the link field's value), shown as the parent record.
    /// </summary>
    public class ucLinkToParent : ucLinkControl
    {
        string selectedParentRecord;

        public string ParentTablename { get; set; }
        public string LinkTableName { get; set; }
        /// <summary>The parent record's ID as text (empty: none).</summary>
        public string SelectedParentRecord
        {
            get { return selectedParentRecord; }
            set
            {
                selectedParentRecord = value;
                CustomSubEntity record = SelectedRecord as CustomSubEntity;
                txtLink.Text = record == null ? value : record.ToString();
            }
        }

        /// <summary>The parent record of the ID, or null.</summary>
        public object SelectedRecord
        {
            get
            {
                Guid id;
                CustomEntityDescriptor table = string.IsNullOrEmpty(ParentTablename) ? null : Launcher.ActFramework.CustomEntities.GetEntityDescriptor(ParentTablename);
                if (table == null || !Guid.TryParse(selectedParentRecord, out id)) return null;
                var records = Launcher.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table).GetCustomEntitiesByID(null, id);
                return records.Count > 0 ? records[0] : null;
            }
        }
    }
}
