/*
 * Shows either the minute text or the am/pm designator beside an HourUIElement. The day view
 * resolves its appearance before the base text element does, and its initial "99" is replaced
 * during descriptor layout.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class MinuteUIElement : Infragistics.Win.TextUIElement
	{
        public MinuteUIElement(UIElement parent) : base(parent, "99")
        {
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.DayView.ResolveMinuteElementAppearance(ref appearance, ref requestedProps);

            base.InitAppearance (ref appearance, ref requestedProps);
        }

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}
    }
}
