using System;
using System.Xml.Serialization;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This represents a name value pair.  This object is used as a serialized object
    /// for settings key/value.
    /// </summary>
    /// <typeparam name="TK"></typeparam>
    /// <typeparam name="TV"></typeparam>
    [Serializable]
    [XmlType(TypeName = "Setting")]
    public struct KeyValuePair<TK, TV>
    {
        /// <summary>
        /// The key
        /// </summary>
        public TK Key { get; set; }

        /// <summary>
        /// The value
        /// </summary>
        public TV Value { get; set; }
    }
}
