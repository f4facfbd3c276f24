// Stand-in for the Infragistics.Win property changed event: carries the chain of property changes of a control.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public class PropertyChangedEventArgs : EventArgs
    {
        private readonly PropChangeInfo changeInfo;

        public PropertyChangedEventArgs(PropChangeInfo changeInfo) { this.changeInfo = changeInfo; }

        public PropChangeInfo ChangeInfo { get { return this.changeInfo; } }
    }

    public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}
