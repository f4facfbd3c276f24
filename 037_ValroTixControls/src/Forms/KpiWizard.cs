/*
 * Declares ValueFunction, with SummaryFunction's first three names but none of its others, and
 * four legend positions.
 */
namespace ValroTix.Controls.Forms
{
    public enum ValueFunction { Count, Sum, Average }
    public enum LegendPosition { Right, Left, Top, Bottom }
}
