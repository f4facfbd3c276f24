namespace ValroTix.Web.Controls
{
    /// <summary>The CSS names and values a layout item sets on its label and control: the control takes the row's width less the label's.</summary>
    internal static class FormattingProp
    {
        public const string LayoutItemDivId = "lbl_";
        public const string Padding = "padding";
        public const string Width = "width";
        public const string Height = "height";
        public const string Value = "0";
        public const string Value_0 = "0px";
        public const string Value_3 = "3px";
        public const string Value_100 = "100%";
        public const string Value_100Minus = "calc(100% - ";
        public const string Value_pxPlusValue_16px = "px + 16px)";
    }
}
