// Stand-in for the CRM SDK's opportunity manager: creates, finds, lists and describes opportunity records of the in-memory database.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Opportunities
{
    public class OpportunityManager : MutableEntityManager
    {
        internal OpportunityManager(ActFramework framework) : base(framework, DataStore.Opportunity) { }

        internal override MutableEntity NewEntity() => new Opportunity();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new OpportunityFieldDescriptor(column);

        public Opportunity CreateOpportunity() => Create<Opportunity>();

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria, IFilterCriteria[] filters) =>
            new OpportunityList(Filter(Fetch<Opportunity>(null, sortCriteria), filters), GetMutableEntityFieldDescriptors());

        public OpportunityList GetOpportunities(Guid[] ids, SortCriteria[] sortCriteria) => List(ids, sortCriteria);

        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(StandardOpportunityField field) => GetMutableEntityFieldDescriptor(field.ToString());

        public OpportunityList GetOpportunitiesByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        public OpportunityList GetOpportunityAsOpportunityList(Opportunity opportunity) => List(new[] { opportunity.ID }, null);

        public OpportunityFieldDescriptor[] GetOpportunityFieldDescriptors() => GetMutableEntityFieldDescriptors().Cast<OpportunityFieldDescriptor>().ToArray();

        public OpportunityFieldDescriptor GetOpportunityFieldDescriptor(string name) => (OpportunityFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        public OpportunityFieldDescriptor GetOpportunityFieldDescriptor(string name, bool isRealName) => GetOpportunityFieldDescriptor(name);

        public OpportunityFieldDescriptor GetOpportunityFieldDescriptor(string name, FieldNameType nameType) => GetOpportunityFieldDescriptor(name);

        public OpportunityFieldDescriptor[] GetOpportunityFieldDescriptors(Database.FieldDataType[] types) => Descriptors(types).Cast<OpportunityFieldDescriptor>().ToArray();

        public OpportunityFieldDescriptor GetFieldDescriptor(string name) => GetOpportunityFieldDescriptor(name);

        internal OpportunityList List(Guid[] ids, SortCriteria[] sortCriteria) => new OpportunityList(Fetch<Opportunity>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
