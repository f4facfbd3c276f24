// Stand-in for the Outlook application object (Microsoft.Office.Interop.Outlook.Application); ApplicationClass is the in-memory one.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Application : ApplicationEvents_11_Event
    {
        string Name { get; }

        string Version { get; }

        NameSpace Session { get; }

        Explorers Explorers { get; }

        Inspectors Inspectors { get; }

        NameSpace GetNamespace(string Type);

        Explorer ActiveExplorer();

        Inspector ActiveInspector();

        object CreateItem(OlItemType ItemType);

        object GetObjectReference(object Item, OlReferenceType ReferenceType);
    }
}
