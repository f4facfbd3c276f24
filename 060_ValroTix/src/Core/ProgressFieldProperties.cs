/*
 * Declares an empty properties type with no settings beyond its constructor.
 */
namespace ValroTix.Core
{
    public class ProgressFieldProperties
    {
        public ProgressFieldProperties()
        {
        }
    }
}
