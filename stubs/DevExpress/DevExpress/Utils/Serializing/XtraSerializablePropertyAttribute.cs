// Stand-in for DevExpress.Utils.Serializing.XtraSerializablePropertyAttribute: marks a property a saved layout keeps.
using System;
namespace DevExpress.Utils.Serializing {
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
	}
}
