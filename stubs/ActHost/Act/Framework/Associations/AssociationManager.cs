// Stand-in for the CRM SDK's manager of the associations between two kinds of record; the data file declares them
// (<Association one="c1" two="c2" role="Spouse"/>), and a record's associations are read from either end.
using System.Collections.Generic;
using Act.Framework.MutableEntities;

namespace Act.Framework.Associations
{
    public class AssociationManager
    {
        private readonly ActFramework framework;

        internal AssociationManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The associations of the record, each with the record as EntityOne and the other end as EntityTwo.</summary>
        public Association[] GetAssociations(MutableEntity record)
        {
            var list = new List<Association>();
            foreach (var a in framework.Store.Associations)
            {
                if (a.Item1 != record.ID && a.Item2 != record.ID) continue;
                MutableEntity other = framework.Fetch(a.Item1 == record.ID ? a.Item2 : a.Item1);
                if (other != null) list.Add(new Association(record, other, a.Item3));
            }
            return list.ToArray();
        }
    }
}
