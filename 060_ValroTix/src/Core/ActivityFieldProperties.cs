 
/*
 * Declares an empty class whose constructor takes no arguments and does nothing.
 */
namespace ValroTix.Core 
{ 
    public class ActivityFieldProperties
    {
        public ActivityFieldProperties() 
        { 
            
        } 
    } 
} 
