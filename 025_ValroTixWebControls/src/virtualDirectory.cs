/*
 * Holds a virtual directory's name and its database list, accepting JSON that gives either one
 * database object or an array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace ValroTix.Web.Controls
{
    public class virtualDirectory
    {
        [JsonProperty("@name")]
        public string Name { get; set; }
        [JsonConverter(typeof(SingleValueArrayConverter<database>))]
        public List<database> database { get; set; }

        public virtualDirectory ()
        {
            // The list starts empty, so it is not null when the JSON omits it.
            database = new List<database>();
        }
    }
}
