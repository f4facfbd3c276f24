/*
 * Wraps the framework's pick-list manager, reached through the ActLibrary passed in, to look up,
 * create, fill and query pick lists. Lookups by name go through the manager's GetPickList. The
 * create-on-miss overloads funnel into two implementations, and the name-based addItem and
 * getPickListValues reuse the two-argument lookup without creating. Description searches lower
 * both sides to match case-insensitively, while value searches go through the items'
 * FindByStringValue. Changes to a list's items reach the store only where UpdatePickList is called
 * after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.PickLists;
using Act.Framework.Histories;
using Act.Framework.Activities;




namespace IxviVex
{
    /// <summary>
    /// Holds no state beyond the framework handle, so one instance can serve any number of lists.
    /// </summary>
    public class PickLists
    {
        /// <summary>
        /// Used only to reach its actfwk in the constructor.
        /// </summary>
        private ActLibrary act;
        /// <summary>
        /// Framework handle copied once from the library; all manager calls in this class go
        /// through it.
        /// </summary>
        private ActFramework actfwk;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickLists(ActLibrary _ActLibrary)
        {
            act = _ActLibrary;
            actfwk = act.actfwk;
        }
        /// <summary>
        /// Returns the new standard list as created, with no description; nothing is added or
        /// updated here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList new_PickList(string _Name)
        {
            return actfwk.PickLists.CreatePickList(PickListType.Standard, _Name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(HistoryType historyType)
        {
            return actfwk.Histories.GetPicklistForHistoryType(historyType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(ActivityType activityType)
        {
            return actfwk.Activities.GetRegardingPicklist(activityType);
        }

        /// <summary>
        /// Passes an empty description, so this resolves to the three-argument overload and never
        /// adds items.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(string _PickListName, bool _Create)
        {
            // Simple delegate
            return getPickList(_PickListName, _Create, System.String.Empty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(string _PickListName, bool _Create, string _PickListDescription, List<PickListItem> _NewPickListItems)
        {
            // Simple delegate
            return getPickList(_PickListName, _Create, _PickListDescription, _NewPickListItems, PickListType.Standard);
        }

        /// <summary>
        /// Returns an existing list untouched, ignoring description, items and type; those apply
        /// only when the list is missing and _Create is true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(string _PickListName, bool _Create, string _PickListDescription, List<PickListItem> _NewPickListItems, PickListType _PickListType)
        {
            PickList PL = actfwk.PickLists.GetPickList(_PickListName);

            // Both operands are plain bools, so & gives the same result as && here.
            if (PL == null & _Create)
            {
                PL = actfwk.PickLists.CreatePickList(_PickListType, _PickListName, _PickListDescription);

                // A null or empty item list leaves the new list without items.
                if (PL != null && _NewPickListItems != null && _NewPickListItems.Count > 0)
                {
                    foreach (PickListItem I in _NewPickListItems)
                    {
                        PL.Items.Add(I);
                    }
                }

                // Persists the new list together with the copied items, once after the loop rather
                // than once per item.
                actfwk.PickLists.UpdatePickList(PL);
            }

            return PL;
        }

        /// <summary>
        /// Same lookup-or-create as the overload above, but the created list is returned without
        /// adding items or calling UpdatePickList.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickList getPickList(string _PickListName, bool _Create, string _PickListDescription)
        {
            PickList PL;

            PL = actfwk.PickLists.GetPickList(_PickListName);

            if (PL == null & _Create)
            {
                PL = actfwk.PickLists.CreatePickList(PickListType.Standard, _PickListName, _PickListDescription);
            }

            return PL;
        }

        /// <summary>
        /// Looks the list up by name without creating it, so a missing list is a silent no-op.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void addItem(string _PickListName, object _Value, string _Description)
        {
            // Any exception from the lookup or the add is swallowed, so callers get no sign of
            // failure.
            try
            {
                PickList PL = getPickList(_PickListName, false);

                if (PL != null)
                {
                    addItem(ref PL, _Value, _Description);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Takes the list by ref but never reassigns it, so the caller's variable keeps the same
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void addItem(ref PickList _PickList, object _Value, string _Description)
        {
            bool isPL = false;
            PickListItem pli = null;
            bool isInList = false;

            isPL = (_PickList != null);

            if (isPL)
            {
                pli = new PickListItem(_Value, _Description);
                // Whether an item counts as present depends on PickListItem's equality; when it
                // does, the list is left as is and nothing is written.
                isInList = _PickList.Items.Contains(pli);

                if (!isInList)
                {
                    _PickList.Items.Add(pli);
                    // The update runs only after a real add, so repeating a value costs no write.
                    actfwk.PickLists.UpdatePickList(_PickList);
                }
            }
        }

        /// <summary>
        /// The first item whose description matches ignoring case wins: with descriptions "Open"
        /// and "open", the earlier item's value is returned. Returns an empty string when nothing
        /// matches or the list is null or empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string findValue(PickList _PickList, string _Description)
        {
            string rValue = string.Empty;

            if (_PickList != null && _PickList.Items.Count > 0)
            {
                foreach (PickListItem PLI in _PickList.Items)
                {
                    // ToLower uses the current culture, so case folding follows the thread's
                    // culture settings.
                    if (PLI.Description.ToLower() == _Description.ToLower())
                    {
                        rValue = PLI.Value.ToString();
                        break;
                    }
                }

                return rValue;
            }
            else
            {
                return rValue;
            }
        }

        /// <summary>
        /// Three outcomes: null when _Value is null or empty; an empty string when the list is
        /// null, empty or has no match; otherwise the matching item's description.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string findDescription(PickList _PickList, string _Value)
        {
            string rValue = null;
            string sValue = string.Empty;

            if (!string.IsNullOrEmpty(_Value))
            {
                rValue = string.Empty;

                if (_PickList != null && _PickList.Items.Count > 0)
                {
                    sValue = _Value;

                    PickListItem pli = _PickList.Items.FindByStringValue(sValue, true);

                    if (pli != null)
                        rValue = pli.Description;
                }
            }

            return rValue;
        }

        /// <summary>
        /// Uses the same case-insensitive description match as findValue, but returns the item
        /// itself, or null when no item matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickListItem getItem_ByDescription(PickList pickList, string description)
        {
            if (pickList != null)
            {
                if (pickList.Items.Count > 0)
                {
                    foreach (PickListItem item in pickList.Items)
                    {
                        if (((string)item.Description).ToLower() == description.ToLower())
                            return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null or empty value, a null or empty list, or no match; otherwise the
        /// item that FindByStringValue finds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickListItem getItem_ByValue(PickList pickList, string value)
        {
            bool isPL = false;
            PickListItem rValue = null;
            string sValue = value;

            isPL = (pickList != null);
            rValue = null;

            // Null values not allowed (no need to warn)
            if (!string.IsNullOrEmpty(sValue) && isPL)
            {
                if (pickList.Items.Count > 0)
                {
                    PickListItem foundItem = (PickListItem)pickList.Items.FindByStringValue(sValue, true);
                    if (foundItem != null)
                    {
                        rValue = foundItem;
                    }
                    else
                    {
                        rValue = null;
                    }
                }
            }

            return rValue;
        }

        /// <summary>
        /// Reads every list from the manager on each call and keeps the names of those whose Type
        /// equals the filter, in collection order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> getPickListNames(PickListType _FilterType)
        {
            List<string> PLNS = new List<string>();

            PickListCollection PLC = actfwk.PickLists.GetPickLists();

            foreach (PickList PL in PLC)
            {
                if (PL.Type == _FilterType)
                    PLNS.Add(PL.Name);
            }

            return PLNS;
        }

        /// <summary>
        /// Copies the items into a new list, so sorting reorders the copy and leaves the pick
        /// list's own Items collection as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PickListItem> sortByDescription(PickList _PickList)
        {
            List<PickListItem> PLI = new List<PickListItem>();

            foreach (PickListItem Item in _PickList.Items)
            {
                PLI.Add(Item);
            }

            PLI.Sort(new PickListSort());

            return PLI;
        }

        /// <summary>
        /// Orders items by their descriptions read as 16-bit integers, so "2" sorts before "10",
        /// unlike text order.
        /// </summary>
        private class PickListSort : IComparer<PickListItem>
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Compare(PickListItem x, PickListItem y)
            {
                int ix, iy;

                try
                {
                    // A description that is not a number, or lies outside -32768..32767 such as
                    // "40000", makes Convert throw. The catch then reports the pair as equal, and
                    // since List.Sort is not stable, such items get no fixed relative order.
                    ix = Convert.ToInt16(x.Description);
                    iy = Convert.ToInt16(y.Description);
                    return ix.CompareTo(iy);
                }
                catch
                {
                    return 0;
                }
            }

        }
        /// <summary>
        /// Casts the manager to IPickListControlSupport to read how the given field is bound to a
        /// pick list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PickListFieldBindingInfo getBindingInfo(DBFieldDescriptor _FieldDescriptor)
        {
            return ((IPickListControlSupport)actfwk.PickLists).GetPickListBindingInfo(_FieldDescriptor);
        }

        /// <summary>
        /// Fetches the binding info anew on each call and reads only its IsMultiSelect flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsMultiSelect(DBFieldDescriptor _FieldDescriptor)
        {
            return this.getBindingInfo(_FieldDescriptor).IsMultiSelect;
        }
        /// <summary>
        /// Looks the list up by name without creating it, then hands off to the PickList overload,
        /// so a missing name yields an empty result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> getPickListValues(string PICKLISTNAME, bool ADD_BLANK)
        {
            List<string> VALUES = new List<string>();

            PickList PLIST = this.getPickList(PICKLISTNAME, false);

            return getPickListValues(PLIST, ADD_BLANK);

        }
        /// <summary>
        /// A leading blank is added only when the list has items, so a null or empty list gives an
        /// empty result even with ADD_BLANK true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public List<string> getPickListValues(PickList PICKLIST, bool ADD_BLANK)
        {
            List<string> VALUES = new List<string>();

            if (PICKLIST != null && PICKLIST.Items.Count > 0)
            {
                if (ADD_BLANK) VALUES.Add("");

                foreach (PickListItem PICKLISTITEM in PICKLIST.Items)
                {
                    try
                    {
                        // Each item's ToString supplies its text; an item whose ToString throws is
                        // skipped and the rest are still added.
                        VALUES.Add(PICKLISTITEM.ToString());
                    }
                    catch
                    {

                    }
                }
            }

            return VALUES;
        }
    }
}
