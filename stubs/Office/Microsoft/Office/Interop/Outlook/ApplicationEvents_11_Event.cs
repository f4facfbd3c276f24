// Stand-in for Outlook's application events (Microsoft.Office.Interop.Outlook.ApplicationEvents_11_Event) and their handler delegates.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public delegate void ApplicationEvents_11_NewMailEventHandler();

    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);

    public delegate void ApplicationEvents_11_StartupEventHandler();

    public delegate void ApplicationEvents_11_QuitEventHandler();

    public delegate void ApplicationEvents_11_MAPILogonCompleteEventHandler();

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        event ApplicationEvents_11_NewMailEventHandler NewMail;

        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;

        event ApplicationEvents_11_StartupEventHandler Startup;

        event ApplicationEvents_11_QuitEventHandler Quit;

        event ApplicationEvents_11_MAPILogonCompleteEventHandler MAPILogonComplete;
    }
}
