// Stand-in for the CRM desktop program's plug-in contract: the program creates each plug-in and calls OnLoad with itself.
namespace Act.UI
{
    public interface IPlugin
    {
        void OnLoad(ActApplication actApp);
        void OnUnLoad();
    }
}
