using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabDragManager class
	/// <summary>
	/// TabDragManager can be used in programs to perform tab drag and drop operations.
	/// </summary>
	public class TabDragManager : DisposableObject
	{
		#region Private Variables

		private TabManager tabManager;
		private Control dragSourceControl;
		private ITabItem tabBeingDragged;
		private bool isDragging;
		private ITabItem dropTab;
		private DragDropIndicatorManager indicatorManager;
		private bool isValidDropLocation;
		private bool isDropPointBeforeDropTab;
		private Timer scrollTimer;
		private TabHitTestInfo lastHitTest;
		private Point lastPoint;
		#endregion Private Variables

		#region Constructor
		/// <summary>
		/// Intializes a new <see cref="TabDragManager"/> instance.
		/// </summary>
		///<param name="manager">Associated <see cref="TabManager"/></param>
		public TabDragManager(TabManager manager) 
		{
			if (null == manager)
				throw new ArgumentNullException("manager", "A valid 'TabManager' must be specified.");
			this.tabManager = manager;
		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Returns a boolean indicating whether the DragHelper is dragging.
		/// </summary>
		public virtual bool IsDragging
		{
			get
			{
				return this.isDragging;
			}
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinTabs.ITabItem"/> interface of the <see cref="Infragistics.Win.UltraWinTabs.Tab"/> being dragged.
		/// </summary>
		public ITabItem Tab
		{
			get
			{
				return this.tabBeingDragged;
			}
		}

		/// <summary>
		/// Returns the associated <see cref="Infragistics.Win.UltraWinTabs.TabManager"/>.
		/// </summary>
		public TabManager TabManager
		{
			get
			{
				return this.tabManager;
			}
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.DragDropIndicatorManager"/>.
		/// </summary>
		protected DragDropIndicatorManager IndicatorManager
		{
			get
			{
				return this.indicatorManager;
			}
		}

		/// <summary>
		/// Returns the Scroll timer that handles scrolling tabs when the user attempts to drag
		/// a tab to a position outside the visible range.
		/// </summary>
		protected Timer ScrollTimer
		{
			// The timer is created on first use, and DragEnded disposes of it. Use HasScrollTimer
			// to test for it without creating one.
			get
			{
				if (null == this.scrollTimer)
				{
					this.scrollTimer = Utilities.CreateTimer();
					this.scrollTimer.Tick += new EventHandler(this.OnScrollTimerTick);
				}

				return this.scrollTimer;
			}
		}

		/// <summary>
		/// Returns true if <see cref="ScrollTimer"/> has already been created.
		/// </summary>
		protected bool HasScrollTimer
		{
			get
			{
				return (null != this.scrollTimer);
			}
		}

		/// <summary>
		/// Returns the <see cref="System.Windows.Forms.Control"/> that is containing <see cref="Tab"/>.
		/// </summary>
		protected Control DragSourceControl
		{
			get
			{
				return this.dragSourceControl;
			}
		}

		#endregion Properties
	
		#region Methods

		#region Protected Methods

		#region StartDrag[1]

		/// <summary>
		/// Starts a new drag operation on the specified tab.
		/// </summary>
		/// <param name="tabOffset"><see cref="Point"/> of mouse location relative to left-top corner of the tab element being dragged.</param>
		/// <param name="tabToDrag">The <see cref="Infragistics.Win.UltraWinTabs.ITabItem"/> instance being dragged.</param>
		/// <param name="tabElement"><see cref="Infragistics.Win.UIElement"/> of the tab being dragged.</param>
		public bool StartDrag(Point tabOffset, ITabItem tabToDrag, UIElement tabElement)
		{
			// The source tab and control are set only when InitiateDrag succeeds. Without them
			// ProcessMouseMove does nothing.
			this.isDragging = this.InitiateDrag(tabOffset, tabToDrag, tabElement);

			if ( this.isDragging )
			{
				this.tabBeingDragged = tabToDrag;
				this.dragSourceControl = tabElement.Control;
			}
			else
			{
				this.dragSourceControl = null;
				this.tabBeingDragged = null;
			}

			return isDragging;
		}
		#endregion StartDrag[1]

		#region InitiateDrag

		/// <summary>
		/// Initiates the <see cref="Infragistics.Win.UltraWinTabs.Tab"/> being dragged.
		/// </summary>
		/// <param name="tabOffset"><see cref="Point"/> of mouse location relative to left-top corner of the tab element being dragged.</param>
		/// <param name="tabToDrag"><see cref="Infragistics.Win.UltraWinTabs.ITabItem"/> instance being dragged.</param>
		/// <param name="tabElement">associated <see cref="Infragistics.Win.UIElement"/> of the tab being dragged.</param>
		/// <remarks>This method is called from within <see cref="TabDragManager.StartDrag(Point,ITabItem,UIElement)"/>. 
		///  Overriding  StartDrag would lose the default behavior while deriving from <see cref="Infragistics.Win.UltraWinTabs.TabDragManager"/>.
		///  Instead, try overriding this method. </remarks>
		protected virtual bool InitiateDrag(Point tabOffset, ITabItem tabToDrag, UIElement tabElement)
		{
			// initiate the indicatorManager.
			Orientation orientation = (tabManager.IsVerticalTab) ? Orientation.Horizontal : Orientation.Vertical;

			this.indicatorManager = new DragDropIndicatorManager(tabOffset, tabElement, orientation, tabElement.Control);
			return true;
		}
		
		#endregion InitiateDrag

		#region OnScrollTimerTick

		/// <summary>
		/// Event handler for the OnScrollTimerTick.
		/// </summary>
		/// <param name="sender">Object that fires the event. In this case, ScrollTimer.</param>
		/// <param name="e">Arguments of the event.</param>
		protected virtual void OnScrollTimerTick(object sender, EventArgs e)
		{
			if (this.IsDragging && lastHitTest.ScrollDirection != DragScrollDirection.None)
			{
				ScrollType direction = lastHitTest.ScrollDirection == DragScrollDirection.Next ? ScrollType.Next : ScrollType.Previous;
				this.TabManager.ScrollTabs(direction, 1);
			}
		}

		#endregion OnScrollTimerTick

		#region GetScrollInterval

		/// <summary>
		/// The closer the pointer is to the edge, the slower the scroll, e.g. a distance of 10
		/// scrolls every 500 ms and 350 or more scrolls every 25 ms.
		/// </summary>
		private int GetScrollInterval(int distance)
		{
			if (distance < 20)
			{	
				return 500;
			}
			else if (distance < 100)
			{	
				return 200;
			}
			else if (distance < 200)
			{	
				return 100;
			}
			else if (distance < 300)
			{	
				return 50;
			}
			else 
			{
				return 25;
			}
		}

		#endregion GetScrollInterval

		#region ForceControlUpdate

		private void ForceControlUpdate()
		{
			if (null == this.dragSourceControl)
				return;

			if (this.dragSourceControl.IsDisposed || this.dragSourceControl.Disposing)
				return;

			this.dragSourceControl.Update(); // Force control to repaint
		}
		#endregion ForceControlUpdate

		#region ProcessMouseMove

		/// <summary>
		/// Called when a mouse move tracking event occurred.
		/// </summary>
		/// <param name="e"></param>
		public virtual void ProcessMouseMove(MouseEventArgs e)
		{
			if( null == this.dragSourceControl )
				return;

			Point screenPoint = Control.MousePosition;
			Point dragPoint = this.dragSourceControl.PointToClient(screenPoint);

			// Repeated moves to the same point are ignored, so the indicator is not redrawn for no
			// reason.
			if ( dragPoint == this.lastPoint )
				return;

			if (null != this.indicatorManager && this.indicatorManager.IsDragIndicatorVisible)
			{
				UIElement tabGroupUIElement = this.tabManager.TabGroupElement;

				if (null != tabGroupUIElement)
				{
					Control tabGroupControl = tabGroupUIElement.Control;

					// Forcing the handle to be created causes a recursion
					// since we are not generally done intializing.
					//
					if (null != tabGroupControl && !tabGroupControl.IsDisposed && tabGroupControl.IsHandleCreated)
					{
						// The area of the old drag image is invalidated, grown by 5 pixels, and
						// grown further when the inter-tab spacing is negative.
						Rectangle rect = tabGroupControl.RectangleToClient(this.indicatorManager.DragIndicatorRectangle);
						rect.Inflate(5, 5);

						// Adjust the invalidate rect for any negative inter-tab spacing.
						// 
						int interTabSpacing = this.tabManager.InterTabSpacingResolved;
						if (interTabSpacing < 0)
							rect.Inflate(-interTabSpacing, -interTabSpacing);

						if (rect.IntersectsWith(tabGroupUIElement.Rect))
							tabGroupControl.Invalidate(rect, false);
					}
				}
			}

			TabHitTestInfo newHitTest = this.TabManager.HitTest(dragPoint);
			UIElement element = newHitTest.Element;
			ITabItem tab = newHitTest.Tab;

			if (null == element || null == tab)
			{
				this.isValidDropLocation = false;
				this.dropTab = null;

				if (null != this.indicatorManager)
				{
					if (this.indicatorManager.IsDropIndicatorVisible)
						this.ForceControlUpdate();

					this.indicatorManager.HideDropIndicator();
				}
				
				if (Cursor.Current != Cursors.No)
					Cursor.Current = Cursors.No;

				// A negative distance means the pointer is over the item and not a scroll arrow,
				// so scrolling stops.
				if ( DragScrollDirection.None == newHitTest.ScrollDirection
					|| newHitTest.Distance < 0) // user in the drag target on the item vs the scroll arrow
				{
					if (this.HasScrollTimer)
						this.ScrollTimer.Enabled = false;
				}
				else
				{					
					// Fire scroll event based on distance from control.
					// The more distance, the faster it keeps firing.
					//
					int interval = this.GetScrollInterval(newHitTest.Distance);

					// The timer is restarted only when it is off or the speed changed, so its
					// countdown is not reset on every move.
					if( !this.HasScrollTimer ||
						( !this.ScrollTimer.Enabled ||
						  this.ScrollTimer.Interval != interval ) )
					{
						this.ScrollTimer.Interval = interval;
						this.ScrollTimer.Enabled = true;
					}
				}
			}
			else
			{
				if (this.HasScrollTimer)
					this.ScrollTimer.Enabled = false;

				this.isValidDropLocation = true;
				this.dropTab = tab;

				Rectangle elemRect = element.Rect;
				bool isVertical = this.TabManager.IsVerticalTab;

				// The indicator is stretched across the whole row height or width of the parent
				// element.
				if( null != element.Parent )
				{
					Rectangle tmp = element.Parent.Rect;

					if( isVertical )
					{
						elemRect.X			= tmp.X;
						elemRect.Width		= tmp.Width;
					}
					else
					{
						elemRect.Y			= tmp.Y;
						elemRect.Height		= tmp.Height;
					}
				}

				Rectangle indicationRect = this.dragSourceControl.RectangleToScreen(elemRect);
				IndicatorAlignment alignment;

				if( isVertical ) // vertical tabs
				{
					// The nearer half of the tab places the indicator before it, the far half
					// after it. The extra pixel covers the far edge.
					if( e.Y < (elemRect.Y + elemRect.Height/2) )
						alignment = IndicatorAlignment.Near;
					else
					{
						indicationRect.Height += 1;						
						alignment = IndicatorAlignment.Far;
					}
				}
				else
				{
					if( e.X < elemRect.X + elemRect.Width/2 )
						alignment = IndicatorAlignment.Near;
					else
					{
						indicationRect.Width += 1;						
						alignment = IndicatorAlignment.Far;
					}
				}

				TabOrientation tabOrientation = this.TabManager.TabOrientationResolved;

				// Orientations that run right-to-left or bottom-to-top reverse the meaning of near
				// and far, so "before" matches the tab order.
				switch( tabOrientation )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
						this.isDropPointBeforeDropTab = (alignment == IndicatorAlignment.Near) ? true : false;
						break;
					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						this.isDropPointBeforeDropTab = (alignment == IndicatorAlignment.Far) ? true : false;
						break;
				}

				if (null != this.indicatorManager)
				{
					// Adjust drag indicator location to be always left of any inter tab spacing.
					// 
					int interTabSpacing = this.tabManager.InterTabSpacingResolved;

					if (interTabSpacing != 0)
					{
						// Unless this is the last/first tab on a tab's row.
						// 
						int rowNumber = this.tabManager.GetTabItemRowNumber(tab);

						// Tabs at the ends of a row have no gap on the outer side, so they get no
						// shift.
						if (this.isDropPointBeforeDropTab && this.tabManager.GetFirstVisibleTabOnRow(rowNumber) != tab || 
							!this.isDropPointBeforeDropTab && this.tabManager.GetLastVisibleTabOnRow(rowNumber) != tab)
						{
							switch( tabOrientation )
							{
								case TabOrientation.TopLeft:
								case TabOrientation.BottomLeft:
									if (this.isDropPointBeforeDropTab)
										indicationRect.X -= interTabSpacing - (interTabSpacing / 2);
									else
										indicationRect.X += interTabSpacing / 2;
									break;
								case TabOrientation.TopRight:
								case TabOrientation.BottomRight:
									if (this.isDropPointBeforeDropTab)
										indicationRect.X += interTabSpacing - (interTabSpacing / 2);
									else
										indicationRect.X -= interTabSpacing / 2;
									break;
								case TabOrientation.LeftTop:
								case TabOrientation.RightTop:
									if (this.isDropPointBeforeDropTab)
										indicationRect.Y -= interTabSpacing - (interTabSpacing / 2);
									else
										indicationRect.Y += interTabSpacing / 2;
									break;
								case TabOrientation.LeftBottom:
								case TabOrientation.RightBottom:
									if (this.isDropPointBeforeDropTab)
										indicationRect.Y += interTabSpacing - (interTabSpacing / 2);
									else
										indicationRect.Y -= interTabSpacing / 2;
									break;
							}
						}
					}


					this.indicatorManager.ShowDropIndicator(indicationRect, alignment);

					// A full repaint runs only when the target element changes, so old indicator
					// marks are cleared without repainting on every move.
					if (this.lastHitTest.Element != newHitTest.Element)
					{
						this.ForceControlUpdate();
					}
				}

				if (Cursor.Current != Cursors.Arrow)
					Cursor.Current = Cursors.Arrow;
			}

			// keep track of the last hittest and mouse point
			this.lastHitTest = newHitTest;

			if (null != this.indicatorManager)
				this.indicatorManager.ShowDragIndicator(screenPoint);

			this.lastPoint = dragPoint;
		}
		
		#endregion ProcessMouseMove

		#region CancelDrag

		/// <summary>
		/// Cancels the drag operation.
		/// </summary>
		public virtual void CancelDrag()
		{
			this.DragEnded();
		}
		#endregion CancelDrag

		#region DragEnded

		/// <summary>
		/// Clean up the drag
		/// </summary>
		protected virtual void DragEnded()
		{
			// Safe to call more than once. The dragged tab and the source control are kept.
			this.isDragging = false;

			if (this.HasScrollTimer)
			{
				this.scrollTimer.Enabled = false;
				this.scrollTimer.Dispose();
				this.scrollTimer = null;
			}

			// dispose off the IndicatorManager
			if (null != this.indicatorManager)
			{
				this.indicatorManager.Dispose();
				this.indicatorManager = null;
			}

			this.isValidDropLocation = false;

			Cursor.Current = Cursors.Default;
		}

		#endregion DragEnded

		#region ProcessDrop

		/// <summary>
		/// Notification method when the drag and drop operation is ended.
		/// </summary>
		public virtual void ProcessDrop()
		{
			if (this.isValidDropLocation)
			{
				// process the drop.
				ITabItem sourceTab = this.tabBeingDragged;

				// Do drag and drop only if there is any change in the source and destination positions.
				if (sourceTab != this.dropTab)
				{
					RelativePosition position = this.isDropPointBeforeDropTab ? RelativePosition.BeforeTarget : RelativePosition.AfterTarget;
					this.TabManager.MoveTabItem(sourceTab, this.dropTab, position);
				}
			}

			this.DragEnded();
		}

		#endregion ProcessDrop

		#region CancelOnEscape

		/// <summary>
		/// Indicates whether the drag operation should be canceled when the 
		/// escape key is pressed. By default this returns true; derived classes can 
		/// override it.
		/// </summary>
		public virtual bool CancelOnEscape
		{
			get
			{
				return true;
			}
		}
		#endregion CancelOnEscape

		#region OnDispose

		/// <summary>
		/// Called when the parent <see cref="DisposableObject"/> is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.CancelDrag();
		}

		#endregion OnDispose
		#endregion Protected Methods

		#endregion Methods
	}
	#endregion TabDragManager class

	#region TabHitTestInfo Structure

	/// <summary>
	/// Structure that stores the hit test information for the <see cref="Infragistics.Win.UltraWinTabs.TabManager"/>.
	/// </summary>
	public struct TabHitTestInfo
	{
		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Win.UltraWinTabs.ITabItem"/>. 
		/// </summary>
		public ITabItem Tab
		{
			get
			{
				return this.tab;
			}

			set
			{
				this.tab = value;
			}
		}

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Win.UIElement"/> associated with this <see cref="TabHitTestInfo"/>.
		/// </summary>
		public UIElement Element
		{
			get
			{
				return this.tabElement;
			}

			set
			{
				this.tabElement = value;
			}
		}

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Win.UltraWinTabs.DragScrollDirection"/> associated with this <see cref="TabHitTestInfo"/>.
		/// </summary>
		public DragScrollDirection ScrollDirection
		{
			get
			{
				return this.scrollDirection;
			}

			set
			{
				this.scrollDirection = value;
			}
		}

		/// <summary>
		/// Returns or sets a distance of selected <see cref="TabHitTestInfo"/>. 
		/// </summary>
		public int Distance
		{
			get
			{
				return this.distance;
			}

			set
			{
				this.distance = value;
			}
		}

		/// <summary>
		/// Returns or sets the <see cref="System.Drawing.Rectangle"/> of the <see cref="TabHitTestInfo"/> area.
		/// </summary>
		public Rectangle RowAreaRect
		{
			get
			{
				return this.rowAreaRect;
			}

			set
			{
				this.rowAreaRect = value;
			}
		}

		private ITabItem tab;
		private UIElement tabElement;
		private DragScrollDirection scrollDirection;
		private int distance;
		private Rectangle rowAreaRect;
	}
	#endregion TabHitTestInfo Structure

	#region TabButtonSeparatorUIElement Class
	/// <summary>
	/// UIElement for the button-group separator. 
	/// </summary>
	public class TabButtonSeparatorUIElement : UIElement
	{
		/// <summary>
		/// Constructor for the separator
		/// </summary>
		/// <param name="parent">parent <see cref="Infragistics.Win.UIElement"/>.</param>
		public TabButtonSeparatorUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Method to draw the borders of the TabButtonSeparatorUIElement.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			Color color = drawParams.AppearanceData.BorderColor3DBase;

			if (color == Color.Empty)
				color = drawParams.AppearanceData.GetBackColor(this.Enabled);

			Pen darkPen = drawParams.GetPen( DrawCache.PenType.Dark, color );
			Pen lightPen = drawParams.GetPen( DrawCache.PenType.LightLight, color ); 

			Rectangle rect = this.Rect;
			Point start1;
			Point end1;
			
			Point start2;
			Point end2;

			if (this.Vertical)
			{													
				int left = rect.Width / 2 + rect.Left;
				start1 = new Point(left, rect.Top);
				end1 = new Point(left, rect.Bottom);

				left ++;
				start2 = new Point(left, rect.Top);
				end2 = new Point(left, rect.Bottom);
			}
			else
			{
				int top = rect.Height / 2 + rect.Top;
				start1 = new Point(rect.Left, top);
				end1 = new Point(rect.Right, top);

				top ++;
				start2 = new Point(rect.Left, top);
				end2 = new Point(rect.Right, top);
			}

			#region Draw 3D
			drawParams.Graphics.DrawLine(darkPen, start1, end1);
			drawParams.Graphics.DrawLine(lightPen, start2, end2);
			#endregion Draw 3D
		}

		private bool vertical;
		/// <summary>
		/// Returns or sets whether the element should be drawn vertical.
		/// </summary>
		public bool Vertical
		{
			get
			{
				return this.vertical;
			}

			set
			{
				if (this.vertical == value)
					return;


				this.vertical = value;

				if (false == this.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="drawParams">Params for draw</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

	} // end of 'TabButtonSeparatorUIElement' class declaration

	#endregion TabButtonSeparatorUIElement Class
}
