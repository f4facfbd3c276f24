namespace PrinoLio.Web.Shared.RS
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly typed resource class for looking up localized strings.
    /// </summary>
    internal class Reports
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrinoLio.Web.Shared.RS.Reports", typeof(Reports).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string _Reports
        {
            get { return ResourceManager.GetString("Reports", resourceCulture); }
        }
    }
}
