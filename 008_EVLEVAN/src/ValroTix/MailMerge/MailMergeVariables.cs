/*
 * Builds the list of mail-merge variable names for documents from two entries of the Strings
 * class.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ValroTix.Lang;

namespace ValroTix.MailMerge
{
    public static class MailMergeVariables
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetDocumentVariables()
        {
            // Each call returns a new list, so a caller can change it without affecting later
            // calls.
            return new List<string>
            {
                Strings.ActPlugin_GetDocumentVariables_Today_s_Date,
                Strings.ActPlugin_GetDocumentVariables_Today_s_Time
            };
        }
    }
}
