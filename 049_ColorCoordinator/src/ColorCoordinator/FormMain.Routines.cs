/*
 * Helper routines for FormMain that load key=value files into a dictionary and order activity
 * types by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Activities;

namespace ColorCoordinator
{
	public partial class FormMain : Form
	{

		#region Routines: Extra

		static void LoadDict(string file, ref Dictionary<string, string> dict)
		{
			if (dict == null)
				dict = new Dictionary<string, string>();

			var a = File.ReadAllLines(file);
			foreach (var y in a)
			{
				var b = y.Split(new char[] {'='});
				if (b.Length >= 2)
				{
					// A repeated key overwrites the earlier value, and text after a second '=' is
					// dropped, so "a=b=c" stores a=b.
					dict[b[0]] = b[1];
					continue;
				}
				// Reading stops at the first line that has no '='.
				break;
			}
		}


		#endregion

		#region Routines: Extra-Activity

		private static int SortActivity(ActivityType x, ActivityType y)
		{
			// Case-insensitive, culture-aware order, fit for List.Sort.
			return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

	}
}
