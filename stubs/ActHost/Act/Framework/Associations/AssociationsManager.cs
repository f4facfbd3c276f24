// Stand-in for the CRM SDK's entry to associations: hands out the manager for a pair of record kinds.
using Act.Framework.MutableEntities;

namespace Act.Framework.Associations
{
    public class AssociationsManager
    {
        private readonly ActFramework framework;

        internal AssociationsManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public AssociationManager GetAssociationManager(MutableEntity one, MutableEntity two) => new AssociationManager(framework);
    }
}
