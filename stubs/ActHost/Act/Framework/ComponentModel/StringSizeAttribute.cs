// Stand-in for the CRM SDK's attribute of a text field that gives its size in characters.
using System;

namespace Act.Framework.ComponentModel
{
    public class StringSizeAttribute : Attribute
    {
        public StringSizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }
}
