// Stand-in for the CRM SDK's refusal of a value a record's field does not take.
using System;

namespace Act.Framework.MutableEntities
{
    public class MutableEntityMetaDataArgumentException : ArgumentException
    {
        public MutableEntityMetaDataArgumentException(string message) : base(message) { }
    }
}
