// Stand-in for the CRM desktop program's view event data: the view that was loaded or unloaded.
using System;

namespace Act.UI
{
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(object view)
        {
            View = view;
        }

        public object View { get; }
    }
}
