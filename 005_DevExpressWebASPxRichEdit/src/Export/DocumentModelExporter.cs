/*
 * Turns a rich-edit document model into a positional Hashtable for the web client, and reads
 * document-level data back from a client hashtable. ToHashtable writes properties, styles,
 * sections, numbering lists, headers and footers straight into numeric keys. It exports no body
 * text itself: it queues the main piece table in webCaches.AdditionalPieceTables so that
 * piece-table content is produced from that shared list. ImportFromHashtable restores properties,
 * styles, numbering lists and images, but not sections, headers, footers or piece-table content.
 */
using System.Collections;
using System.Web;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.Office.Internal;

namespace DevExpress.Web.ASPxRichEdit.Export {
    public static class DocumentModelExporter {
        #region ToHashtable
        /// <summary>
        /// Keys 0 to 6 are always present, key 8 only when remote state storage mode is on, and key
        /// 7 (the work session's numbering list templates) only when loadWholeContent is false.
        /// </summary>
        public static Hashtable ToHashtable(bool loadWholeContent,
            RichEditWorkSession workSession, DocumentModel documentModel, WebCaches webCaches)
        {
           Hashtable res = new Hashtable();
           res.Add(0,
               DocumentPropertiesExporter.ToHashtable(documentModel, webCaches.fontInfoCache));
            res.Add(1,
                StylesExporter.ToHashtable(documentModel, webCaches));
            res.Add(2,
                ExportHelper.ToArrayList(documentModel.Sections,
                    (DevExpress.XtraRichEdit.Model.Section section) =>
                 {
                     return SectionExporter.ToHashtable(section);
                 }));
            res.Add(3,
                ExportHelper.ToArrayList(documentModel.AbstractNumberingLists,
                    (DevExpress.XtraRichEdit.Model.AbstractNumberingList list) =>
                  {
                      return AbstractNumberingListExporter.ToHashtable(list, webCaches);
                  }));
            res.Add(4,
                ExportHelper.ToArrayList(documentModel.NumberingLists,
                    (DevExpress.XtraRichEdit.Model.NumberingList list) =>
                  {
                      return NumberingListExporter.ToHashtable(list, webCaches);
                  }));
            res.Add(5,
                HeaderExporter.ToHashtable(documentModel, webCaches.AdditionalPieceTables));
            res.Add(6,
                FooterExporter.ToHashtable(documentModel, webCaches.AdditionalPieceTables));
            // Images are embedded as Base64 only in remote state storage mode.
            if (ServiceManager.RemoteStateStorageModeOn)
                res.Add(8,
                   ImageCacheExporter.ToArrayList(documentModel.ImageCache));
            // Both branches queue the same main piece table and differ only in the arguments given
            // to LoadPieceTableParameters, so content loading is left to whatever consumes
            // AdditionalPieceTables.
            if (loadWholeContent)
                webCaches.AdditionalPieceTables.Add(new LoadPieceTableParameters(null,
                    documentModel.MainPieceTable, 4096));
            else
            {
                res.Add(7,
                    ExportHelper.ToArrayList(workSession.NumberingListTemplates,
                    (DevExpress.XtraRichEdit.Model.AbstractNumberingList list) =>
                    AbstractNumberingListExporter.ToHashtable(list, webCaches)));
                webCaches.AdditionalPieceTables.Add(new LoadPieceTableParameters(null,
                    documentModel.MainPieceTable, 0, 262144, 4096));
            }
            return res;
        }
        #endregion
        #region FromHashtable
        /// <summary>
        /// Each section is read by its named JSON property and applied in place to documentModel;
        /// keys missing here are left as they are in the model.
        /// </summary>
        public static void ImportFromHashtable(DocumentModel documentModel,
            Hashtable jsonDocumentModel, WebCaches webCaches)
        {
            DocumentPropertiesExporter.FromHashtable(documentModel,
                JSONImportHelper.HtValue<Hashtable>(jsonDocumentModel,
                    JSONDocumentModelProperty.DocumentProperties), webCaches);
            StylesExporter.FromHashtable(documentModel,
                JSONImportHelper.HtValue<Hashtable>(jsonDocumentModel,
                    JSONDocumentModelProperty.Styles), webCaches);
            // Abstract numbering lists are imported before the numbering lists that refer to them,
            // so keep this order.
            AbstractNumberingListExporter.FromHashtable(documentModel,
                JSONImportHelper.HtValue<ArrayList>(jsonDocumentModel,
                    JSONDocumentModelProperty.AbstractNumberingLists), webCaches);
            NumberingListExporter.FromHashtable(documentModel,
                JSONImportHelper.HtValue<ArrayList>(jsonDocumentModel,
                    JSONDocumentModelProperty.NumberingLists), webCaches);
            ImageCacheExporter.FromArrayList(documentModel,
                JSONImportHelper.HtValue<ArrayList>(jsonDocumentModel,
                    JSONDocumentModelProperty.Images));
        }
        #endregion
    }
}
