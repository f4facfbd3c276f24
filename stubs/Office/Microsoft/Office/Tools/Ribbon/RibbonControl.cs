// Stand-in for a VSTO ribbon element (Microsoft.Office.Tools.Ribbon.RibbonControl): the in-memory state a designer ribbon sets and the ribbon manager reads.
namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonControl
    {
        internal RibbonControl()
        {
        }

        public string Name { get; set; }

        // The control's id in the ribbon XML.
        public string Id => Name;

        public string Label { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public object Tag { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }
}
