// Stand-in for DevExpress.Web.AutoFormatDisableAttribute: marks a property that a designer's auto format leaves alone.
using System;
namespace DevExpress.Web {
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AutoFormatDisableAttribute : Attribute { }
}
