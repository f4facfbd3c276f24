// Stand-in for the CRM SDK's note type.
namespace Act.Framework.Notes
{
    public class NoteType
    {
        public NoteType(SystemNoteType type)
        {
            NoteTypeId = (int)type;
            Name = type.ToString();
        }

        public int NoteTypeId { get; }
        public string Name { get; }

        public override string ToString() => Name;
    }
}
