// Stand-in for the CRM desktop program's view contract: a view has its own command bars and can be redrawn.
namespace Act.UI
{
    public interface IView
    {
        object GetCommandBarCollection();
        void RefreshView();
    }
}
