// Stand-in for the CRM SDK's mark on a custom control whose layout-designer toolbox name is its static LayoutToolboxFriendlyName.
using System;

namespace Act.Shared.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LayoutToolboxItemFriendlyNameAttribute : Attribute
    {
    }
}
