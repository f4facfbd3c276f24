// Stand-in for the web rich edit's RichEditWorkSession: an open document kept on the server between requests, by id, with the controls (clients) that work on it.
using System;
using System.Collections.Generic;
using DevExpress.Web.ASPxRichEdit.Export;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class RichEditWorkSession {
		static readonly Dictionary<Guid, RichEditWorkSession> sessions = new Dictionary<Guid, RichEditWorkSession>();
		readonly Dictionary<Guid, RichEditWorkSessionClient> clients = new Dictionary<Guid, RichEditWorkSessionClient>();
		RichEditWorkSession() {
			Id = Guid.NewGuid();
			RichEdit = new InternalRichEditDocumentServer();
			FontInfoCache = new WebFontInfoCache();
			NumberingListTemplates = new List<AbstractNumberingList>();
		}
		public Guid Id { get; private set; }
		public InternalRichEditDocumentServer RichEdit { get; private set; }
		public WebFontInfoCache FontInfoCache { get; private set; }
		public List<AbstractNumberingList> NumberingListTemplates { get; private set; }
		// Sessions are made by the control when it opens a document (Create); there is no other factory to join.
		public static void RegisterInFactory() { }
		public static RichEditWorkSession Create() {
			RichEditWorkSession session = new RichEditWorkSession();
			lock (sessions) sessions[session.Id] = session;
			return session;
		}
		public static RichEditWorkSession Find(Guid id) {
			RichEditWorkSession session;
			lock (sessions) return sessions.TryGetValue(id, out session) ? session : null;
		}
		public void AddClient(Guid clientId, RichEditWorkSessionClient client) { clients[clientId] = client; }
		public RichEditWorkSessionClient GetClient(Guid clientId) {
			RichEditWorkSessionClient client;
			if (!clients.TryGetValue(clientId, out client)) throw new ArgumentException("No client " + clientId + " works on this document.");
			return client;
		}
	}
}
