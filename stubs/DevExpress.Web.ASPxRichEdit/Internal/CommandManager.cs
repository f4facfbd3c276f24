// Stand-in for the web rich edit's CommandManager: runs a client's model commands on its work session.
using System;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class CommandManager {
		public CommandManager(RichEditWorkSession workSession, Guid clientId) {
			WorkSession = workSession;
			Client = workSession.GetClient(clientId);
		}
		public RichEditWorkSession WorkSession { get; private set; }
		public RichEditWorkSessionClient Client { get; private set; }
	}
}
