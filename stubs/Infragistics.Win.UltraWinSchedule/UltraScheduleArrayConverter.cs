// Stand-in for the schedule arrays' type converter: the designer shows an array of days, weeks or months as an expandable object.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule
{
    public class UltraScheduleArrayConverter : ExpandableObjectConverter
    {
    }
}
