/*
 * Converts range permissions to and from hashtables keyed by start, length, user name and group.
 */
using System.Collections;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Utils;

namespace DevExpress.Web.ASPxRichEdit.Export {
    public static class RangePermissionExporter {
        #region ToHashtable
        /// <summary>
        /// The start is written as a plain int and the length as is, so the range travels as start
        /// plus length rather than as two positions.
        /// </summary>
        public static Hashtable ToHashtable(RangePermission rangePermission) {
            return new Hashtable() {
                {0, rangePermission.Start.ToInt()},
                {1, rangePermission.Length},
                {2, rangePermission.UserName},
                {3, rangePermission.Group}
            };
        }
        #endregion
        #region FromHashtable
        public static void FromHashtable(Hashtable hashtable, PieceTable pieceTable) {
            int start = JSONImportHelper.HtValue<int>(hashtable, JSONRangePermissionProperty.Start);
            int length = JSONImportHelper.HtValue<int>(hashtable, JSONRangePermissionProperty.Length);
            // The end position is rebuilt as start + length, so start 10 with length 5 gives a
            // range from 10 to 15.
            RangePermission rangePermission = new RangePermission(pieceTable,
                    new DocumentLogPosition(start), new DocumentLogPosition(start + length)) {
                UserName = JSONImportHelper.HtString(hashtable,
                    JSONRangePermissionProperty.UserName, true),
                Group = JSONImportHelper.HtString(hashtable,
                    JSONRangePermissionProperty.Group, true),
            };
            pieceTable.RangePermissions.Add(rangePermission);
        }
        #endregion
    }
}
