// Stand-in for DevExpress.Web.Office.Internal.DocumentHandlerResponse: an answer to a document request, written to the HTTP response.
using System.Text;
using System.Web;
namespace DevExpress.Web.Office.Internal {
	public abstract class DocumentHandlerResponse {
		public Encoding ContentEncoding { get; set; }
		public abstract void Write(HttpResponse response);
	}
}
