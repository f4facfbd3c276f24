/*
 * Converts layout strings between a readable form and an encoded form, one space-separated token
 * at a time. A token is treated as a field reference only when the token before it is exactly
 * "One". Both methods pick the field list for the record type from the TableManager. They write
 * each token on its own line. EncodeLayoutForImport replaces a display name with a Base64
 * "TABLE.COLUMN" value wrapped in pool-string markers. DecodeLayoutForExport strips the wrapper,
 * decodes the value and looks up the display name, so the two methods are meant to reverse each
 * other.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Act.Framework.MutableEntities;
using ValroTix.Core;
using System.Runtime.CompilerServices;

namespace ValroTix.Export
{
    public static class LayoutExportManager
    {
        /// <summary>
        /// Will decode the encoded field values of a layout to the applicable field display names
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecodeLayoutForExport(TableManager manager, CRecordType recordType, string layout)
        {
            // Setup
            string[] parts; int index; string token, value; string result = "";
            // This is reused across tokens and is reassigned on every field lookup, so a stale
            // match never carries over to the next token.
            MutableEntityFieldDescriptor field = null;

            try
            {
                List<MutableEntityFieldDescriptor> fields = new List<MutableEntityFieldDescriptor>();
                // A record type with no case here keeps the empty list, so every field lookup
                // misses and each field token becomes an empty string.
                switch (recordType)
                {
                    case CRecordType.CompanyRecord:
                        fields = manager.CompanyFields;
                        break;
                    case CRecordType.ContactRecord:
                        fields = manager.ContactFields;
                        break;
                    case CRecordType.OpportunityRecord:
                        fields = manager.OpportunityFields;
                        break;
                    case CRecordType.GroupRecord:
                        fields = manager.GroupFields;
                        break;
                }

                // Loop through splitted values on the master table
                parts = layout.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // The split only removes runs of spaces, not tabs or line breaks. For example, "A
                // One X" gives three tokens, and the output is "A", "One" and the decoded X, each
                // followed by Environment.NewLine.
                for (index = 0; index < parts.Length; index++)
                {
                    // Get the key
                    token = parts[index];
                    value = token;

                    if ((index > 0) && (parts[index - 1].Trim() == "One"))
                    {
                        // The previous key marks this one as an encoded field value
                        string encodedValue, fieldName;
                        // This strips the 8 leading and 9 trailing marker characters. A
                        // 30-character token leaves the 13 characters from index 8. A token
                        // shorter than 17 characters makes Substring throw, and the exception is
                        // rethrown by the catch below.
                        encodedValue = token.Trim().Substring(8, token.Trim().Length - 17);
                        fieldName = Encoding.UTF8.GetString(Convert.FromBase64String(encodedValue));

                        // One pool-string name is special-cased to the REF_PROD_ID column, matched
                        // by column name alone. Every other name must equal the field's
                        // "TABLE.COLUMN", compared without regard to case.
                        if (fieldName.ToUpper() == (string)e.StringPool.mz(78))
                        {
                            field = fields.Where<MutableEntityFieldDescriptor>(delegate (MutableEntityFieldDescriptor descriptor) { return (string.Equals(descriptor.ColumnName.ToUpper(), "REF_PROD_ID")); }).FirstOrDefault();
                        }
                        else
                        {
                            field = fields.Where<MutableEntityFieldDescriptor>(delegate (MutableEntityFieldDescriptor descriptor) { return fieldName.ToUpper() == (descriptor.TableName.ToUpper() + "." + descriptor.ColumnName.ToUpper()); }).FirstOrDefault();
                        }

                        if (field != null)
                        {
                            // Get the field info
                            value = field.DisplayName;
                        }
                        else
                        {
                            value = "";
                        }
                    }

                    // Add the key
                    result = result + value + System.Environment.NewLine;
                }
            }
            catch (System.Exception exception1)
            {
                // Only the inner message is kept in the new exception, not the inner exception
                // itself. This covers bad Base64, a too-short token and a null layout.
                throw new System.Exception("The key value could not be decoded. Error: " + exception1.Message);
            }
            return result;
        }

        /// <summary>
        /// Will encode the requested fields for export
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncodeLayoutForImport(TableManager manager, CRecordType recordType, string layout)
        {
            // Setup
            string[] parts; int index; string token, value; string result = "";
            MutableEntityFieldDescriptor field;

            try
            {
                List<MutableEntityFieldDescriptor> fields = new List<MutableEntityFieldDescriptor>();
                switch (recordType)
                {
                    case CRecordType.CompanyRecord:
                        fields = manager.CompanyFields;
                        break;
                    case CRecordType.ContactRecord:
                        fields = manager.ContactFields;
                        break;
                    case CRecordType.OpportunityRecord:
                        fields = manager.OpportunityFields;
                        break;
                    case CRecordType.GroupRecord:
                        fields = manager.GroupFields;
                        break;
                }

                // Now loop through splitted values on the master table
                parts = layout.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (index = 0; index < parts.Length; index++)
                {
                    // Get the key
                    token = parts[index];
                    value = token;

                    // "One" is copied through unchanged, and only the token after it is looked up.
                    if ((index > 0) && (parts[index - 1].Trim() == "One"))
                    {
                        // The previous key marks this one as a field, so find the component occurence
                        string displayName = token.Trim();
                        // The match is on the display name, ignoring case, and the first match
                        // wins if display names repeat. A display name that contains a space was
                        // already split into separate tokens, so it cannot match.
                        field = fields.Where<MutableEntityFieldDescriptor>(delegate (MutableEntityFieldDescriptor descriptor) { return descriptor.DisplayName.ToLower() == displayName.ToLower(); }).FirstOrDefault();

                        if (field == null)
                        {
                            // An unknown display name is written as the literal "Select" instead
                            // of an encoded value.
                            value = "Select";
                        }
                        else
                        {
                            // Get the encoded value
                            string encodedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(field.TableName + "." + field.ColumnName));
                            value = (string)e.StringPool.mz(194) + encodedValue + (string)e.StringPool.mz(214);
                        }
                    }

                    // Add the key
                    result = result + value + System.Environment.NewLine;
                }
            }
            catch (System.Exception exception1)
            {
                throw new System.Exception("The key value could not be decoded. Error: " + exception1.Message);
            }
            return result;
        }
    }
}
