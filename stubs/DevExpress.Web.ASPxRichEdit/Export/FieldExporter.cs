// Stand-in for the web rich edit's FieldExporter: a field as a hashtable (number, place, code and result), and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class FieldExporter {
		public static Hashtable ToHashtable(Field field) {
			return new Hashtable { { "index", field.Index }, { "start", field.Code.Start.ToInt() }, { "end", field.Code.End.ToInt() }, { "code", field.CodeText }, { "result", field.Result } };
		}
		public static void FromHashtable(Hashtable ht, PieceTable pieceTable) {
			Field field = new Field(pieceTable, (string)ht["code"], (string)ht["result"]);
			field.Code.Start = new DocumentLogPosition(Convert.ToInt32(ht["start"]));
			field.Code.End = new DocumentLogPosition(Convert.ToInt32(ht["end"]));
			pieceTable.Fields.Add(field);
		}
	}
}
