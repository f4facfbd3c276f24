/*
 * Lays out a scroll bar's arrow and jump-to-end buttons along its ends and gives the space left
 * over to a single track element. The constructor subscribes to the ScrollBarInfo's
 * SubObjectPropChanged event, and OnSubObjectPropChange turns each change into a relayout, a
 * repaint, a thumb move or the end of mouse capture. On each layout, PositionChildElements keeps
 * the previous children, and the extract methods reuse matching ones and null out their slots.
 * UnhookRemainingElements then detaches the click handler from buttons that were not reused.
 * Button clicks reach OnElementClick, which calls the matching ScrollBarInfo scroll method, and
 * OnDispose detaches from the info through Reset(null).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollBarUIElement
	/// <summary>
	/// Represents a <see cref="UIElement"/> containing the input areas of the <see cref="ScrollTrackUIElement"/> of the <see cref="UltraScrollBar"/>.
	/// </summary>
	public class ScrollBarUIElement : UIElement
	{
		#region Private Members

		/// <summary>
		/// Created on the first layout and reused by every later layout; it is positioned and added
		/// again each time.
		/// </summary>
		private ScrollTrackUIElement				scrollTrackElement;
		/// <summary>
		/// Built lazily in UIElementHandler so that every button subscribes and unsubscribes the
		/// same delegate instance.
		/// </summary>
		private UIElementEventHandler				uielementHandler;
		private ScrollBarInfo						scrollInfo;
		private SubObjectPropChangeEventHandler		subObjectPropChangeHandler;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a new UIElement
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="scrollInfo">The ScrollBarInfo object that represents the properties of the ScrollBar whose UIElements being created</param>
		public ScrollBarUIElement(UIElement parent, ScrollBarInfo scrollInfo) : base( parent )
		{
			if (scrollInfo == null)
			{
				throw new ArgumentNullException();
			}

			this.scrollInfo = scrollInfo;
			// The subscription lasts until Reset swaps or clears the info; OnDispose calls
			// Reset(null) to remove it.
			this.scrollInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
			
		#endregion // Constructor

		#region Properties

		internal ScrollBarInfo ScrollInfo
		{
			get
			{
				return this.scrollInfo;
			}
		}

		/// <summary>
		/// Returns null once the info has been cleared by Reset(null), and PositionChildElements
		/// then lays out nothing.
		/// </summary>
		internal ScrollBarLook ScrollLook
		{
			get
			{
				if (this.scrollInfo != null)
					return this.scrollInfo.ScrollBarLook;

				return null;
			}
		}



		/// <summary>
		/// Returns the orientation of the ScrollBar represented by the element
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				ScrollBarInfo		info = this.ScrollInfo;

				// Without an info the element reports Horizontal rather than failing.
				if (info == null)
					return Orientation.Horizontal;

				return info.Orientation;
			}
		}
					 

		private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

				return this.subObjectPropChangeHandler;
			}
		}


		#endregion //Properties
		
		#region Base Class Overrides

		/// <summary>
		/// Reset(null) unsubscribes from SubObjectPropChanged before the base disposal, so the info
		/// stops calling into a disposed element.
		/// </summary>
		protected override void OnDispose( )
		{
			this.Reset( null );

			base.OnDispose();		
		}

		/// <summary>
		/// Positions the child elements of this element
		/// </summary>
		protected override void PositionChildElements()
		{
			// The previous children are kept here so the extract methods can reuse them, while new
			// children are added to ChildElements below.
			UIElementsCollection	oldElements = this.ChildElements;

			this.childElementsCollection = null;

			// On this early return no children are added at all.
			if ( this.Disposed || null == this.scrollInfo || null == this.ScrollLook )
				return;

			Rectangle	bounds = this.RectInsideBorders;
			
			this.scrollInfo.ScrollBarResized( );

			// calculate the ArrowButton size - placed outside so can be used in other logic
			if ( this.ScrollLook.ScrollBarArrowStyle != ScrollBarArrowStyle.None )
			{
				// Button size starts at the system scroll bar metrics; the size along the bar may
				// shrink below, and the cross size is set to the bar's thickness.
				Size	elementSize	= new Size( SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight );
			
				// Two arrows for one or both at one end, four when both arrows sit at each end;
				// doubled to four or eight when jump-to-end buttons show.
				int		numButtons = 2;
				if (this.ScrollLook.ScrollBarArrowStyle == ScrollBarArrowStyle.BothAtEachEnd)
					numButtons = 4;

				bool	displayMinMax = this.ScrollLook.MinMaxButtonsVisible; 

				if (displayMinMax)
					numButtons *= 2;

				if (this.ScrollInfo.Orientation == Orientation.Horizontal)
				{
					elementSize.Height	= bounds.Height;

					int		maxSpace = elementSize.Width * numButtons;
					
					if (maxSpace > bounds.Width)
					{
						// The jump-to-end buttons are dropped only when the overflow is at least
						// half the button count. For example, 8 buttons of 17 pixels need
						// 136; in 133 pixels the overflow of 3 is under 4, so they are kept and
						// all 8 buttons shrink to 16 pixels each.
						if (displayMinMax && maxSpace - bounds.Width >= numButtons/2)
						{
							displayMinMax = false;
							numButtons /= 2;
							maxSpace /= 2;
						}
						
						// Integer division: for example, 4 buttons in 50 pixels become 12 pixels
						// each, and the 2 spare pixels stay with the track.
						if (maxSpace > bounds.Width)
							elementSize.Width = bounds.Width / numButtons;
					}
				}
				else
				{
					elementSize.Width	= bounds.Width;
					
					int		maxSpace = elementSize.Height * numButtons;

					if (maxSpace > bounds.Height)
					{
						if (displayMinMax && maxSpace - bounds.Height >= numButtons/2)
						{
							displayMinMax = false;
							numButtons /= 2;
							maxSpace /= 2;
						}
						
						if (maxSpace > bounds.Height)
							elementSize.Height = bounds.Height / numButtons;
					}
				}

				// None never reaches here because of the check above. BothAtLeftTop and
				// BothAtRightBottom put every button at one end, and the other two styles split
				// the buttons between the ends.
				switch (this.ScrollLook.ScrollBarArrowStyle)
				{
					case ScrollBarArrowStyle.BothAtEachEnd:
						this.AddButtonsTopLeft( true, ref bounds, elementSize, oldElements, displayMinMax);
						this.AddButtonsBottomRight( true, ref bounds, elementSize, oldElements, displayMinMax);
						break;

					case ScrollBarArrowStyle.BothAtLeftTop:
						this.AddButtonsTopLeft( true, ref bounds, elementSize, oldElements, displayMinMax);
						break;

					case ScrollBarArrowStyle.BothAtRightBottom:
						this.AddButtonsBottomRight( true, ref bounds, elementSize, oldElements, displayMinMax);
						break;

					case ScrollBarArrowStyle.OneAtEachEnd:
						this.AddButtonsTopLeft( false, ref bounds, elementSize, oldElements, displayMinMax);
						this.AddButtonsBottomRight( false, ref bounds, elementSize, oldElements, displayMinMax);
						break;
				}
			}

			// The track is only added when the space left after the buttons is not negative; a
			// zero-size track is still added.
			if (bounds.Height >= 0 && bounds.Width >= 0 )
			{
				if ( null == this.scrollTrackElement )
					this.scrollTrackElement = new ScrollTrackUIElement( this );

				this.scrollTrackElement.Rect = bounds;
				this.ChildElements.Add( this.scrollTrackElement );
			}

			// Runs after all extractions, so only buttons that were not reused lose their click
			// handler.
			this.UnhookRemainingElements( oldElements );
		}

		/// <summary>
		/// Initializes the UIElement's appearance - apply appearance settings
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ScrollBarLook scrollLook = this.ScrollLook;

			if ( null != scrollLook )
				scrollLook.ResolveAppearance( ref appearance, ref requestedProps );
		}
		
		/// <summary>
		/// Returns true if the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// A disabled base always wins; otherwise the info's resolved state decides, and a
				// missing info counts as enabled.
				if ( false == base.Enabled )
					return false;

				ScrollBarInfo	info = this.ScrollInfo;

				return null == info || info.EnabledResolved;
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion //Base Class Overrides

		#region Private Methods

		/// <summary>
		/// Resets the UIElement's state
		/// </summary>
		protected void Reset( ScrollBarInfo scrollInfo )
		{
			// Unhooks from the old info before storing the new one; passing null only detaches.
			if ( null != this.scrollInfo )
				this.scrollInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					
			this.scrollInfo = scrollInfo;

			if ( null != this.scrollInfo )
				this.scrollInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		private UIElementEventHandler UIElementHandler
		{
			get
			{
				if ( null == this.uielementHandler )
					this.uielementHandler = new UIElementEventHandler( this.OnElementClick );
				
				return this.uielementHandler;
			}
		}

		/// <summary>
		/// A jump-to-end button moves to the limit and calls EndScroll at once, while an arrow only
		/// applies a small increment.
		/// </summary>
		private void OnElementClick(object sender, UIElementEventArgs e)
		{
			ScrollBarInfo	info = this.ScrollInfo;

			if ( null == info )
				return;

			if ( e.Element is MinMaxButtonUIElement )
			{
				info.MinMaxButtonPressed( ((MinMaxButtonUIElement)e.Element).Direction );				
				info.EndScroll( );
			}
			else if ( e.Element is ScrollArrowUIElement )
			{
				info.SmallIncrement( ((ScrollArrowUIElement)e.Element).Direction );
			}
		}

		/// <summary>
		/// Stacks buttons from the top or left edge inward and advances rect past each one, in the
		/// order jump button, back arrow, forward arrow, jump button. For example, vertical rect
		/// Y=0 H=100 with 17-pixel buttons and both kinds shown ends at Y=68 H=32. With bothButtons
		/// false, only the leading jump button and arrow are placed.
		/// </summary>
		private void AddButtonsTopLeft(bool bothButtons, ref System.Drawing.Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax)
		{
			ScrollBarInfo info = this.ScrollInfo;

			if ( null == info )
				return;			
			
			ScrollArrowUIElement	btn = null;
			MinMaxButtonUIElement	btn2 = null;

			if (info.Orientation == Orientation.Vertical)
			{
				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Up, oldElements);
					btn2.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;

					this.ChildElements.Add(btn2);
				}

				btn = this.ExtractScrollArrow(ScrollButton.Up, oldElements);
				btn.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
				rect.Y += btnSize.Height;
				rect.Height -= btnSize.Height;

				this.ChildElements.Add(btn);

				if (!bothButtons)
					return;

				btn = this.ExtractScrollArrow(ScrollButton.Down, oldElements);
				btn.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
				rect.Y += btnSize.Height;
				rect.Height -= btnSize.Height;

				this.ChildElements.Add(btn);

				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Down, oldElements);
					btn2.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;

					this.ChildElements.Add(btn2);
				}
			}
			else
			{
				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Left, oldElements);
					btn2.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;

					this.ChildElements.Add(btn2);
				}
				
				btn = this.ExtractScrollArrow(ScrollButton.Left, oldElements);
				btn.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
				rect.X += btnSize.Width;
				rect.Width -= btnSize.Width;
				this.ChildElements.Add(btn);

				if (!bothButtons)
					return;

				btn = this.ExtractScrollArrow(ScrollButton.Right, oldElements);
				btn.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
				rect.X += btnSize.Width;
				rect.Width -= btnSize.Width;

				this.ChildElements.Add(btn);

				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Right, oldElements);
					btn2.Rect = new Rectangle ( new Point(rect.X, rect.Y), btnSize);
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;

					this.ChildElements.Add(btn2);
				}
			}
		}

		/// <summary>
		/// Places buttons from the bottom or right edge inward; each button sits at the current
		/// rect end, which then shrinks. For example, vertical Y=0 H=100 with 17-pixel arrows and
		/// no jump buttons puts Down at Y=83 and Up at Y=66, leaving H=66.
		/// </summary>
		private void AddButtonsBottomRight(bool bothButtons, ref System.Drawing.Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax)
		{
			ScrollArrowUIElement	btn		= null;
			MinMaxButtonUIElement	btn2	= null;
			Point					point	= rect.Location;

			if (this.ScrollInfo.Orientation == Orientation.Vertical)
			{
				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Down, oldElements);
					point.Y = rect.Bottom - btnSize.Height;
					btn2.Rect = new Rectangle ( point, btnSize );
					rect.Height -= btnSize.Height;

					this.ChildElements.Add(btn2);
				}

				btn = this.ExtractScrollArrow(ScrollButton.Down, oldElements);
				point.Y = rect.Bottom - btnSize.Height;
				btn.Rect = new Rectangle ( point, btnSize );
				rect.Height -= btnSize.Height;

				this.ChildElements.Add(btn);

				if (!bothButtons)
					return;

				// Recomputed from the already shrunk rect so the second arrow lands just inside
				// the first.
				point.Y = rect.Bottom - btnSize.Height;

				btn = this.ExtractScrollArrow(ScrollButton.Up, oldElements);
				btn.Rect = new Rectangle ( point, btnSize );
				rect.Height -= btnSize.Height;

				this.ChildElements.Add(btn);

				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Up, oldElements);
					point.Y = rect.Bottom - btnSize.Height;
					btn2.Rect = new Rectangle ( point, btnSize );
					rect.Height -= btnSize.Height;

					this.ChildElements.Add(btn2);
				}
			}
			else
			{
				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Right, oldElements);
					point.X = rect.Right - btnSize.Width;
					btn2.Rect = new Rectangle ( point, btnSize );
					rect.Width -= btnSize.Width;

					this.ChildElements.Add(btn2);
				}
				
				btn = this.ExtractScrollArrow(ScrollButton.Right, oldElements);
				point.X = rect.Right - btnSize.Width;
				btn.Rect = new Rectangle ( point, btnSize );
				rect.Width -= btnSize.Width;
				this.ChildElements.Add(btn);

				if (!bothButtons)
					return;

				btn = this.ExtractScrollArrow(ScrollButton.Left, oldElements);
				point.X = rect.Right - btnSize.Width;
				btn.Rect = new Rectangle ( point, btnSize );
				rect.Width -= btnSize.Width;

				this.ChildElements.Add(btn);

				if (displayMinMax)
				{
					btn2 = this.ExtractMinMaxButton(ScrollButton.Left, oldElements);
					point.X = rect.Right - btnSize.Width;
					btn2.Rect = new Rectangle ( point, btnSize );
					rect.Width -= btnSize.Width;

					this.ChildElements.Add(btn2);
				}
			}
		}

		
		/// <summary>
		/// Reuses the first old arrow that is not disposed and has the same direction, nulling its
		/// slot so it cannot be taken twice or unhooked. A reused arrow keeps its click
		/// subscription; only a new one subscribes.
		/// </summary>
		private ScrollArrowUIElement ExtractScrollArrow(ScrollButton scrollButton, UIElementsCollection oldElements)
		{
			if ( null != oldElements )
			{
				for ( int i = 0; i < oldElements.Count; i++ )
				{
					ScrollArrowUIElement arrow = oldElements[i] as ScrollArrowUIElement;

					if ( null != arrow && arrow.Direction == scrollButton && !arrow.Disposed )
					{
						oldElements[ i ] = null;

						if ( null != this.ScrollInfo )
						{
							// Refreshed on every layout, which is why a change to AutoRepeatDelay
							// only needs a relayout to reach the arrows.
							arrow.AutoRepeatDelay  = this.ScrollInfo.AutoRepeatDelay;
							arrow.PriorityScrolling = this.ScrollInfo.PriorityScrolling;
						}

						return arrow;
					}
				}
			}

			ScrollArrowUIElement element = new ScrollArrowUIElement( this, scrollButton );
			
			if ( null != this.ScrollInfo )
			{
				element.AutoRepeatDelay  = this.ScrollInfo.AutoRepeatDelay;
				element.PriorityScrolling = this.ScrollInfo.PriorityScrolling;
			}
			
			element.ElementClick += this.UIElementHandler;

			return element;
		}


		private MinMaxButtonUIElement ExtractMinMaxButton(ScrollButton scrollButton, UIElementsCollection oldElements)
		{
			// Any old jump-to-end button is taken regardless of its direction, and Reset then
			// gives it the requested one.
			MinMaxButtonUIElement element = (MinMaxButtonUIElement)UIElement.ExtractExistingElement((System.Collections.ArrayList)oldElements, typeof(MinMaxButtonUIElement), true);

			if (element != null)
			{
				element.Reset(scrollButton);
				return element;
			}
			
			element = new MinMaxButtonUIElement( this, scrollButton );
			element.ElementClick += this.UIElementHandler;
			return element;
		}

		private void UnhookRemainingElements(UIElementsCollection oldElements)
		{
			if ( null == oldElements )
				return;

			for ( int i = 0; i < oldElements.Count; i++ )
			{
				// Slots nulled by the extract methods are skipped.
				if ( null != oldElements[i] )
				{
					if (oldElements[i] is ScrollArrowUIElement)
						((ScrollArrowUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
					else if (oldElements[i] is MinMaxButtonUIElement)
						((MinMaxButtonUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
				}
			}
		}

		private void OnSubObjectPropChange(PropChangeInfo propChangeInfo )
		{
			if ( null == this.scrollInfo )
				return;

			// Ignores changes raised by other sources and property ids of other types.
			if ( propChangeInfo.Source == this.scrollInfo && propChangeInfo.PropId is ScrollBarPropertyIds )
			{
				ScrollBarPropertyIds propId = (ScrollBarPropertyIds)propChangeInfo.PropId;

				// A change reported as ScrollBarLook is handled by the nested trigger's id, so,
				// for example, a changed arrow style inside the look still relays out the buttons.
				if ( ScrollBarPropertyIds.ScrollBarLook == propId && null != propChangeInfo.Trigger )
				{
					if ( propChangeInfo.Trigger.PropId is ScrollBarPropertyIds )
						propId = (ScrollBarPropertyIds)propChangeInfo.Trigger.PropId;
				}

				switch ( propId )
				{
					case ScrollBarPropertyIds.AutoRepeatDelay:
						// Relayout makes ExtractScrollArrow copy the new delay onto the arrows.
						this.DirtyChildElements( ! this.IsDrawing );
						break;

					case ScrollBarPropertyIds.CancelScroll:
						// Ends any mouse capture, such as a thumb drag or an auto-repeating arrow.
						if ( null != this.ControlElement )
							this.ControlElement.TerminateCapture( );
						break;

					case ScrollBarPropertyIds.ThumbReposition:
						// The thumb is compared with the rectangle the info computes for the
						// current track; nothing is redone when they match.
						UIElement thumbUIElem = this.GetDescendant( typeof( ScrollThumbUIElement ) );
						if ( null != thumbUIElem && null != this.scrollTrackElement )
						{
							Rectangle thumbRect = thumbUIElem.Rect;
							Rectangle newThumbRect = this.scrollInfo.GetScrollThumbRect( this.scrollTrackElement.Rect );
							if ( thumbRect != newThumbRect )
							{
								// Reposition the thumb.
								this.scrollTrackElement.DirtyChildElements( !(this.IsDrawing) );
								// Outside painting, the control is updated at once so the moved
								// thumb shows without waiting for the next paint.
								if ( ! this.IsDrawing )
									this.ControlElement.Control.Update( );
							}
						}
						break;

					case ScrollBarPropertyIds.Visible:
						// Visibility changes the parent's layout, so the parent's children are
						// laid out again.
						if ( null != this.Parent )
							this.Parent.DirtyChildElements( ! this.IsDrawing || ( null != this.scrollInfo && ! this.scrollInfo.Visible ) );
						break;

					case ScrollBarPropertyIds.Appearance:
					case ScrollBarPropertyIds.ThumbAppearance:
					case ScrollBarPropertyIds.ButtonAppearance:
					case ScrollBarPropertyIds.TrackAppearance:
						// Dirty only self and not the child elements because not any of 
						// the appearance properties will affect the sizes. So we are
						// safe in just dirtying the self.    
						if ( ! this.IsDrawing
							&& null == propChangeInfo.FindPropId( AppearancePropIds.FontData ) )
							this.Invalidate();
						
						break;

					// These change the thumb's size, position or enabled look, so the children are
					// laid out again.
					case ScrollBarPropertyIds.Minimum:
					case ScrollBarPropertyIds.Maximum:
					case ScrollBarPropertyIds.Value:
					case ScrollBarPropertyIds.LargeChange:
					case ScrollBarPropertyIds.Enabled:
					case ScrollBarPropertyIds.ShowsFocus:
					case ScrollBarPropertyIds.AutoDisable:
						this.DirtyChildElements( ! this.IsDrawing );
						break;

					// These change how many buttons there are or where they go, so the children
					// are laid out again.
					case ScrollBarPropertyIds.MinMaxButtonsVisible:
					case ScrollBarPropertyIds.Orientation:
					case ScrollBarPropertyIds.ScrollBarArrowStyle:
						this.DirtyChildElements( ! this.IsDrawing );
						break;
				}
			}
		}

		#endregion //Private Methods	
	}
	#endregion // ScrollBarUIElement
}
