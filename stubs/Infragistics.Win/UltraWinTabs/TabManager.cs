// Stand-in for the Infragistics.Win.UltraWinTabs tab manager: lays a provider's tabs out in rows, keeps the selected, first displayed and hot tab, scrolls, hit-tests and draws the strip's buttons.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabManager : SubObjectBase
    {
        private readonly ITabProvider provider;
        private ITabItem selectedTabItem, firstDisplayedTabItem, hotTrackTabItem;
        private TabDragManager dragManager;
        private ScrollBarInfo scrollBarInfo;
        private UIElement tabGroupElement;
        private Hashtable tabSizes;
        private Hashtable tabRows;
        private int rowCount = 1;
        private Font metricsFont;

        public event TabScrollingEventHandler TabScrolling;

        public event TabScrolledEventHandler TabScrolled;

        /// <summary>Raised when the close button is clicked.</summary>
        public event EventHandler CloseButtonClicked;

        /// <summary>The manager of the provider's tabs; a null provider means this object is the provider.</summary>
        public TabManager(ITabProvider provider)
        {
            this.provider = provider;
        }

        public ITabProvider TabProvider { get { return this.provider ?? this as ITabProvider; } }

        /// <summary>The element that shows the tab strip, set by whoever creates it.</summary>
        public UIElement TabGroupElement
        {
            get { return this.tabGroupElement; }
            set { this.tabGroupElement = value; }
        }

        #region State

        public ITabItem SelectedTabItem
        {
            get { return this.selectedTabItem; }
            set
            {
                if (this.selectedTabItem == value)
                    return;
                this.selectedTabItem = value;
                this.EnsureTabInView(value);
                this.Dirty(false, false, true);
                this.NotifyPropChange(TabPropertyIds.SelectedTab);
            }
        }

        /// <summary>The first tab shown in the strip; the first visible tab when none is set.</summary>
        public ITabItem FirstDisplayedTabItem
        {
            get
            {
                if (this.firstDisplayedTabItem != null && this.Tabs.Contains(this.firstDisplayedTabItem) && this.firstDisplayedTabItem.Visible)
                    return this.firstDisplayedTabItem;
                return this.NextVisible(-1, 1);
            }
            set
            {
                if (this.firstDisplayedTabItem == value)
                    return;
                this.firstDisplayedTabItem = value;
                if (this.scrollBarInfo != null && value != null)
                    this.scrollBarInfo.Value = this.VisibleIndex(value);
                this.Dirty(false, false, true);
                this.NotifyPropChange(TabPropertyIds.FirstDisplayedTab);
            }
        }

        public ITabItem HotTrackTabItem { get { return this.hotTrackTabItem; } }

        public void SetHotTrackTabItem(ITabItem tab) { this.hotTrackTabItem = tab; }

        public TabState GetTabItemState(ITabItem tab) { return this.TabProvider.GetTabItemState(tab); }

        #endregion

        #region Resolved settings

        private IList Tabs { get { return this.TabProvider.Tabs ?? new ArrayList(); } }

        public TabOrientation TabOrientationResolved
        {
            get
            {
                TabOrientation orientation = this.TabProvider.TabOrientation;
                return orientation == TabOrientation.Default ? TabOrientation.TopLeft : orientation;
            }
        }

        public bool IsVerticalTab { get { return this.TabOrientationResolved >= TabOrientation.LeftTop; } }

        public TabStyle StyleResolved
        {
            get
            {
                TabStyle style = this.TabProvider.Style;
                return style == TabStyle.Default ? TabStyle.PropertyPage : style;
            }
        }

        private bool IsPropertyPage
        {
            get
            {
                TabStyle style = this.StyleResolved;
                return style == TabStyle.PropertyPage || style == TabStyle.PropertyPageSelected || style == TabStyle.PropertyPage2003;
            }
        }

        public bool IsMultiRowTabStyle { get { return this.TabProvider.TabLayoutStyle >= TabLayoutStyle.MultiRowAutoSize; } }

        /// <summary>How far the selected tab rises above the others.</summary>
        public int SelectTabHeightIncrease { get { return this.IsPropertyPage ? 2 : 0; } }

        public int SelectedTabOverlapBefore { get { return this.IsPropertyPage ? 2 : 0; } }

        public int SelectedTabOverlapAfter { get { return this.IsPropertyPage ? 2 : 0; } }

        public bool DisplayTabClientEdge { get { return this.StyleResolved != TabStyle.StateButtons && this.StyleResolved != TabStyle.Wizard; } }

        public int TabLineHeight { get { return this.StyleResolved == TabStyle.Flat || this.StyleResolved == TabStyle.PropertyPageFlat ? 1 : 2; } }

        public int SpaceBeforeTabs { get { return this.IsPropertyPage ? 2 : 0; } }

        public int SpaceAfterTabs { get { return 0; } }

        public int InterTabSpacingResolved
        {
            get
            {
                DefaultableInteger spacing = this.TabProvider.InterTabSpacing;
                return spacing.IsDefault ? (this.StyleResolved == TabStyle.StateButtons ? 3 : 0) : spacing.Value;
            }
        }

        public int InterRowSpacingResolved
        {
            get
            {
                DefaultableInteger spacing = this.TabProvider.InterRowSpacing;
                return spacing.IsDefault ? 0 : spacing.Value;
            }
        }

        /// <summary>The row height: the set tab height, else the tallest of the text and the image with padding.</summary>
        public int TabRowHeight
        {
            get
            {
                Size set = this.TabProvider.TabSize;
                int height = this.IsVerticalTab ? set.Width : set.Height;
                if (height > 0)
                    return height;
                Size padding = this.TabProvider.TabPadding;
                int text = this.MetricsFont.Height;
                int image = this.TabProvider.ImageSize.Height;
                return Math.Max(text, image) + 2 * padding.Height + 6;
            }
        }

        public UIElementButtonStyle ScrollButtonStyleResolved
        {
            get
            {
                UIElementButtonStyle style = this.TabProvider.ScrollButtonStyle;
                return style == UIElementButtonStyle.Default ? UIElementButtonStyle.Button : style;
            }
        }

        public UIElementButtonStyle ScrollThumbButtonStyle { get { return this.ScrollButtonStyleResolved; } }

        public ScrollButtonTypes ScrollButtonTypesResolved
        {
            get
            {
                ScrollButtonTypes types = this.TabProvider.ScrollButtonTypes;
                return types == ScrollButtonTypes.Default || types == ScrollButtonTypes.None ? ScrollButtonTypes.NextPrevious : types & ~ScrollButtonTypes.Default;
            }
        }

        public int ScrollTrackExtentResolved
        {
            get { return this.TabProvider.ScrollTrackExtent > 0 ? this.TabProvider.ScrollTrackExtent : 60; }
        }

        /// <summary>A square button as high as the scroll bar arrows.</summary>
        public Size ButtonSize
        {
            get
            {
                int size = Math.Min(SystemInformation.HorizontalScrollBarArrowWidth, this.TabRowHeight);
                return new Size(size, size);
            }
        }

        /// <summary>The room of the scroll buttons: two per button type, and the track when there is a thumb.</summary>
        public Size ScrollButtonAreaSize
        {
            get
            {
                ScrollButtonTypes types = this.ScrollButtonTypesResolved;
                int buttons = 0;
                if ((types & ScrollButtonTypes.NextPrevious) != 0) buttons += 2;
                if ((types & ScrollButtonTypes.NextPagePreviousPage) != 0) buttons += 2;
                if ((types & ScrollButtonTypes.FirstLast) != 0) buttons += 2;
                int width = buttons * this.ButtonSize.Width;
                if ((types & ScrollButtonTypes.Thumb) != 0)
                    width += this.ScrollTrackExtentResolved;
                return new Size(width, this.ButtonSize.Height);
            }
        }

        public bool AllowClose { get { return this.selectedTabItem != null && this.selectedTabItem.Enabled; } }

        public IToolTipItem ToolTipProvider { get { return this.TabProvider.ShowToolTips ? new TabToolTip() : null; } }

        #endregion

        #region Layout

        private Font MetricsFont
        {
            get
            {
                if (this.metricsFont == null)
                    this.metricsFont = this.TabProvider.CreateMetricsFont() ?? Control.DefaultFont;
                return this.metricsFont;
            }
        }

        /// <summary>Forgets the measured tab sizes, the rows, and (with elements) the laid out elements.</summary>
        public void Dirty(bool sizes, bool rows, bool elements)
        {
            if (sizes)
                this.tabSizes = null;
            if (sizes || rows)
                this.tabRows = null;
            if (elements && this.tabGroupElement != null)
                this.tabGroupElement.DirtyChildElements();
        }

        /// <summary>The font changed: the sizes are measured again.</summary>
        public void DirtyFont()
        {
            if (this.metricsFont != null && this.metricsFont != Control.DefaultFont)
                this.metricsFont.Dispose();
            this.metricsFont = null;
            this.Dirty(true, true, true);
        }

        /// <summary>The tab's size along the strip and across it: fixed, or its text and image with padding.</summary>
        public Size GetTabItemSize(ITabItem tab)
        {
            if (this.tabSizes == null)
                this.tabSizes = new Hashtable();
            object cached = this.tabSizes[tab];
            if (cached != null)
                return (Size)cached;

            ITabProvider provider = this.TabProvider;
            int length;
            TabLayoutStyle layout = provider.TabLayoutStyle;
            if (tab.FixedWidth > 0)
                length = tab.FixedWidth;
            else if ((layout == TabLayoutStyle.SingleRowFixed || layout == TabLayoutStyle.MultiRowFixed) && provider.TabSize.Width > 0)
                length = provider.TabSize.Width;
            else
            {
                Size text = TextRenderer.MeasureText(tab.Text ?? string.Empty, this.MetricsFont);
                Size image = tab.ImageSize;
                length = text.Width + (image.Width > 0 ? image.Width + 4 : 0) + 2 * provider.TabPadding.Width + 12;
            }
            if (provider.MaxTabWidth > 0)
                length = Math.Min(length, provider.MaxTabWidth);
            length = Math.Max(length, provider.MinTabWidth);
            int height = this.TabRowHeight;
            Size size = this.IsVerticalTab ? new Size(height, length) : new Size(length, height);
            this.tabSizes[tab] = size;
            return size;
        }

        private int Length(ITabItem tab)
        {
            Size size = this.GetTabItemSize(tab);
            return this.IsVerticalTab ? size.Height : size.Width;
        }

        private int AvailableLength
        {
            get
            {
                Size available = this.TabProvider.MaxAvailableTabAreaSize;
                if (available.IsEmpty && this.tabGroupElement != null)
                    available = this.tabGroupElement.RectInsideBorders.Size;
                int length = this.IsVerticalTab ? available.Height : available.Width;
                return length <= 0 ? int.MaxValue : length - this.SpaceBeforeTabs - this.SpaceAfterTabs;
            }
        }

        /// <summary>Assigns each visible tab a row: one row, or as many as the tabs need to fit in multi-row styles.</summary>
        private Hashtable Rows
        {
            get
            {
                if (this.tabRows != null)
                    return this.tabRows;
                this.tabRows = new Hashtable();
                int row = 0, used = 0, inRow = 0;
                int available = this.AvailableLength;
                int perRow = this.TabProvider.TabsPerRow;
                bool multi = this.IsMultiRowTabStyle;
                foreach (ITabItem tab in this.Tabs)
                {
                    if (!tab.Visible)
                        continue;
                    int length = this.Length(tab) + this.InterTabSpacingResolved;
                    if (multi && inRow > 0 && ((perRow > 0 && inRow >= perRow) || used + length > available))
                    {
                        row++;
                        used = 0;
                        inRow = 0;
                    }
                    this.tabRows[tab] = row;
                    used += length;
                    inRow++;
                }
                this.rowCount = row + 1;
                return this.tabRows;
            }
        }

        public int GetTabItemRowNumber(ITabItem tab)
        {
            if (tab == null)
                return -1;
            object row = this.Rows[tab];
            return row == null ? -1 : (int)row;
        }

        public int VisibleTabRowCount
        {
            get
            {
                Hashtable rows = this.Rows;
                int max = this.TabProvider.MaxVisibleTabRows;
                return this.IsMultiRowTabStyle && max > 0 ? Math.Min(max, this.rowCount) : (this.IsMultiRowTabStyle ? this.rowCount : 1);
            }
        }

        public ITabItem GetFirstTabOnNextRow(ITabItem tab)
        {
            int row = this.GetTabItemRowNumber(tab);
            return row < 0 ? null : this.GetFirstVisibleTabOnRow(row + 1);
        }

        public ITabItem GetFirstVisibleTabOnRow(int row)
        {
            foreach (ITabItem tab in this.Tabs)
                if (tab.Visible && this.GetTabItemRowNumber(tab) == row)
                    return tab;
            return null;
        }

        public ITabItem GetLastVisibleTabOnRow(int row)
        {
            ITabItem last = null;
            foreach (ITabItem tab in this.Tabs)
                if (tab.Visible && this.GetTabItemRowNumber(tab) == row)
                    last = tab;
            return last;
        }

        public ITabItem GetPreviousVisibleTabItem(ITabItem tab) { return this.NextVisible(this.Tabs.IndexOf(tab), -1); }

        public ITabItem GetNextVisibleTabItem(ITabItem tab) { return this.NextVisible(this.Tabs.IndexOf(tab), 1); }

        private ITabItem NextVisible(int from, int step)
        {
            IList tabs = this.Tabs;
            for (int i = from + step; i >= 0 && i < tabs.Count; i += step)
            {
                ITabItem tab = tabs[i] as ITabItem;
                if (tab != null && tab.Visible)
                    return tab;
            }
            return null;
        }

        private int VisibleIndex(ITabItem target)
        {
            int index = 0;
            foreach (ITabItem tab in this.Tabs)
            {
                if (tab == target)
                    return index;
                if (tab.Visible)
                    index++;
            }
            return -1;
        }

        private int VisibleCount { get { return this.TabProvider.VisibleTabsCount; } }

        /// <summary>How many tabs from the first displayed one fit in the strip.</summary>
        private int TabsInView
        {
            get
            {
                int available = this.AvailableLength, used = 0, count = 0;
                for (ITabItem tab = this.FirstDisplayedTabItem; tab != null; tab = this.NextVisible(this.Tabs.IndexOf(tab), 1))
                {
                    used += this.Length(tab) + this.InterTabSpacingResolved;
                    if (used > available && count > 0)
                        break;
                    count++;
                }
                return count;
            }
        }

        /// <summary>True when the buttons are always shown, or shown as needed and the tabs do not all fit.</summary>
        public bool IsScrollButtonNeeded()
        {
            TabScrollButtons buttons = this.TabProvider.ScrollButtons;
            if (buttons == TabScrollButtons.None)
                return false;
            if (buttons == TabScrollButtons.Always)
                return true;
            if (this.IsMultiRowTabStyle)
                return this.rowCount > this.VisibleTabRowCount;
            int total = 0;
            foreach (ITabItem tab in this.Tabs)
                if (tab.Visible)
                    total += this.Length(tab) + this.InterTabSpacingResolved;
            return total > this.AvailableLength;
        }

        /// <summary>Makes the first displayed tab earlier or later so the tab is in view.</summary>
        private void EnsureTabInView(ITabItem tab)
        {
            if (tab == null || this.IsMultiRowTabStyle)
                return;
            int index = this.VisibleIndex(tab), first = this.VisibleIndex(this.FirstDisplayedTabItem);
            if (index < 0 || first < 0)
                return;
            if (index < first)
                this.FirstDisplayedTabItem = tab;
            else if (index >= first + Math.Max(1, this.TabsInView))
                this.ScrollTabs(ScrollType.Next, index - first - Math.Max(1, this.TabsInView) + 1);
        }

        /// <summary>Keeps the first displayed tab such that the strip is as full as it can be.</summary>
        public void VerifyAllItemsInView()
        {
            ITabItem first = this.FirstDisplayedTabItem;
            for (ITabItem previous = this.GetPreviousVisibleTabItem(first); previous != null; previous = this.GetPreviousVisibleTabItem(previous))
            {
                int used = 0;
                for (ITabItem tab = previous; tab != null; tab = this.NextVisible(this.Tabs.IndexOf(tab), 1))
                    used += this.Length(tab) + this.InterTabSpacingResolved;
                if (used > this.AvailableLength)
                    break;
                first = previous;
            }
            this.FirstDisplayedTabItem = first;
        }

        #endregion

        #region Scrolling

        public bool CanSpin(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            int first = this.VisibleIndex(this.FirstDisplayedTabItem);
            bool back = direction == ScrollButton.Up || direction == ScrollButton.Left;
            return back ? first > 0 : first >= 0 && first + this.TabsInView < this.VisibleCount;
        }

        public void Spin(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            bool back = direction == ScrollButton.Up || direction == ScrollButton.Left;
            switch (spinButtonType)
            {
                case SpinButtonTypes.FirstOrLast:
                    this.ScrollTabs(back ? ScrollType.First : ScrollType.Last, 1);
                    break;
                case SpinButtonTypes.NextOrPreviousPage:
                    this.ScrollTabs(back ? ScrollType.PreviousPage : ScrollType.NextPage, Math.Max(1, this.TabsInView));
                    break;
                default:
                    this.ScrollTabs(back ? ScrollType.Previous : ScrollType.Next, 1);
                    break;
            }
        }

        /// <summary>Moves the first displayed tab by the count (or to the first or last), after a cancellable TabScrolling.</summary>
        public void ScrollTabs(ScrollType scrollType, int count)
        {
            TabScrollingEventArgs scrolling = new TabScrollingEventArgs(scrollType, count);
            if (this.TabScrolling != null)
                this.TabScrolling(this, scrolling);
            if (scrolling.Cancel)
                return;
            int visible = this.VisibleCount;
            int first = Math.Max(0, this.VisibleIndex(this.FirstDisplayedTabItem));
            int last = Math.Max(0, visible - Math.Max(1, this.TabsInView));
            int target;
            switch (scrollType)
            {
                case ScrollType.First: target = 0; break;
                case ScrollType.Last: target = last; break;
                case ScrollType.Previous:
                case ScrollType.PreviousPage: target = first - count; break;
                default: target = first + count; break;
            }
            target = Math.Max(0, Math.Min(Math.Max(0, visible - 1), target));
            int index = -1;
            foreach (ITabItem tab in this.Tabs)
                if (tab.Visible && ++index == target)
                {
                    this.FirstDisplayedTabItem = tab;
                    break;
                }
            if (this.TabScrolled != null)
                this.TabScrolled(this, new TabScrolledEventArgs(scrollType, count));
        }

        /// <summary>A scroll bar over the visible tabs, whose value is the first displayed one.</summary>
        public ScrollBarInfo ScrollBarInfo
        {
            get
            {
                if (this.scrollBarInfo == null)
                {
                    this.scrollBarInfo = new ScrollBarInfo(this, this.IsVerticalTab ? Orientation.Vertical : Orientation.Horizontal, null);
                    this.scrollBarInfo.ScrollBarLook.ScrollBarArrowStyle = ScrollBarArrowStyle.None;
                    this.scrollBarInfo.Scroll += this.OnScrollBarScroll;
                }
                this.scrollBarInfo.Minimum = 0;
                this.scrollBarInfo.LargeChange = 1;
                this.scrollBarInfo.Maximum = Math.Max(0, this.VisibleCount - 1);
                return this.scrollBarInfo;
            }
        }

        private void OnScrollBarScroll(object sender, ScrollEventArgs e)
        {
            int index = -1;
            foreach (ITabItem tab in this.Tabs)
                if (tab.Visible && ++index == e.NewValue)
                {
                    this.FirstDisplayedTabItem = tab;
                    break;
                }
        }

        #endregion

        #region Elements and mouse

        public Type GetTabItemUIElementType(ITabItem tab)
        {
            return this.StyleResolved == TabStyle.StateButtons ? typeof(TabItemButtonUIElement) : typeof(TabItemUIElement);
        }

        /// <summary>The element of the tab: the one given when it is of the right type, else a new one.</summary>
        public UIElement GetTabItemUIElement(ITabItem tab, UIElement parent, UIElement element, TabState state)
        {
            Type type = this.GetTabItemUIElementType(tab);
            if (element == null || element.GetType() != type || element.Parent != parent)
                element = type == typeof(TabItemButtonUIElement) ? (UIElement)new TabItemButtonUIElement(parent, tab) : new TabItemUIElement(parent, tab);
            element.PrimaryContext = tab;
            TabItemButtonUIElement button = element as TabItemButtonUIElement;
            if (button != null)
                button.Text = tab.Text;
            return element;
        }

        /// <summary>The element that shows the tab, if it is laid out.</summary>
        public UIElement GetUIElement(ITabItem tab)
        {
            if (this.tabGroupElement == null || tab == null)
                return null;
            return this.tabGroupElement.GetDescendant(this.GetTabItemUIElementType(tab), tab);
        }

        /// <summary>The tab and element under the point, in the tab group's coordinates.</summary>
        public TabHitTestInfo HitTest(Point point)
        {
            TabHitTestInfo info = new TabHitTestInfo();
            if (this.tabGroupElement == null)
                return info;
            UIElement element = this.tabGroupElement.ElementFromPoint(point);
            for (UIElement e = element; e != null; e = e.Parent)
            {
                ITabItem tab = e.GetContext(typeof(ITabItem), false) as ITabItem;
                if (tab != null)
                {
                    info.Tab = tab;
                    info.Element = e;
                    break;
                }
                if (e is TabRowUIElement)
                    info.RowAreaRect = e.Rect;
            }
            return info;
        }

        /// <summary>Moves the source tab before or after the target tab.</summary>
        public void MoveTabItem(ITabItem source, ITabItem target, RelativePosition position)
        {
            IList tabs = this.Tabs;
            if (source == null || target == null || source == target || !tabs.Contains(source))
                return;
            tabs.Remove(source);
            int index = tabs.IndexOf(target);
            tabs.Insert(position == RelativePosition.AfterTarget ? index + 1 : index, source);
            this.Dirty(false, true, true);
        }

        public TabDragManager DragManager
        {
            get
            {
                if (this.dragManager == null)
                    this.dragManager = new TabDragManager(this);
                return this.dragManager;
            }
        }

        public bool IsDragging { get { return this.dragManager != null && this.dragManager.IsDragging; } }

        public void MouseMoveTabGroup(MouseEventArgs e)
        {
            if (this.IsDragging)
                this.dragManager.ProcessMouseMove(e);
        }

        /// <summary>Ends a tab drag with a drop; true when there was one.</summary>
        public bool MouseUpTabGroup(MouseEventArgs e)
        {
            if (!this.IsDragging)
                return false;
            this.dragManager.ProcessDrop();
            return true;
        }

        public void ElementCaptureAborted(UIElement element)
        {
            if (this.IsDragging)
                this.dragManager.CancelDrag();
        }

        public virtual void CloseButtonClick()
        {
            EventHandler handler = this.CloseButtonClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Appearance and drawing

        public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.TabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
        }

        public void ResolveCloseButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
        {
            this.TabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>Draws a cross in the button's foreground colour.</summary>
        public void DrawCloseImage(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            Rectangle cross = rect;
            cross.Inflate(-rect.Width / 4, -rect.Height / 4);
            cross.Offset(offset);
            using (Pen pen = new Pen(drawParams.AppearanceData.GetForeColor(drawParams.Element.Enabled), 2f))
            {
                drawParams.Graphics.DrawLine(pen, cross.Left, cross.Top, cross.Right, cross.Bottom);
                drawParams.Graphics.DrawLine(pen, cross.Left, cross.Bottom, cross.Right, cross.Top);
            }
        }

        /// <summary>Draws the arrow of a scroll button (a bar beside it for first/last; two for a page); false when a theme was asked for and none is active.</summary>
        public bool DrawScrollButton(ref UIElementDrawParams drawParams, Rectangle rect, SpinButtonTypes spinButtonType, ScrollButton direction, bool themed, Point offset)
        {
            if (themed && !XPThemes.IsThemeActive)
                return false;
            Rectangle arrow = rect;
            arrow.Offset(offset);
            drawParams.DrawArrowIndicator(direction, arrow, UIElementButtonState.Normal);
            if (spinButtonType == SpinButtonTypes.FirstOrLast)
            {
                arrow.Inflate(-arrow.Width / 3, -arrow.Height / 3);
                using (Pen pen = new Pen(drawParams.AppearanceData.GetForeColor(drawParams.Element.Enabled)))
                {
                    bool back = direction == ScrollButton.Up || direction == ScrollButton.Left;
                    if (direction == ScrollButton.Left || direction == ScrollButton.Right)
                    {
                        int x = back ? arrow.Left : arrow.Right;
                        drawParams.Graphics.DrawLine(pen, x, arrow.Top, x, arrow.Bottom);
                    }
                    else
                    {
                        int y = back ? arrow.Top : arrow.Bottom;
                        drawParams.Graphics.DrawLine(pen, arrow.Left, y, arrow.Right, y);
                    }
                }
            }
            return true;
        }

        #endregion

        protected override void OnDispose()
        {
            if (this.dragManager != null)
                this.dragManager.Dispose();
            if (this.scrollBarInfo != null)
                this.scrollBarInfo.Dispose();
        }

        /// <summary>Shows the tab's tooltip text, or its text when the tab is too narrow for it.</summary>
        private class TabToolTip : IToolTipItem
        {
            public ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault)
            {
                ITabItem tab = element.GetContext(typeof(ITabItem), true) as ITabItem;
                if (tab != null)
                    toolTipInfoDefault.ToolTipText = string.IsNullOrEmpty(tab.ToolTipText) ? null : tab.ToolTipText;
                return toolTipInfoDefault;
            }
        }
    }
}
