// Stand-in for the web rich edit's localized property description: the description is the key it names.
using System;
using System.ComponentModel;
namespace DevExpress.Web.ASPxRichEdit {
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DevExpressWebASPxRichEditLocalizedDescriptionAttribute : DescriptionAttribute {
		public DevExpressWebASPxRichEditLocalizedDescriptionAttribute(string key) : base(key) { }
	}
}
