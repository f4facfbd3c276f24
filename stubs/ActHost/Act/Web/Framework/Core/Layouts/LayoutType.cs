// Stand-in for the CRM web program's detail layouts that tabs can be added to.
namespace Act.Web.Framework.Core.Layouts
{
    public enum LayoutType
    {
        Contact, Company, Group, Opportunity, Singlewide920
    }
}
