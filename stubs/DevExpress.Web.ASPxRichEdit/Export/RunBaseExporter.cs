// Stand-in for the web rich edit's RunBaseExporter: a run as the client sees it: its kind, place in its chunk, length and character format.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public abstract class RunBaseExporter {
		protected Hashtable result;
		protected abstract WebRunType Type { get; }
		public Hashtable Export(TextRunBase run, int offset, int characterFormattingIndex) {
			result = new Hashtable { { "type", (int)Type }, { "offset", offset }, { "length", run.Length }, { "charFormat", characterFormattingIndex } };
			return result;
		}
	}
}
