using System.Resources;

namespace APFWOfficeAddin
{
    /// <summary>
    /// The add-in's resources (Resources.resx): the ribbon markup given to Word, Excel and PowerPoint.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("APFWOfficeAddin.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The ribbon XML: the Save, Save As, Print and Quick Print overrides and the Attachment -> Save button.
        /// </summary>
        internal static string CustomUI
        {
            get { return ResourceManager.GetString("CustomUI"); }
        }
    }
}
