using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;

namespace ValroTix.Web.Controls
{
    public class AdminXML
    {
        public virtualDirectoryStore virtualDirectoryStore { get; set; }
    }

    public class virtualDirectoryStore
    {
        /// <summary>
        /// SerializeXmlNode turns a single XML element into an object and repeated elements into an
        /// array, so this property has to bind either shape.
        /// </summary>
        [JsonConverter(typeof(SingleValueArrayConverter<virtualDirectory>))]
        public List<virtualDirectory> virtualDirectory { get; set; }
        public virtualDirectoryStore()
        {
            this.virtualDirectory = new List<virtualDirectory>();
        }
    }
    public class database
    {
        /// <summary>
        /// SerializeXmlNode writes XML attributes as keys prefixed with "@".
        /// </summary>
        [JsonProperty("@dbname")]
        public string dbname { get; set; }
        [JsonProperty("@dbHost")]
        public string dbHost { get; set; }
    }
}
