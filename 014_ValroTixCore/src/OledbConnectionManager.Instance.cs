using System;

namespace ValroTix.Core
{
    public sealed partial class OledbConnectionManager
    {
        /// <summary>
        /// The single instance closes its connection when the process ends.
        /// </summary>
        private static void RegisterInstance(OledbConnectionManager manager)
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => manager.Dispose();
        }
    }
}
