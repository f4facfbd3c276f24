using System;
using System.IO;

namespace ActMailmerge.Web.Controls.Classes
{
    internal static class WebHelpers
    {
        public static string AppDataFolder
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            }
        }

        public static string TempFolder
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
            }
        }
    }
}
