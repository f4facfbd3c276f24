/*
 * Declares seven time units, ordered from shortest to longest.
 */
using System.Web;
using System.Web.UI;

namespace IxviVex
{
    public enum TimeUnits
    {
        /// <summary>
        /// Underlying values count up from zero, so reordering changes them.
        /// </summary>
        SECONDS,
        MINUTES,
        HOURS,
        DAYS,
        WEEKS,
        MONTHS,
        YEARS
    }
}
