namespace ValroTix.Web.Controls
{
    public partial class InsertMergeFieldForm
    {
        /// <summary>The record type of the user's own record in a merge token ({MYRECORD.FIELD}).</summary>
        private const string MY_RECORD = "MYRECORD";
        private const string PLUGIN_NOT_AUTHORIZED = "The merge field list is not licensed.";
        private const string SESSION_KEY_MERGE_FIELDS_DICTIONARY = "InsertMergeFieldForm.MergeFields";
    }
}
