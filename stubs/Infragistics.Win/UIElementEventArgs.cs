// Stand-in for the Infragistics.Win UI element event: names the element the event is about.
using System;

namespace Infragistics.Win
{
    public class UIElementEventArgs : EventArgs
    {
        private readonly UIElement element;

        public UIElementEventArgs(UIElement element) { this.element = element; }

        public UIElement Element { get { return this.element; } }
    }
}
