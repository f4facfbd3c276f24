/*
 * Copies document protection settings to a hashtable and back under the same JSON property keys.
 * Enum values leave as ints and are read back as their enum types, and the four password byte
 * arrays go through the byte helpers in both directions. Importing overwrites every one of the
 * eight properties on the target object, so a round trip restores all of them.
 */
using System.Collections;
using DevExpress.Utils;
using DevExpress.Office.Model;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.Web.ASPxRichEdit.Export {
    public static class ProtectionPropertiesExporter {
        #region ToHashtable
        /// <summary>
        /// Reads eight values from source and writes each under its own key, so the result holds
        /// exactly those entries.
        /// </summary>
        public static Hashtable ToHashtable(DocumentProtectionProperties source) {
            Hashtable res = new Hashtable();
            ExportHelper.HtBool(res, JSONDocumentProtectionPropertiesProperty.EnforceProtection,
                source.EnforceProtection);
            ExportHelper.HtAdd(res, JSONDocumentProtectionPropertiesProperty.ProtectionType,
                (int)source.ProtectionType);
            ExportHelper.HtAdd(res, JSONDocumentProtectionPropertiesProperty.HashAlgorithmType,
                (int)source.HashAlgorithmType);
            ExportHelper.HtAdd(res, JSONDocumentProtectionPropertiesProperty.HashIterationCount,
                source.HashIterationCount);
            ExportHelper.HtBytes(res, JSONDocumentProtectionPropertiesProperty.PasswordHash,
              source.PasswordHash);
            ExportHelper.HtBytes(res, JSONDocumentProtectionPropertiesProperty.PasswordPrefix,
              source.PasswordPrefix);
            ExportHelper.HtBytes(res, JSONDocumentProtectionPropertiesProperty.Word2003PasswordHash,
              source.Word2003PasswordHash);
            ExportHelper.HtBytes(res, JSONDocumentProtectionPropertiesProperty.OpenOfficePasswordHash,
              source.OpenOfficePasswordHash);
            return res;
        }
        #endregion
        #region FromHashtable
        /// <summary>
        /// Mirrors ToHashtable key for key, writing each value into prop in place.
        /// </summary>
        public static void FromHashtable(Hashtable source, DocumentProtectionProperties prop) {
            prop.EnforceProtection = JSONImportHelper.HtBool(source,
                JSONDocumentProtectionPropertiesProperty.EnforceProtection);
            prop.ProtectionType = JSONImportHelper.HtValue<DocumentProtectionType>(source,
                JSONDocumentProtectionPropertiesProperty.ProtectionType);
            prop.HashAlgorithmType = JSONImportHelper.HtValue<DevExpress.XtraRichEdit.Model.HashAlgorithmType>(source,
                JSONDocumentProtectionPropertiesProperty.HashAlgorithmType);
            prop.HashIterationCount = JSONImportHelper.HtValue<int>(source,
                JSONDocumentProtectionPropertiesProperty.HashIterationCount);
            prop.PasswordHash = JSONImportHelper.HtBytes(source,
                JSONDocumentProtectionPropertiesProperty.PasswordHash);
            prop.PasswordPrefix = JSONImportHelper.HtBytes(source,
                JSONDocumentProtectionPropertiesProperty.PasswordPrefix);
            prop.Word2003PasswordHash = JSONImportHelper.HtBytes(source,
                JSONDocumentProtectionPropertiesProperty.Word2003PasswordHash);
            prop.OpenOfficePasswordHash = JSONImportHelper.HtBytes(source,
                JSONDocumentProtectionPropertiesProperty.OpenOfficePasswordHash);
        }
        #endregion
    }
}
