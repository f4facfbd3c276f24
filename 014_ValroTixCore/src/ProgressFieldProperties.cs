namespace ValroTix.Core
{
    /// <summary>
    /// The supported properties for Progress fields.
    /// </summary>
    /// <remarks>
    /// The purpose of this class is to describe the properties that can 
    /// be used to control creation of a Progress field.
    /// </remarks>
    public class ProgressFieldProperties
    {
    }
}
