/*
 * Borderless list box that fills itself from an item array at construction and records whether the
 * user picked an item, by mouse click or the Return key, ignoring clicks raised while it is still
 * populating.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	/// <summary>
	/// A borderless <see cref="ListBox"/> used to show a list of items in a drop down.
	/// </summary>
	[ToolboxItem(false), ComVisible(false)]
	public class DropDownListBox : System.Windows.Forms.ListBox
	{
		private bool wasItemClicked;
		private bool populating;
		
		public DropDownListBox(object[] items, object defaultItem, bool sorted)
		{
			BorderStyle = BorderStyle.None;
			this.Visible = true;
			this.Sorted = sorted;
			this.Populate(items, defaultItem);
		}

		public DropDownListBox(object[] items, object defaultItem) : this(items, defaultItem, true) {}

		protected override bool IsInputKey(Keys keyData)
		{
			// Claiming Return as an input key lets OnKeyDown receive it instead of the form
			// handling it.
			if (keyData == Keys.Return)
			{
				return true;
			}

			return base.IsInputKey(keyData);
		}

		protected override void OnClick(EventArgs e)
		{
			if (!this.populating)
			{
				this.wasItemClicked = true;
			}

			base.OnClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.wasItemClicked = true;
				this.OnClick(EventArgs.Empty);
				// Returning skips base key handling, so Return is treated as a click.
				return;
			}
			
			base.OnKeyDown(e);
		}

		public bool WasItemClicked
		{
			get
			{
				return this.wasItemClicked;
			}
		}

		private void Populate(object[] items, object defaultItem)
		{
			if(items == null)
				return;

			this.populating = true;

			foreach(object item in items)
			{
				this.Items.Add(item);
			}

			if(defaultItem != null)
			{
				// IndexOf gives -1 when defaultItem is absent, which leaves nothing selected.
				this.SelectedIndex = this.Items.IndexOf(defaultItem);
			}

			this.populating = false;
		}
	}
}
