// Stand-in for the CRM SDK's named group of web links.
using System.Collections;

namespace Act.Framework
{
    public class MutableEntityURLGroup
    {
        internal MutableEntityURLGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public ArrayList MutableEntityURLs { get; } = new ArrayList();
    }
}
