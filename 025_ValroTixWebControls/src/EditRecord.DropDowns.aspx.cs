/*
 * Handles the page's drop-downs, track bar and nested layout. Selection handlers write the chosen
 * values back into the drop-down as one joined string. A cascade handler refills dependent
 * drop-downs from the table's pick lists according to cascadeSettings. FillDropDownItems goes the
 * other way, turning a semicolon-separated stored value into selected items. BuildLayoutGroups
 * walks the layout items recursively and uses fieldMappings, through FindColumnId and
 * FindLookupEntryId, to order and place each group, tab page or field control.
 */
using Act.Framework.MutableEntities;
using Act.Web.Framework;

using Configuration;

using DevExpress.Web;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Infragistics.Web.UI.ListControls;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

using ValroTix.Core;

namespace ValroTix.Web.Controls
{
	public partial class EditRecord : Page
	{
		/// <summary>
		/// Joins the Values of the newly selected items, putting the LookupText(10578) text between
		/// items but not after the last. Items X, Y, Z give X, text, Y, text, Z. The same string
		/// goes into all five value properties. A null selection writes an empty string, and a
		/// sender that is not a WebDropDown changes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDropDownSelectionChanged(object sender, DropDownSelectionChangedEventArgs args)
		{
			WebDropDown edit = sender as WebDropDown;
			string s;

			if (edit == null)
			{
				return;
			}

			s = "";
			DropDownItem[] selection = args.NewSelection as DropDownItem[];
			if (selection != null)
			{
				for (int i = 0; i < selection.Length; i++)
				{
					DropDownItem item;

					item = selection[i];
					s = s + item.Value;
					if (i != selection.Length - 1)
					{
						s = s + LookupText(10578);
					}
				}
			}
			edit.ValueField = s;
			edit.TextField = s;
			edit.CurrentValue = s;
			edit.CustomFilterValue = s;
			edit.SelectedValue = s;
		}

		/// <summary>
		/// Colours the track bar by its value, and the branch order matters. 10 gives Red, 30 gives
		/// Yellow, 60 gives YellowGreen and 80 gives LightGreen. A value such as 49.5 is already
		/// above 49, so it gets YellowGreen before the Yellow test is reached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTrackBarValueChanged(object sender, EventArgs args)
		{
			ASPxTrackBar tb = sender as ASPxTrackBar;
			decimal val;

			if (tb == null || tb.Value == null)
			{
				return;
			}

			val = (decimal)tb.Value;
			if (val < 25)
			{
				tb.BackColor = Color.Red;
			}
			else if (val > 49 && val < 75)
			{
				tb.BackColor = Color.YellowGreen;
			}
			else if (val >= 25 && val < 75)
			{
				tb.BackColor = Color.Yellow;
			}
			else if (val >= 75)
			{
				tb.BackColor = Color.LightGreen;
			}
		}

