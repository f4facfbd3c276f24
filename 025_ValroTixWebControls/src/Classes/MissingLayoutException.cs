/*
 * Exception type with the standard constructors, including one taking an inner exception, and a
 * protected one for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ValroTix.Web.Controls.Classes
{
    public class MissingLayoutException : Exception
    {
        public MissingLayoutException() : base() { }
        public MissingLayoutException(string message) : base(message) { }
        public MissingLayoutException(string message, Exception ex) : base(message, ex) { }
        /// <summary>
        /// Used when an instance is rebuilt from serialized data.
        /// </summary>
        protected MissingLayoutException(SerializationInfo info, StreamingContext text) : base(info, text) { }
    }
}
