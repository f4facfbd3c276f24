// Stand-in for the recipients of an Outlook item: an in-memory list that also backs the To, CC and BCC texts.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class RecipientsObject : ComList<Recipient>, Recipients
    {
        public Recipient Add(string Name) => Add(Name, (int)OlMailRecipientType.olTo);

        public void Remove(int Index) => List.RemoveAt(Index - 1);

        public bool ResolveAll() => List.All(r => r.Resolve());

        internal Recipient Add(string text, int type)
        {
            var r = new RecipientObject(text, type);
            List.Add(r);
            return r;
        }

        internal string Get(int type) => string.Join("; ", List.Where(r => r.Type == type).Select(r => r.Name));

        // Replaces the recipients of one type with those in a ';' or ',' separated text.
        internal void Set(int type, string text)
        {
            List.RemoveAll(r => r.Type == type);
            foreach (string part in (text ?? "").Split(';', ','))
                if (part.Trim().Length > 0) Add(part, type);
        }

        internal IEnumerable<Recipient> All => List;
    }
}
