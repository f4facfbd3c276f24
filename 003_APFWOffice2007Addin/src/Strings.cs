using System.Resources;

namespace APFWOfficeAddin
{
    /// <summary>
    /// The add-in's localized texts (Strings.resx).
    /// </summary>
    internal class Strings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("APFWOfficeAddin.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        internal static string Document
        {
            get { return ResourceManager.GetString("Document"); }
        }

        internal static string Spreadsheet
        {
            get { return ResourceManager.GetString("Spreadsheet"); }
        }

        internal static string Presentation
        {
            get { return ResourceManager.GetString("Presentation"); }
        }

        internal static string Template
        {
            get { return ResourceManager.GetString("Template"); }
        }

        /// <summary>
        /// The line naming the printed document, with {0} for its name.
        /// </summary>
        internal static string DOC_PRINTED_TEXT
        {
            get { return ResourceManager.GetString("DOC_PRINTED_TEXT"); }
        }
    }
}
