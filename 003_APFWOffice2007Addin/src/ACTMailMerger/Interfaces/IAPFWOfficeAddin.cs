namespace ACTMailMerger.Interfaces
{
    /// <summary>
    /// What the mail-merge application serves over .NET Remoting (tcp://localhost:&lt;port&gt;/ACTMailMerger.soap) to the
    /// Office add-in running in the Word, Excel or PowerPoint it opened a mail-merge document in.
    /// </summary>
    public interface IAPFWOfficeAddin
    {
        /// <summary>
        /// Does nothing: the add-in calls it once to learn that the application is reachable.
        /// </summary>
        void Test();

        /// <summary>
        /// Takes the document saved at <paramref name="localPath"/> as the template or attachment named
        /// <paramref name="serverFilename"/>.
        /// </summary>
        void Save(string localPath, string serverFilename);

        /// <summary>
        /// True when the open document is an attachment, false when it is a template.
        /// </summary>
        bool IsAttachment();

        /// <summary>
        /// The regarding text of the quote being merged, or empty when the document is not a quote.
        /// </summary>
        string GetQuoteRegarding();

        /// <summary>
        /// Records a history for the contacts the document <paramref name="documentId"/> was merged for, with the file
        /// at <paramref name="attachmentPath"/> attached when <paramref name="attachDocument"/> is set.
        /// </summary>
        void CreateContactHistory(string documentId, string regarding, bool attachDocument, string attachmentPath, string printStatus);
    }
}
