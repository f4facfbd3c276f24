/*
 * Paints a date-edit calendar that shows only its background: the background call is passed to the
 * Vista-style base painter, while the header, adornment and calendar-grid overrides have empty
 * bodies, so the base versions never run.
 */
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Utils;

namespace ValroTix.Controls {
    public class MyVistaDateEditCalendarObjectPainter: VistaDateEditCalendarObjectPainter {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public MyVistaDateEditCalendarObjectPainter() : base() {
        }

        /// <summary>
        /// Calling the base draws the inherited background, the only part this painter still
        /// produces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        protected override void DrawBackground(CalendarControlInfoArgs a) {
            base.DrawBackground(a);
        }

        /// <summary>
        /// With no base call, nothing is painted in the header area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        protected override void DrawHeader(CalendarControlInfoArgs a) {
            
        }

        /// <summary>
        /// Adornments are likewise left undrawn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void DrawAdornments(ControlGraphicsInfoArgs a)
        {
        }

        /// <summary>
        /// Skipping the base means no calendar contents are painted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        protected override void DrawCalendars(CalendarControlInfoArgs a) {
            
            
            
        }

    }


}
