namespace ValroTix.Web.Controls
{
    /// <summary>The folder prefix (under the web site, followed by the user's id) a Word merge works in, and the merged document's extension.</summary>
    internal static class MergeConsts
    {
        public const string sRTF2DOC_FOLDER = "RTF2DOC_";
        public const string sWORD_EXTENSION = ".doc";
    }
}
