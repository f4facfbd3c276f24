/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace ValroTix.Core
{
    public class EmailFieldProperties
    {
        public EmailFieldProperties()
        {
        }
    }
}
