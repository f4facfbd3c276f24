// Stand-in for the Infragistics.Win tooltip info: the text, look and placement of an element's tooltip.
using System.Drawing;

namespace Infragistics.Win
{
    public struct ToolTipInfo
    {
        public ToolTipInfo(Point location) : this()
        {
            this.Location = location;
        }

        public string ToolTipText { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public ToolTipBorderStyle BorderStyle { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int MaxWidth { get; set; }
        public Rectangle ExclusionRect { get; set; }
        public DefaultableBoolean AdjustLeft { get; set; }
        public DefaultableBoolean AdjustTop { get; set; }
        public DefaultableBoolean AdjustWidth { get; set; }
        public DefaultableBoolean ExcludeX { get; set; }
        public DefaultableBoolean ExcludeY { get; set; }
        public DefaultableBoolean CalculateEmbeddableEditorSize { get; set; }
        public EmbeddableEditorBase Editor { get; set; }
        public EmbeddableEditorOwnerBase EditorOwner { get; set; }
        public object EditorOwnerContext { get; set; }
    }
}
