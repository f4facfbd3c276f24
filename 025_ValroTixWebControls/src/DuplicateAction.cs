namespace ValroTix.Web.Controls
{
    /// <summary>
    /// What the spreadsheet import does with a record that already exists (ImportData's duplicate choice, in the order
    /// of its drop-down).
    /// </summary>
    public enum DuplicateAction
    {
        Overwrite,
        OverwriteIfBlank,
        Skip
    }
}
