namespace PrinoLio.Web.SELRIRO
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly typed resource class for looking up localized strings.
    /// </summary>
    internal class SELRIRO
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrinoLio.Web.SELRIRO.SELRIRO", typeof(SELRIRO).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string TITLE
        {
            get { return ResourceManager.GetString("TITLE", resourceCulture); }
        }
    }
}
