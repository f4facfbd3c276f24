// Stand-in for DevExpress.XtraBars.FormAssistant: the designer component that joins a form to its bars; it has nothing to do here.
using System.ComponentModel;
namespace DevExpress.XtraBars {
	public class FormAssistant : Component {
	}
}
