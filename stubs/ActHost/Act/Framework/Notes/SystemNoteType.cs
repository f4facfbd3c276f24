// Stand-in for the CRM SDK's built-in note types.
namespace Act.Framework.Notes
{
    public enum SystemNoteType
    {
        Notepad = 0,
        Details = 1
    }
}
