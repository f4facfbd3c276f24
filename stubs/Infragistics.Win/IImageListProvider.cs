// Stand-in for the Infragistics.Win image list provider: supplies the image list that appearance image indexes refer to.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IImageListProvider
    {
        ImageList ImageList { get; }
    }
}
