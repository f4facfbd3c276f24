// Stand-in for DevExpress.XtraEditors.Drawing.VistaDateEditCalendarObjectPainter: the painter of a date editor's drop-down calendar, in parts that subclasses replace; the stand-in's parts draw nothing.
using DevExpress.Utils.Drawing;
namespace DevExpress.XtraEditors.Drawing {
	public class VistaDateEditCalendarObjectPainter {
		protected virtual void DrawBackground(CalendarControlInfoArgs a) { }
		protected virtual void DrawHeader(CalendarControlInfoArgs a) { }
		protected virtual void DrawAdornments(ControlGraphicsInfoArgs a) { }
		protected virtual void DrawCalendars(CalendarControlInfoArgs a) { }
	}
}
