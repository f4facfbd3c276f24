using System.Globalization;
using System.IO;
using System.Resources;

namespace APFWCustomAction
{
	partial class ActionConfigDlg
	{
		/// <summary>
		/// An entry of the string table of the module the customization names: APFWCustomAction.dll's table is its
		/// resource APFWCustomAction.StringTable, keyed by the entry's number. Null for a number it does not hold.
		/// </summary>
		internal static unsafe string LoadStringFromID(int id, IACTCustomActionCustomization customizationClass)
		{
			string module = Path.GetFileNameWithoutExtension(new string(customizationClass.ModuleName));
			ResourceManager table = new ResourceManager(module + ".StringTable", typeof(ActionConfigDlg).Assembly);
			return table.GetString(id.ToString(CultureInfo.InvariantCulture));
		}
	}
}
