// Stand-in for the web rich edit's FooterExporter: the document's footers (type and piece table id), queuing their piece tables to be sent.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class FooterExporter {
		public static ArrayList ToHashtable(DocumentModel documentModel, List<LoadPieceTableParameters> additionalPieceTables) {
			return ExportHelper.ToArrayList(documentModel.Footers, footer => {
				additionalPieceTables.Add(new LoadPieceTableParameters(footer, footer.PieceTable, 4096));
				Hashtable ht = new Hashtable();
				ExportHelper.HtAdd(ht, JSONHeaderFooterInfoProperty.Type, (int)footer.Type);
				ExportHelper.HtAdd(ht, JSONHeaderFooterInfoProperty.SubDocumentId, footer.PieceTable.Id);
				return ht;
			});
		}
	}
}
