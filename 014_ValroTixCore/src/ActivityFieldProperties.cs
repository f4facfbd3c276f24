namespace ValroTix.Core
{
    /// <summary>
    /// The supported properties for Activity fields.
    /// </summary>
    /// <remarks>
    /// The purpose of this class is to describe the properties that can 
    /// be used to control creation of an Activity field.
    /// </remarks>
    public class ActivityFieldProperties
    {
    }
}
