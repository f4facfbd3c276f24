// Stand-in for the web rich edit's SectionExporter: a section as a hashtable: its start, page set-up, and the headers and footers it uses.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class SectionExporter {
		public static Hashtable ToHashtable(Section section) {
			Hashtable headers = new Hashtable(), footers = new Hashtable();
			foreach (HeaderFooterType type in Enum.GetValues(typeof(HeaderFooterType))) {
				HeaderIndex header; FooterIndex footer;
				if (section.Headers.TryGetObjectIndex(type, out header)) headers[((int)type).ToString()] = header.ToInt();
				if (section.Footers.TryGetObjectIndex(type, out footer)) footers[((int)type).ToString()] = footer.ToInt();
			}
			Hashtable ht = new Hashtable();
			ExportHelper.HtAdd(ht, JSONSection.StartPos, section.Start.ToInt());
			ExportHelper.HtAdd(ht, JSONSection.Properties, new Hashtable { { "pageWidth", section.PageWidth }, { "pageHeight", section.PageHeight }, { "margin", section.Margin }, { "landscape", section.Landscape } });
			ExportHelper.HtAdd(ht, JSONSection.Headers, headers);
			ExportHelper.HtAdd(ht, JSONSection.Footers, footers);
			return ht;
		}
	}
}
