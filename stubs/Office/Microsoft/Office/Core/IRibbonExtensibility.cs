// Stand-in for Office's ribbon interface (Microsoft.Office.Core.IRibbonExtensibility): the host asks an add-in for its ribbon XML.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("000C0396-0000-0000-C000-000000000046")]
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
