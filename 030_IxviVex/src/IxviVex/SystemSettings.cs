/*
 * Builds a CultureInfo for the operating system's default locale by reading the Windows locale id
 * from kernel32.
 */
namespace IxviVex
{
    using System.Globalization;
    using System.Runtime.InteropServices;

    public class SystemSettings
    {
        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultLCID")]
        private static extern uint GetSystemDefaultLCID();

        public static System.Globalization.CultureInfo getSystemRegionalSettings()
        {
            uint systemDefaultLCID = GetSystemDefaultLCID();
            // The unsigned locale id is cast to int for the CultureInfo constructor, which throws
            // if the id names no culture it knows.
            return new CultureInfo((int)systemDefaultLCID);
        }

        public SystemSettings()
        {
        }
    }
}
