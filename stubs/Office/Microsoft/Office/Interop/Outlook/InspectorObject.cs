// Stand-in for an Outlook item window: shows one item and raises Close.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class InspectorObject : Inspector
    {
        private readonly ApplicationClass app;

        internal InspectorObject(ApplicationClass app, object item)
        {
            this.app = app;
            CurrentItem = item;
        }

        public event InspectorEvents_10_CloseEventHandler Close;

        public Application Application => app;

        public string Caption => (CurrentItem as MailItem)?.Subject ?? (CurrentItem as AppointmentItem)?.Subject ?? (CurrentItem as ContactItem)?.FullName ?? "";

        public object CurrentItem { get; }

        internal void Closed() => Close?.Invoke();
    }
}
