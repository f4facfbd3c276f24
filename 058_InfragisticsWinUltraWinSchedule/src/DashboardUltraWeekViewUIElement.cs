/*
 * Lays out and drives the root element of a dashboard week view control. The control's area inside
 * its borders is split into a week area and, when the control shows a scrollbar, a scrollbar strip
 * on the right. Border style, state, key mappings, key actions, cursor and appearance are all
 * taken from the owning control. On each layout pass, child elements of the matching types are
 * reused from the previous pass before any new ones are created. Vertical mouse panning scrolls
 * the control by its small scroll change.
 */
using System;
using Infragistics.Win;
using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.WeekView;

namespace Infragistics.Win.UltraWinSchedule {
	public class DashboardUltraWeekViewUIElement : ControlUIElementBase {
		public DashboardUltraWeekViewUIElement(DashboardUltraWeekView DashboardUltraWeekView) : 
				base(DashboardUltraWeekView, DashboardUltraWeekView) {
		}
		
		protected override bool SupportsVerticalMousePanning {
			get {
				return true;
			}
		}
		
		protected override void OnMousePanVertical(int delta) {
			// A zero delta means no movement, so nothing is scrolled.
			if(delta == 0) {
				return;
			}
			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;
			
			// The sign of the delta picks the direction: a delta of -3 scrolls up by one small
			// change, and +3 scrolls down by one.
			bool isUp = delta < 0;
			control.ScrollControl(control.ScrollChangeSmall, isUp, ScrollEventType.SmallDecrement, true);
			
		}
		
		public override UIElementBorderStyle BorderStyle {
			get {
				DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
				return control.GetResolvedBorderStyle();
			}
		}
		
		protected override long CurrentState {
			get {
				
				DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
				return (long)control.CurrentState;
			}
		}

		protected override KeyActionMappingsBase KeyActionMappings {
			get {
				DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
				return control.KeyActionMappings;
			}
		}

		protected override bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown) {
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			control.PerformKeyAction(actionCode, shiftKeyDown, ctlKeyDown);
			// The action is always reported as handled, whatever the control did with it.
			return true;
		}		
		
		public override System.Windows.Forms.Border3DSide BorderSides {
			get {
				return System.Windows.Forms.Border3DSide.All; 
			}
		}
		
		protected override int ChildElementArrayCapacity {
			get {
				return 10;
			}
		}
		
		protected override void PositionChildElements() {
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			// The previous children are kept before the collection is cleared so the Create
			// methods below can pull matching elements out and reuse them.
			UIElementsCollection oldElements = this.childElementsCollection;

			if (this.childElementsCollection != null)
				this.childElementsCollection = null;
			
			// When the scrollbar is hidden this rectangle stays empty with width 0, so the week
			// area gets the full inner width.
			Rectangle sbRect = new Rectangle();
			if (control.ScrollbarVisible)
				sbRect = ConfigureScrollbar();
			
			Rectangle weekAreaRect = new Rectangle(
				this.RectInsideBorders.Left,
				this.RectInsideBorders.Top,
				this.RectInsideBorders.Width - sbRect.Width,
				this.RectInsideBorders.Height);

			this.CreateWeekAreaUIElement(oldElements, weekAreaRect);			
			
			// now the scrollbar
			if (control.ScrollbarVisible)
				this.CreateScrollbarUIElement(oldElements, sbRect);
		}
		
		public override System.Windows.Forms.Cursor Cursor {
			get {
				UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;
				monthView.ResolveControlAppearance(ref appearance, ref requestedProps);

				
				// If the resolved control appearance sets no cursor, the default cursor is used.
				if (appearance.Cursor != null)
					return appearance.Cursor ;
			
				return Cursors.Default;
			}
		}
		
		protected override bool ClipChildren {
			get {
				return true;
				
			}
		}
		
		private Rectangle ConfigureScrollbar() {
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			// The scrollbar is placed flush with the right inner edge. With an inner left of 2, an
			// inner width of 300 and a scrollbar width of 17, it starts at x = 285 and the week
			// area is 283 wide.
			int sbLeft = this.RectInsideBorders.Left + ( this.RectInsideBorders.Width - control.GetScrollbarWidth() );
			int sbTop = this.RectInsideBorders.Top;
			Rectangle rect = new Rectangle(sbLeft, sbTop, control.GetScrollbarWidth(), this.RectInsideBorders.Height);
			return rect;
		}		

		private DashboardWeekAreaUIElement CreateWeekAreaUIElement(UIElementsCollection oldElements, Rectangle rect) {
			
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			// Passing true removes the found element from the old collection, so the same instance
			// is never handed out twice.
			DashboardWeekAreaUIElement element = (DashboardWeekAreaUIElement) UIElement.ExtractExistingElement(oldElements, typeof(DashboardWeekAreaUIElement), true);
			Week week = control.VisibleWeek;
			
			if(element == null) {
				element = new DashboardWeekAreaUIElement(this, week);
				element.Rect = rect;
			}
			else {
				// A reused element is refreshed with the currently visible week and the new bounds
				// instead of being rebuilt.
				element.ReInitializeElement(week, rect);
			}

			this.ChildElements.Add(element);
			return element;
		}
		
		private void CreateScrollbarUIElement(UIElementsCollection oldElements, Rectangle rect) {
			ScrollBarUIElement sbElement = (ScrollBarUIElement) UIElement.ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);
			
			if (sbElement == null)
				sbElement = new ScrollBarUIElement(this, ((DashboardUltraWeekView)this.Control).scrollBar);

			// The bounds are set on both reused and new scrollbar elements, because the size may
			// have changed since the last layout.
			sbElement.Rect = rect;
			this.ChildElements.Add(sbElement);		
		}
		

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) {
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			control.ResolveControlAppearance(ref appearance, ref requestedProps);
		}
	}
}
