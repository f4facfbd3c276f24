// Stand-in for DevExpress.Web.Office.Internal.WorkSessionRegistrationAttributeBase: an assembly attribute through which an office control registers its work sessions.
using System;
namespace DevExpress.Web.Office.Internal {
	[AttributeUsage(AttributeTargets.Assembly)]
	public abstract class WorkSessionRegistrationAttributeBase : Attribute {
		protected abstract void RegisterWorkSessionFactory();
		public void Register() { RegisterWorkSessionFactory(); }
	}
}
