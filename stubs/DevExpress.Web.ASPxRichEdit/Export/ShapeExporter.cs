// Stand-in for the web rich edit's ShapeExporter: a picture's frame: fill colour, outline colour and outline width.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class ShapeExporter {
		public static Hashtable ToHashtable(int fillColor, int outlineColor, int outlineWidth) {
			return new Hashtable { { "fillColor", fillColor }, { "outlineColor", outlineColor }, { "outlineWidth", outlineWidth } };
		}
	}
}
