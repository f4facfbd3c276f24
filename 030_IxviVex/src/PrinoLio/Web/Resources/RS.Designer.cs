namespace PrinoLio.Web.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly typed resource class for looking up localized strings.
    /// </summary>
    internal class RS
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrinoLio.Web.Resources.RS", typeof(RS).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string SELRIRO_Sync
        {
            get { return ResourceManager.GetString("SELRIRO_Sync", resourceCulture); }
        }

        internal static string SELRIRO_Help
        {
            get { return ResourceManager.GetString("SELRIRO_Help", resourceCulture); }
        }
    }
}
