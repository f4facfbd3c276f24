using System;
using System.Runtime.InteropServices;

namespace APFWCustomAction
{
	partial class APFWCustomization
	{
		// The module whose string table holds this flavour's texts, as a native string.
		static readonly IntPtr moduleName = Marshal.StringToHGlobalAnsi("APFWCustomAction.dll");

		public virtual unsafe sbyte* ModuleName
		{
			get
			{
				return (sbyte*)moduleName;
			}
		}

		public virtual string LoadStringFromID(int id)
		{
			return ActionConfigDlg.LoadStringFromID(id, this);
		}
	}
}
