// Stand-in for the web rich edit's TextRunExporter: a text run as the client sees it.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class TextRunExporter : RunBaseExporter {
		protected override WebRunType Type { get { return WebRunType.TextRun; } }
	}
}
