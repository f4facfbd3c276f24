// Stand-in for a VSTO Outlook form region (Microsoft.Office.Tools.Outlook.IFormRegion); the add-ins here declare none.
namespace Microsoft.Office.Tools.Outlook
{
    public interface IFormRegion
    {
        object OutlookItem { get; }
    }
}
