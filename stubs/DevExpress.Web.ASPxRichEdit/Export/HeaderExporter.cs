// Stand-in for the web rich edit's HeaderExporter: the document's headers (type and piece table id), queuing their piece tables to be sent.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class HeaderExporter {
		public static ArrayList ToHashtable(DocumentModel documentModel, List<LoadPieceTableParameters> additionalPieceTables) {
			return ExportHelper.ToArrayList(documentModel.Headers, header => {
				additionalPieceTables.Add(new LoadPieceTableParameters(header, header.PieceTable, 4096));
				Hashtable ht = new Hashtable();
				ExportHelper.HtAdd(ht, JSONHeaderFooterInfoProperty.Type, (int)header.Type);
				ExportHelper.HtAdd(ht, JSONHeaderFooterInfoProperty.SubDocumentId, header.PieceTable.Id);
				return ht;
			});
		}
	}
}
