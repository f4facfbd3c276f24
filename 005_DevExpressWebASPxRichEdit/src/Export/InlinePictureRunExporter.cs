/*
 * Builds JSON-ready hashtables for the client. Small run exporters each fix the run type that the
 * shared RunBaseExporter writes, and the picture exporter also adds the picture's shape, cache key
 * and size. DocumentExporter packages the content of a separate document next to the main one. It
 * exports that document's model and caches and pairs each picture cache key with the key of a copy
 * registered in the main model's image cache, so the client can resolve pictures against the main
 * document.
 */
namespace DevExpress.Web.ASPxRichEdit.Export {
	#region InlinePictureRunExporter
	public class InlinePictureRunExporter : RunBaseExporter {
		protected override WebRunType Type { get { return WebRunType.InlinePictureRun; } }
		/// <summary>
		/// Adds its entries to the result hashtable inherited from RunBaseExporter. PictureId holds
		/// the image cache key, the same key that GetCorrespondenceTableForPictures maps from a
		/// side document to the main one.
		/// </summary>
		public void AdditionalInitialize(DevExpress.XtraRichEdit.Model.InlinePictureRun source) {
			ExportHelper.HtAdd(result, JSONInlinePictureRunProperty.Shape, ShapeExporter.ToHashtable(0,0,0));
			ExportHelper.HtAdd(result, JSONInlinePictureRunProperty.PictureId, source.Image.ImageCacheKey);
			ExportHelper.HtAdd(result, JSONInlinePictureRunProperty.Size, PictureSizeExporter.ToHashtableFromInlinePicture(source));
		}
	}
	#endregion
	#region InlineTextBoxExporter
	public class InlineTextBoxRunExporter : RunBaseExporter {
		protected override WebRunType Type { get { return WebRunType.InlineTextBoxRun; } }
		public void AdditionalInitialize(DevExpress.XtraRichEdit.Model.InlinePictureRun source) {
			throw new System.Exception();
		}
	}
	#endregion
	#region LayoutDependentTextRunExporter
	public class LayoutDependentTextRunExporter : RunBaseExporter {
		protected override WebRunType Type { get { return WebRunType.LayoutDependentRun; } }
	}
	#endregion
	#region SectionRunExporter
	public class SectionRunExporter : RunBaseExporter {
		protected override WebRunType Type { get { return WebRunType.SectionRun; } }
	}
	#endregion
	public static class DocumentExporter {
		/// <summary>
		/// The document argument must be a NativeDocument that is also a NativeSubDocument, or the
		/// casts throw InvalidCastException. As a side effect, picture copies are registered in
		/// MainDocumentModel's image cache.
		/// </summary>
		public static System.Collections.Hashtable CollectDocumentText(DevExpress.Web.ASPxRichEdit.Internal.RichEditWorkSession workSession, DevExpress.XtraRichEdit.API.Native.Document fromDocument, DevExpress.XtraRichEdit.Model.DocumentModel MainDocumentModel, bool keepLastParagraph) {
			DevExpress.XtraRichEdit.Model.DocumentModel documentModel = ((DevExpress.XtraRichEdit.API.Native.Implementation.NativeSubDocument)((DevExpress.XtraRichEdit.API.Native.Implementation.NativeDocument)fromDocument)).DocumentModel;
			// Counts every log position up to and including the end position, so an end at 9 gives
			// 10.
			int documentLength = documentModel.ActivePieceTable.DocumentEndLogPosition - DevExpress.XtraRichEdit.Model.DocumentLogPosition.Zero + 1;
			WebCaches webCaches = new WebCaches(new System.Collections.Generic.HashSet<int>(), workSession.FontInfoCache, documentModel);
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			// Without the last paragraph the reported length drops by one, so an end at 9 reports
			// 9 instead of 10.
			ExportHelper.HtAdd(ht, JSONUpdateFieldCommandResult.DocumentLength, documentLength - (keepLastParagraph ? 0 : 1));
			ExportHelper.HtAdd(ht, JSONUpdateFieldCommandResult.DocumentModel, DocumentModelExporter.ToHashtable(true, workSession, documentModel, webCaches));
			ExportHelper.HtAdd(ht, JSONUpdateFieldCommandResult.ImageCorrespondence, GetCorrespondenceTableForPictures(documentModel, MainDocumentModel));
			ExportHelper.HtAdd(ht, JSONUpdateFieldCommandResult.Caches, webCaches.ToHashtable(false,false));
			return ht;
		}
		/// <summary>
		/// Scans the runs of each piece table the model returns and maps side-document image cache
		/// keys to main-document keys. The ContainsKey check means a picture shared by several runs
		/// is cloned and registered once, at its first occurrence.
		/// </summary>
		static System.Collections.Hashtable GetCorrespondenceTableForPictures(DevExpress.XtraRichEdit.Model.DocumentModel fromDocumentModel, DevExpress.XtraRichEdit.Model.DocumentModel mainDocumentModel) {
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
			foreach (DevExpress.XtraRichEdit.Model.PieceTable pieceTable in fromDocumentModel.GetPieceTables(false)) {				
				DevExpress.XtraRichEdit.Model.TextRunCollection runs = pieceTable.Runs;
				runs.ForEach(run => {
					DevExpress.XtraRichEdit.Model.InlinePictureRun inlinePictureRun = run as DevExpress.XtraRichEdit.Model.InlinePictureRun;
					if (inlinePictureRun != null && !hashtable.ContainsKey(inlinePictureRun.Image.ImageCacheKey)) {
						// Each distinct picture is cloned into the main model so it can be shown there
						// under the main cache's key.
						DevExpress.Office.Utils.OfficeImage clone = inlinePictureRun.Image.Clone((DevExpress.Office.IDocumentModel) mainDocumentModel);
						mainDocumentModel.ImageCache.RegisterImage(clone.EncapsulatedOfficeNativeImage);
						// Maps the side document's cache key to the main document's key.
						hashtable.Add(inlinePictureRun.Image.ImageCacheKey, clone.ImageCacheKey);
					}
				});
			}
			return hashtable;
		}
	}
}
