/*
 * Declares an empty properties type holding no settings, only a constructor.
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
