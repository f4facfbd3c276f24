/*
 * Design-time support for UltraMonthViewMulti that removes the top and left resize handles while
 * its ResizeMode is SizeToCalendar.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinSchedule
{
	public class UltraMonthViewMultiDesigner : UltraControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				UltraMonthViewMulti ultraMonthViewMulti = base.Control as UltraMonthViewMulti;
				if (ultraMonthViewMulti != null)
				{
					ResizeMode resizeMode = ultraMonthViewMulti.ResizeMode;
					if (resizeMode == ResizeMode.SizeToCalendar)
					{
						// Only top and left sizing are cleared; every other rule from the base
						// designer, such as moving or right and bottom sizing, passes through
						// unchanged.
						return base.SelectionRules & ~SelectionRules.TopSizeable & ~SelectionRules.LeftSizeable;
					}
				}
				return base.SelectionRules;
			}
		}

		public UltraMonthViewMultiDesigner()
		{
		}
	}
}
