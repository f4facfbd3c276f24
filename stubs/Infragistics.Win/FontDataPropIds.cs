// Stand-in for the Infragistics.Win font data property ids: which font setting changed.
namespace Infragistics.Win
{
    public enum FontDataPropIds { Name, Size, SizeInPoints, Bold, Italic, Strikeout, Underline }
}
