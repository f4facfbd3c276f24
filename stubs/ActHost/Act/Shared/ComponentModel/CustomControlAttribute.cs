// Stand-in for the CRM SDK's mark on a control class that the layout designer offers as a custom control.
using System;

namespace Act.Shared.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomControlAttribute : Attribute
    {
        public CustomControlAttribute(bool isCustomControl)
        {
            IsCustomControl = isCustomControl;
        }

        public bool IsCustomControl { get; }
    }
}
