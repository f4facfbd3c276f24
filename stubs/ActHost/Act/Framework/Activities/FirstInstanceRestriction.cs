// Stand-in for the CRM SDK's choice of which instances of a recurring activity a list holds (the stand-in keeps one instance per activity).
namespace Act.Framework.Activities
{
    public enum FirstInstanceRestriction
    {
        None,
        ExcludeRest,
        FirstInstanceOnly,
        AnyInstance
    }
}
