/*
 * Entry point that builds the viewer form, passing daemon mode when the first argument is exactly
 * -x; null or empty args mean false.
 */
using System;

namespace Act.Shared.Diagnostics.LogViewer {
    internal class LogViewer {
        [STAThread]
        public static void Main(String[] args) {
            Boolean isDaemon = ((args != null) &&
                               (args.Length > 0) &&
                               (args[0] == "-x"));

            var viewer = new Viewer(isDaemon);
            // Runs the message loop only when the static validated flag is set after construction.
            if (Viewer.validated) {
                System.Windows.Forms.Application.Run(viewer);
            }
        }
    } // class
} // namespace
