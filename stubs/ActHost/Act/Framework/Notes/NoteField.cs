// Stand-in for the CRM SDK's well-known note fields.
namespace Act.Framework.Notes
{
    public enum NoteField
    {
        Date
    }
}
