using System;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
    /// <summary>
    /// Extended version of the Timer class that traces exceptions thrown while enabling or disabling it.
    /// </summary>
    internal sealed class WinTimer : System.Windows.Forms.Timer
    {
        internal WinTimer( System.ComponentModel.IContainer container )
            : base( container )
        { }

        internal WinTimer()
            : base()
        { }

        /// <summary>
        /// Overriden. See base property for more information.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                try
                {
                    // An exception from switching the timer is written to the trace at Info level
                    // and not thrown again.
                    base.Enabled = value;
                }
                catch ( Exception e )
                {
                    // When the set fails, Enabled may keep its old value, so callers cannot assume
                    // the change took effect.
                    Trace.WriteLine( e, TraceCategory.Infragistics | TraceCategory.Win, System.Diagnostics.TraceLevel.Info );
                }
            }
        }
    }
}
