/*
 * Declares a COM-imported interface for an enumerable, disposable collection of custom task panes.
 * It adds only BeginInit and EndInit, and Item is its default member.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	[ComImport]
	[Guid("c3a84bf1-e95b-4d23-952d-59e35673958e")]
	[DefaultMember("Item")]
	[TypeIdentifier]
	public interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, System.Collections.IEnumerable, IDisposable
	{
		void BeginInit();

		void EndInit();
	}
}