		/// <summary>
		/// For each cascade rule whose source is this drop-down, rebuilds the target drop-down's
		/// items from the target field's pick list values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyCascadeSettings(object sender, DropDownSelectionChangedEventArgs args)
		{
			WebDropDown edit = (WebDropDown)sender;

			foreach (CascadingDropdownSettings fld in cascadeSettings.Where(t => t.SourceFieldAlias == edit.ID))
			{
				MutableEntityFieldDescriptor targetField = customTable.CustomFields.FirstOrDefault(t => t.Name == fld.TargetFieldAlias);
				WebDropDown tarField = dropDowns.FirstOrDefault(t => t.ID == fld.TargetFieldAlias);
				ExtendedFieldProperties xfld = targetField == null ? null : customTable.ExtendedFieldProperties.FirstOrDefault(t => t.FieldDescriptorName == targetField.Name);

				// A target that is not a field of the table, or has no extended properties, is
				// left as it is.
				if (tarField != null && xfld != null)
				{
					// The string form of the new selection is read as the index of the source item
					// whose Value drives the rule lookup.
					int index = int.Parse(args.NewSelection.ToString());
					string sCurVal = edit.Items[index].Value;

					CascadeValueSettings csetting = fld.CascadeValueSettings.FirstOrDefault(c => c.SourceFieldValue == sCurVal);
					// When no value rule matches the source value, a fallback with
					// DisplayAllValues set is used.
					if (csetting == null) { csetting = new CascadeValueSettings { DisplayAllValues = true }; }
					// The target's old items and current value are cleared before refilling, so
					// stale choices do not survive a source change.
					tarField.Items.Clear();
					tarField.CurrentValue = "";
					if (xfld.IsDescriptionVisible)
					{
						foreach (PickListItemValue v in xfld.PickListValues)
						{
							if (csetting.DisplaySelectedValues)
							{
								if (!csetting.ValuesList.Contains(v.Value.ToString())) { continue; }
							}

							tarField.Items.Add(new DropDownItem(v.Value.ToString()));
						}
					}
					else
					{
						foreach (PickListItemValue v in xfld.PickListValues)
						{
							if (csetting.DisplaySelectedValues)
							{
								if (!csetting.ValuesList.Contains(v.Value.ToString())) { continue; }
							}

							// When descriptions are not shown, each listed pick list value's
							// Description is blanked on the pick list item itself.
							v.Description = "";
							tarField.Items.Add(new DropDownItem(v.Value.ToString()));
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits a stored value on semicolons and trims each part. Each part selects the first
		/// matching item, or is added as a new selected item. For "A; B" with only A present, B is
		/// added. CurrentValue keeps the original untrimmed string, and null clears it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void FillDropDownItems(object value, object dropDown)
		{
			WebDropDown dd = dropDown as WebDropDown;

			if (value == null) { dd.CurrentValue = null; return; }

			string[] valsArr = ((string)value).Split(';');
			for (int i = 0; i < valsArr.Length; i++)
			{
				valsArr[i] = valsArr[i].Trim();
			}

			foreach (string sVal in valsArr)
			{
				bool found = false;

				foreach (DropDownItem di in dd.Items)
				{
					if (di.Value == sVal.Trim())
					{
						di.Selected = true;
						found = true;
						break;
					}
				}

				if (!found)
				{
					dd.Items.Add(new DropDownItem(sVal.Trim(), sVal.Trim()) { Selected = true });
				}
			}

			dd.CurrentValue = (string)value;
		}

		/// <summary>
		/// Returns the start index of the first field mapping with this name, or 0 when there is
		/// none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FindLookupEntryId(string name)
		{
			ReportOptions cond = fieldMappings.FirstOrDefault(t => t.Name == name);
			if (cond == null) { return 0; }

			return cond.GetStartIndex();
		}

		/// <summary>
		/// Returns the end index of the first matching field mapping, or 0, and BuildLayoutGroups
		/// buckets by this.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FindColumnId(string name)
		{
			ReportOptions cond = fieldMappings.FirstOrDefault(t => t.Name == name);
			if (cond == null) { return 0; }

			return cond.GetEndIndex();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildLayoutGroups(ReadOnlyItemCollection items, ASPxGroupControl intoGroup, int conditionId)
		{
			if (!intoGroup.Visible)
			{
				return;
			}

			// The SortedDictionary emits buckets in ascending key order, so items with ends 2, 1,
			// 2 give bucket 1 and then bucket 2. Within a bucket, items are sorted by name.
			SortedDictionary<int, List<BaseLayoutItem>> byConditions = new SortedDictionary<int, List<BaseLayoutItem>>();

			foreach (BaseLayoutItem item in ((IEnumerable<BaseLayoutItem>)items).Where(t => t.ParentName == intoGroup.ID).ToList())
			{
				int condID = 0;
				condID = FindColumnId(item.Name);

				if (byConditions.ContainsKey(condID))
				{
					byConditions[condID].Add(item);
				}
				else
				{
					byConditions.Add(condID, new List<BaseLayoutItem>() { item });
				}
			}

			foreach (int k in byConditions.Keys)
			{
				byConditions[k].Sort(delegate (BaseLayoutItem x, BaseLayoutItem y)
				{
					return string.Compare(x.Name, y.Name);
				});
			}

			foreach (int k in byConditions.Keys)
			{
				// BuildTable is called once per bucket, before that bucket's controls are added.
				intoGroup.BuildTable();
				foreach (BaseLayoutItem item in byConditions[k])
				{
					if (item.ParentName == intoGroup.ID)
					{
						if (item.TypeName == LookupText(8682))
						{
							ASPxGroupControl ngrp = null;
							ngrp = (ASPxGroupControl)Page.LoadControl(LookupText(8720));

							ngrp.ID = item.Name;
							ngrp.Text = item.Text;
							intoGroup.AddControl(ngrp, FindColumnId(item.Name), FindLookupEntryId(item.Name));
							// Recursion fills the new group with the items whose ParentName is its
							// ID.
							BuildLayoutGroups(items, ngrp, conditionId);
						}
						else if (item.TypeName == LookupText(10586))
						{
							TabbedControlGroup tab = item as TabbedControlGroup;
							ASPxPageControl pcont = null;

							pcont = (ASPxPageControl)Page.LoadControl(typeof(ASPxPageControl), new object[0]);

							pcont.EnableHierarchyRecreation = false;

							intoGroup.AddControl(pcont, FindColumnId(item.Name), FindLookupEntryId(item.Name));

							// Each tab page gets its own group control, which is then filled
							// recursively from the items parented to that page's name.
							foreach (DevExpress.XtraLayout.LayoutGroup page in tab.TabPages)
							{
								TabPage cPage = new TabPage();
								cPage.Name = LookupText(10612) + page.Name;
								cPage.Text = page.Text;

								ASPxGroupControl ngrp = null;
								ngrp = (ASPxGroupControl)Page.LoadControl(LookupText(8720));

								ngrp.ID = page.Name;
								cPage.Controls.Add(ngrp);
								pcont.TabPages.Add(cPage);

								BuildLayoutGroups(items, ngrp, conditionId);
							}
						}
						else
						{
							ValroTixLayoutItem ddEdit = null;
							ddEdit = BuildFieldLayoutItem(item, conditionId);
							intoGroup.AddControl(ddEdit, FindColumnId(item.Name), FindLookupEntryId(item.Name));
						}
					}
				}
			}
		}
	}
}
