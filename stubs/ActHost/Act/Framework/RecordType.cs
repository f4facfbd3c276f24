// Stand-in for the CRM SDK's kinds of main record.
namespace Act.Framework
{
    public enum RecordType
    {
        Contact,
        Company,
        Group,
        Opportunity
    }
}
