// Stand-in for the web rich edit's ChunkCollector: cuts a range of a piece table into chunks of at most a given length: each chunk's start, text and runs.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class ChunkCollector {
		public ChunkCollector(CharacterFormattingExporter characterFormattingExporter, PieceTable pieceTable, DocumentLogPosition start, int length, int maxChunkLength, List<LoadPieceTableParameters> additionalPieceTables) {
			Chunks = new ArrayList();
			DocumentLogPosition end = length == int.MaxValue ? pieceTable.DocumentEndLogPosition + 1 : start + length;
			Hashtable chunk = null;
			foreach (TextRunBase run in pieceTable.Runs) {
				if (run.Start < start || !(run.Start < end)) continue;
				if (chunk == null || ((string)chunk["text"]).Length + run.Length > maxChunkLength) {
					chunk = new Hashtable { { "start", run.Start.ToInt() }, { "text", "" }, { "runs", new ArrayList() } };
					Chunks.Add(chunk);
				}
				string text = (string)chunk["text"];
				int formatIndex = characterFormattingExporter.GetIndex(run.CharacterProperties.Info);
				InlinePictureRun picture = run as InlinePictureRun;
				Hashtable exported;
				if (picture != null) {
					InlinePictureRunExporter exporter = new InlinePictureRunExporter();
					exported = exporter.Export(run, text.Length, formatIndex);
					exporter.AdditionalInitialize(picture);
				}
				else exported = new TextRunExporter().Export(run, text.Length, formatIndex);
				((ArrayList)chunk["runs"]).Add(exported);
				chunk["text"] = text + run.Text;
			}
		}
		public ArrayList Chunks { get; private set; }
	}
}
