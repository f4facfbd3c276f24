namespace Resources
{
    /// <summary>
    /// The site's global resource strings (Resources.resx): the group picker's view-state and session keys, its text
    /// colour and the separator of its list, and the callback texts of its save.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Resources.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BRADEVIOGroupPicker_vsgroupidscol
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_vsgroupidscol", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_vsEditValue
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_vsEditValue", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_vsHideReport
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_vsHideReport", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_sesscse
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_sesscse", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_csscolortxt
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_csscolortxt", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_csscolor
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_csscolor", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_txtsemicolon
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_txtsemicolon", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_callbackparam
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_callbackparam", resourceCulture); }
        }

        internal static string BRADEVIOGroupPicker_emptycallback
        {
            get { return ResourceManager.GetString("BRADEVIOGroupPicker_emptycallback", resourceCulture); }
        }
    }
}
