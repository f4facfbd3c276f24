// Stand-in for an ASP.NET session outside a web server: the values of one session kept in memory.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;

namespace Act.Web.Framework.Core
{
    internal class MemorySessionState : HttpSessionStateBase
    {
        private readonly NameObjectCollection values = new NameObjectCollection();

        public override object this[string name] { get { return values.Get(name); } set { values.Set(name, value); } }
        public override int Count => values.Count;
        public override string SessionID { get; } = Guid.NewGuid().ToString("N");
        public override int LCID { get; set; } = CultureInfo.CurrentCulture.LCID;
        public override NameObjectCollectionBase.KeysCollection Keys => values.Keys;
        public override void Add(string name, object value) => values.Set(name, value);
        public override void Remove(string name) => values.Remove(name);
        public override void Clear() => values.Clear();
        public override void RemoveAll() => values.Clear();
        public override IEnumerator GetEnumerator() => values.GetEnumerator();

        private class NameObjectCollection : NameObjectCollectionBase
        {
            internal object Get(string name) => BaseGet(name);
            internal void Set(string name, object value) => BaseSet(name, value);
            internal void Remove(string name) => BaseRemove(name);
            internal void Clear() => BaseClear();
        }
    }
}
