namespace ValroTix.Web.Controls
{
    /// <summary>The contact picker's view-state and session keys and the callback text that saves its selection.</summary>
    internal static class CV
    {
        public const string CALLBACK_SAVE = "save";
        public const string CONTACTOR = "ContactPicker.Saved";
        public const string ACTSESSION_CONTACTOR = "ContactPicker.EditValue";
        public const string ACTSESSION_SUBENTITY = "ContactPicker.SubEntity_";
        public const string CONTACTIDS = "ContactPicker.IDList";
    }
}
