/*
 * Serializes a piece table for the client and rebuilds one from client data. Export is chunked:
 * only the call with startPosition 0 adds the position-independent structures, while every call
 * adds text chunks and paragraphs for the requested range. Import builds sections, paragraphs and
 * chunks first, then layers fields, tables, bookmarks and range permissions onto that content, all
 * inside one BeginUpdate/EndUpdate pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Web.ASPxRichEdit.Internal;

namespace DevExpress.Web.ASPxRichEdit.Export {
    public static class PieceTableExporter {
        #region ToHashtable
        public static Hashtable ToHashtable(PieceTable pieceTable, WebCaches webCaches,
            int startPosition, int length, int maxChunkLength)
        {
            Hashtable res = new Hashtable();
            // Bookmarks, fields, tables and range permissions are sent once, with the first chunk;
            // later calls return only keys 3 and 4.
            if (startPosition == 0) {
                res[0] = ExportHelper.ToArrayList(pieceTable.Bookmarks,
                    (Bookmark bookmark) => BookmarkExporter.ToHashtable(bookmark));
                res[1] = ExportHelper.ToArrayList(
                    pieceTable.Fields.OrderBy(f => f.Code.Start),
                    (Field field) => FieldExporter.ToHashtable(field));
                // Tables are ordered by nesting level and then index, so outer tables come before
                // the tables nested in them.
                res[2] = ExportHelper.ToArrayList(
                    pieceTable.Tables.OrderBy(t => t.NestedLevel).ThenBy(t => t.Index),
                     (Table table) => 
                         TableExporter.ToHashtable(table, webCaches.TableRowPropertiesCache,
                         webCaches.TableCellPropertiesCache));
                res[5] = ExportHelper.ToArrayList(
                    pieceTable.RangePermissions,
                    (RangePermission rangePermission) =>
                        RangePermissionExporter.ToHashtable(rangePermission));
            }
            // The chunk collector and the paragraph exporter both start from this position and
            // cover the same length.
            DocumentLogPosition currentLogPosition = new DocumentLogPosition(startPosition);
            res[3] = new ChunkCollector(webCaches.CharacterFormattingExporter, pieceTable,
                currentLogPosition, length, maxChunkLength, webCaches.AdditionalPieceTables).Chunks;
            res[4] = ParagraphsExporter.ToHashtableList(
                webCaches.ParagraphFormattingExporter, pieceTable, currentLogPosition, length);
            return res;
        }
        #endregion
        #region FromHashtable
        public static void FromHashtable(DocumentModel documentModel, PieceTable pieceTable,
            Hashtable jsonPieceTable, WebCaches webCaches, ArrayList jsonSections,
            Dictionary<int, PieceTable> allPieceTables) {
            // Batches all model changes into one update; EndUpdate at the end closes it.
            pieceTable.DocumentModel.BeginUpdate();
            // Text and paragraph structure must exist before the positional items below are
            // attached to it.
            new DevExpress.Web.ASPxRichEdit.Import.MainStructuresImporter(allPieceTables,
                pieceTable, webCaches).Import(jsonSections,
                JSONImportHelper.HtValue<ArrayList>(jsonPieceTable,
                    JSONEnumLoadPieceTable.Paragraphs),
                JSONImportHelper.HtValue<ArrayList>(jsonPieceTable,
                    JSONEnumLoadPieceTable.Chunks));
            foreach (Hashtable field in JSONImportHelper.HtValue<ArrayList>(jsonPieceTable,
                JSONEnumLoadPieceTable.Fields))
                FieldExporter.FromHashtable(field, pieceTable);
            {
                // Renumbers fields to match their collection order, so with three fields the
                // indices become 0, 1 and 2.
                int i = 0;
                foreach (Field field in pieceTable.Fields)
                    field.Index = i++;
            }
            foreach (Hashtable table in JSONImportHelper.HtValue<ArrayList>(jsonPieceTable,
                JSONEnumLoadPieceTable.Tables))
                TableExporter.FromHashtable(table, pieceTable, webCaches);
            foreach (Hashtable bookmark in JSONImportHelper.HtValue<ArrayList>(jsonPieceTable,
                JSONEnumLoadPieceTable.Bookmarks))
                BookmarkExporter.FromHashtable(bookmark, pieceTable);
            foreach (Hashtable rangePermission in JSONImportHelper.HtValue<ArrayList>(
                jsonPieceTable, JSONEnumLoadPieceTable.RangePermissions))
                RangePermissionExporter.FromHashtable(rangePermission, pieceTable);
            pieceTable.DocumentModel.EndUpdate();
        }
        #endregion
    }
}
