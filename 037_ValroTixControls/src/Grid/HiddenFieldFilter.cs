using Act.Framework.MutableEntities;

namespace ValroTix.Controls
{
    /// <summary>The fields a user does not fill: those the database keeps itself (read-only ones such as create and edit dates).</summary>
    public static class HiddenFieldFilter
    {
        public static bool IsHidden(MutableEntityFieldDescriptor field)
        {
            return field.IsReadOnly;
        }
    }
}
