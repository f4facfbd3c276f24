// Stand-in for the web rich edit's BookmarkExporter: a bookmark as a hashtable, and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class BookmarkExporter {
		public static Hashtable ToHashtable(Bookmark bookmark) {
			return new Hashtable { { "start", bookmark.Start.ToInt() }, { "length", bookmark.Length }, { "name", bookmark.Name } };
		}
		public static void FromHashtable(Hashtable ht, PieceTable pieceTable) {
			DocumentLogPosition start = new DocumentLogPosition(Convert.ToInt32(ht["start"]));
			pieceTable.Bookmarks.Add(new Bookmark(pieceTable, start, start + Convert.ToInt32(ht["length"]), (string)ht["name"]));
		}
	}
}
