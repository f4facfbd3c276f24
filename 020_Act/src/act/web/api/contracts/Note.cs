namespace act.web.api.contracts
{
    /// <summary>A CRM note as the web API's /api/notes/{id} returns it.</summary>
    public class Note
    {
        public string Id { get; set; }

        public string NoteText { get; set; }
    }
}
