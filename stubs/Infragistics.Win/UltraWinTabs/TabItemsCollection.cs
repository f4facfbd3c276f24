// Stand-in for the Infragistics.Win.UltraWinTabs tab items: the tabs of a tab strip, in order.
using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabItemsCollection : SubObjectsCollectionBase, IList
    {
        private readonly TabInfo owner;

        public TabItemsCollection(TabInfo owner) { this.owner = owner; }

        public TabInfo Owner { get { return this.owner; } }

        public override bool IsReadOnly { get { return false; } }

        public ITabItem this[int index]
        {
            get { return (ITabItem)this.GetItem(index); }
            set { this.List[index] = value; this.NotifyPropChange(TabPropertyIds.TabItem); }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (ITabItem)value; }
        }

        /// <summary>How many tabs are visible.</summary>
        public int VisibleItemsCount
        {
            get
            {
                int count = 0;
                foreach (ITabItem tab in this.List)
                    if (tab.Visible)
                        count++;
                return count;
            }
        }

        public int Add(ITabItem tab)
        {
            int index = this.InternalAdd(tab);
            this.NotifyPropChange(TabPropertyIds.Tabs);
            return index;
        }

        public void Insert(int index, ITabItem tab)
        {
            this.InternalInsert(index, tab);
            this.NotifyPropChange(TabPropertyIds.Tabs);
        }

        public void Remove(ITabItem tab)
        {
            this.InternalRemove(tab);
            this.NotifyPropChange(TabPropertyIds.Tabs);
        }

        public void RemoveAt(int index)
        {
            this.InternalRemove(index);
            this.NotifyPropChange(TabPropertyIds.Tabs);
        }

        public void Clear()
        {
            this.InternalClear();
            this.NotifyPropChange(TabPropertyIds.Tabs);
        }

        public int IndexOf(ITabItem tab) { return base.IndexOf(tab); }

        public void Sort(IComparer comparer)
        {
            this.List.Sort(comparer);
            this.NotifyPropChange(TabPropertyIds.Tabs);
        }

        int IList.Add(object value) { return this.Add((ITabItem)value); }

        void IList.Insert(int index, object value) { this.Insert(index, (ITabItem)value); }

        void IList.Remove(object value) { this.Remove((ITabItem)value); }

        bool IList.IsFixedSize { get { return false; } }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(TabPropertyIds.TabItem, propChange);
        }
    }
}
