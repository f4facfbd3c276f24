using Act.Web.Framework;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : WebUserControl
    {
    }
}
