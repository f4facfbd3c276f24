namespace ValroTix.Core
{
    public partial class ParentTableLinkSettings
    {
        /// <summary>
        /// A new link names no table, field or display field.
        /// </summary>
        private void Initialize()
        {
            ParentTableName = "";
            FieldName = "";
            DisplayFieldAlias = "";
        }
    }
}
