// Stand-in for the CRM SDK's new activity before it is saved: its values are set, then Update saves it as an activity.
namespace Act.Framework.Activities
{
    public class ActivityTemplate : Activity
    {
    }
}
