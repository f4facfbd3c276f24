// Stand-in for the CRM SDK's company manager: creates, finds, lists and describes company records of the in-memory database.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Companies
{
    public class CompanyManager : MutableEntityManager
    {
        internal CompanyManager(ActFramework framework) : base(framework, DataStore.Company) { }

        internal override MutableEntity NewEntity() => new Company();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new CompanyFieldDescriptor(column);

        public Company CreateCompany() => Create<Company>();

        /// <summary>A new company named as the contact's company field (not yet saved).</summary>
        public Company CreateCompanyFromContact(Contacts.Contact contact)
        {
            Company company = CreateCompany();
            company.Name = contact.Company;
            return company;
        }

        /// <summary>The companies the contact is linked to.</summary>
        public CompanyList GetCompaniesByStaticContact(Contacts.Contact contact, SortCriteria[] sortCriteria) => List(Store.Linked(contact.ID, TableName).ToArray(), sortCriteria);

        public CompanyList GetCompanies(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public CompanyList GetCompanies(SortCriteria[] sortCriteria, IFilterCriteria[] filters) =>
            new CompanyList(Filter(Fetch<Company>(null, sortCriteria), filters), GetMutableEntityFieldDescriptors());

        public CompanyList GetCompaniesByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        public CompanyList GetCompanyAsCompanyList(Company company) => List(new[] { company.ID }, null);

        public CompanyFieldDescriptor[] GetCompanyFieldDescriptors() => GetMutableEntityFieldDescriptors().Cast<CompanyFieldDescriptor>().ToArray();

        public CompanyFieldDescriptor GetCompanyFieldDescriptor(string name) => (CompanyFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        public CompanyFieldDescriptor GetCompanyFieldDescriptor(string name, bool isRealName) => GetCompanyFieldDescriptor(name);

        public CompanyFieldDescriptor GetCompanyFieldDescriptor(string name, FieldNameType nameType) => GetCompanyFieldDescriptor(name);

        public CompanyFieldDescriptor[] GetCompanyFieldDescriptors(Database.FieldDataType[] types) => Descriptors(types).Cast<CompanyFieldDescriptor>().ToArray();

        public CompanyFieldDescriptor GetFieldDescriptor(string name) => GetCompanyFieldDescriptor(name);

        internal CompanyList List(Guid[] ids, SortCriteria[] sortCriteria) => new CompanyList(Fetch<Company>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
