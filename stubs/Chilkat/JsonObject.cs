// Stand-in for Chilkat.JsonObject: a flat JSON object of text members.
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Chilkat
{
    public class JsonObject
    {
        private readonly Dictionary<string, string> members = new Dictionary<string, string>();

        /// <summary>Sets the member to the builder's text.</summary>
        public bool UpdateSb(string jsonPath, StringBuilder sb)
        {
            members[jsonPath] = sb.ToString();
            return true;
        }

        public override string ToString()
        {
            return "{" + string.Join(",", members.Select(m => HttpUtility.JavaScriptStringEncode(m.Key, true) + ":" + HttpUtility.JavaScriptStringEncode(m.Value, true))) + "}";
        }
    }
}
