/*
 * Assembly-level attribute whose registration hook registers the rich edit work session with its
 * factory.
 */
using System;
using DevExpress.Web.Office.Internal;


namespace DevExpress.Web.ASPxRichEdit.Internal {
	[AttributeUsage(AttributeTargets.Assembly)]
	public class RichEditWorkSessionRegistration : WorkSessionRegistrationAttributeBase {
		protected override void RegisterWorkSessionFactory() {
			RichEditWorkSession.RegisterInFactory();
		}
	}
}
