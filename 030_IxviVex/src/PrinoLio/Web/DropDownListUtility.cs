using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace PrinoLio.Web
{
    /// <summary>
    /// Helpers for drop-down lists.
    /// </summary>
    internal static class DropDownListUtility
    {
        /// <summary>
        /// Sorts the items by their text (case ignored), keeping the selected item selected.
        /// </summary>
        public static void SortDDL(DropDownList list)
        {
            ListItem selected = list.SelectedItem;
            ListItem[] items = list.Items.Cast<ListItem>().OrderBy(i => i.Text, StringComparer.CurrentCultureIgnoreCase).ToArray();
            list.Items.Clear();
            list.Items.AddRange(items);
            if (selected != null)
                list.SelectedIndex = list.Items.IndexOf(selected);
        }
    }
}
