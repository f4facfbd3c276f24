using System;
using System.ComponentModel;
using System.Collections.Generic;
// A custom Comparer for sorting field descriptors by name
using System.Runtime.CompilerServices;

namespace IxviVex
{
	/// <summary>
	/// Orders by DisplayName using culture-sensitive string comparison.
	/// </summary>
	internal class SortFieldDescriptors : System.Collections.Generic.IComparer<Act.Framework.MutableEntities.MutableEntityFieldDescriptor>
	{
		// Method to compare two FieldDescriptor instances.
		// Return -1 if obj1 is less than obj2
		// Return 1 if obj1 is greater than obj2
		// Return 0 if obj1 = obj2
		public int Compare(Act.Framework.MutableEntities.MutableEntityFieldDescriptor x, Act.Framework.MutableEntities.MutableEntityFieldDescriptor y)
		{
			// A null descriptor or a null DisplayName on x throws; a null DisplayName on y sorts
			// before x.
			return (x.DisplayName.CompareTo(y.DisplayName));
		}
	}
}
