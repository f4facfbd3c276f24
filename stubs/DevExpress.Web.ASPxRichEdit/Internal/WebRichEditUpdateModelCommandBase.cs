// Stand-in for the web rich edit's WebRichEditUpdateModelCommandBase: a command from the client that changes the document model, run only when enabled, allowed and possible.
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public abstract class WebRichEditUpdateModelCommandBase {
		protected WebRichEditUpdateModelCommandBase(CommandManager commandManager, Hashtable parameters) {
			Manager = commandManager;
			ServerParameters = parameters;
		}
		public abstract CommandType Type { get; }
		public CommandManager Manager { get; private set; }
		public Hashtable ServerParameters { get; private set; }
		public RichEditWorkSession WorkSession { get { return Manager.WorkSession; } }
		public DocumentModel DocumentModel { get { return WorkSession.RichEdit.DocumentModel; } }
		public PieceTable PieceTable { get { return DocumentModel.ActivePieceTable; } }
		protected abstract bool IsEnabled();
		protected virtual bool IsValidOperation() { return true; }
		protected abstract bool CanModifyModel();
		protected abstract void PerformModifyModel();
		// Returns whether the model was changed.
		public bool Execute() {
			if (!IsEnabled() || !IsValidOperation() || !CanModifyModel()) return false;
			DocumentModel.BeginUpdate();
			try { PerformModifyModel(); }
			finally { DocumentModel.EndUpdate(); }
			return true;
		}
	}
}
