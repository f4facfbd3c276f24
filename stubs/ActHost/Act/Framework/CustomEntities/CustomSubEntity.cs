// Stand-in for the CRM SDK's record of a custom table that hangs under a contact, company, group or opportunity.
namespace Act.Framework.CustomEntities
{
    public class CustomSubEntity : CustomEntity
    {
    }
}
