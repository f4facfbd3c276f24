using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
	/// UIElement representing an UltraTabControl.
	/// </summary>
	public class TabGroupUIElement : UIElement
	{
		private TabManager tabManager;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent ui element</param>
		/// <param name="tabManager">TabManager to interface with.</param>
		public TabGroupUIElement( UIElement parent, TabManager tabManager ) : base( parent )
		{
			this.tabManager = tabManager;

            this.PrimaryContext = tabManager;
		}

		/// <summary>
		/// Returns the settings associated with UltraTabControl.
		/// </summary>
		public TabManager TabManager
		{
			get { return this.tabManager; }
		}

		/// <summary>
		/// Puts the close button and then the scroll button at the end of the tab area, and returns
		/// the space left for the tab rows. Returns workRect unchanged when neither button is
		/// shown.
		/// </summary>
		private Rectangle AddButtons( UIElementsCollection oldElements, Rectangle workRect )
		{
			bool addCloseBtn = this.tabManager.TabProvider.ShowCloseButton;
			bool addScrollBtn = this.tabManager.IsScrollButtonNeeded();
				
			if ( !addCloseBtn && !addScrollBtn )
				return workRect;

			Size btnSize = this.tabManager.ButtonSize;
			TabOrientation tabOrientation = this.tabManager.TabOrientationResolved;
			
			// close button is first since we're using the remaining area for the regular tab items
			if ( addCloseBtn )
			{
				// Existing elements are reused so that state held by the button survives a
				// re-layout.
				TabCloseButtonUIElement closeBtn = ExtractExistingElement( oldElements, typeof(TabCloseButtonUIElement), true ) as TabCloseButtonUIElement;
				
				if ( closeBtn == null )
					closeBtn = new TabCloseButtonUIElement( this );
	
				// The button is carved out of workRect, which shrinks by the button's size.
				closeBtn.Rect = GetButtonRectangle( btnSize, tabOrientation, ref workRect );

				closeBtn.ToolTipItem = this.tabManager.ToolTipProvider;

				this.ChildElements.Add(closeBtn);
			}

			if ( addScrollBtn )
			{
				TabScrollButtonUIElement scrollButton = ExtractExistingElement( oldElements, typeof(TabScrollButtonUIElement), true ) as TabScrollButtonUIElement;
				
				bool isMultiRow = this.tabManager.IsMultiRowTabStyle;
				// The button orientation has to take the 'multi row' aspect of
				// the tab orientation into account.
				//
				bool isVertical = this.tabManager.IsVerticalTab;
				// In multi-row mode the rows stack across the strip, so the scroll buttons scroll
				// rows and run the other way.
				if ( isMultiRow)
				{
					isVertical = !isVertical;
				}
				Orientation buttonOrientation = isVertical ? Orientation.Vertical : Orientation.Horizontal;; 

				if ( null == scrollButton )
					scrollButton = new TabScrollButtonUIElement( buttonOrientation, this );
				else
					scrollButton.Reset(buttonOrientation);
				
				ScrollButtonTypes scrollButtonTypes = this.tabManager.ScrollButtonTypesResolved;
			
				// Maps each requested scroll button type onto the matching spin button flag; with
				// no types set the spin button shows none.
				SpinButtonTypes spinButtonTypes = (SpinButtonTypes)0;

				if ( ( scrollButtonTypes & ScrollButtonTypes.FirstLast ) != 0 )
					spinButtonTypes |= SpinButtonTypes.FirstOrLast;

				if ( ( scrollButtonTypes & ScrollButtonTypes.NextPrevious ) != 0 )
					spinButtonTypes |= SpinButtonTypes.NextOrPreviousItem;

				if ( ( scrollButtonTypes & ScrollButtonTypes.NextPagePreviousPage ) != 0 )
					spinButtonTypes |= SpinButtonTypes.NextOrPreviousPage;

				// One side of the button keeps the standard button size; the other takes
				// ScrollButtonAreaSize, whose Height is used for rows and Width for a single row.
				if ( isMultiRow )
				{
					if ( this.tabManager.IsVerticalTab )
						btnSize.Width = this.tabManager.ScrollButtonAreaSize.Height;
					else
						btnSize.Height = this.tabManager.ScrollButtonAreaSize.Height;
				}
				else
				{
					if ( this.tabManager.IsVerticalTab )
						btnSize.Height = this.tabManager.ScrollButtonAreaSize.Width;
					else
						btnSize.Width = this.tabManager.ScrollButtonAreaSize.Width;
				}

				scrollButton.SpinButtonTypes = spinButtonTypes;
				scrollButton.Rect = GetButtonRectangle( btnSize, tabOrientation, ref workRect );
				
				// The spin types or orientation may have changed, so the arrows inside are
				// rebuilt.
				scrollButton.DirtyChildElements();

				this.ChildElements.Add(scrollButton);
			}
			
			return workRect;
		}

		/// <summary>
		/// Returns the button rectangle for the given orientation and removes its space from
		/// workRect. For horizontal tabs the width shrinks (and X moves when the button sits on the
		/// left); for vertical tabs the height shrinks. Example: TopLeft, workRect (0,0,200,30),
		/// button 16x16 gives (184,14,16,16), and workRect becomes 184 wide.
		/// </summary>
		private static Rectangle GetButtonRectangle( Size btnSize, TabOrientation tabOrientation, ref Rectangle workRect )
		{
			switch (tabOrientation) 
			{
				case TabOrientation.TopLeft:
				// Unknown orientations are laid out like TopLeft.
				default:
					Rectangle rect = new Rectangle( workRect.Right - btnSize.Width, workRect.Bottom - btnSize.Height, btnSize.Width, btnSize.Height );
					workRect.Width  -= btnSize.Width;
					return rect;
				case TabOrientation.TopRight:
					rect = new Rectangle( workRect.Left, workRect.Bottom - btnSize.Height, btnSize.Width, btnSize.Height );
					workRect.X += btnSize.Width;
					workRect.Width  -= btnSize.Width;
					return rect;
				case TabOrientation.BottomLeft:
					rect = new Rectangle( workRect.Right - btnSize.Width, workRect.Y, btnSize.Width, btnSize.Height );
					workRect.Width  -= btnSize.Width;
					return rect;
				case TabOrientation.BottomRight:
					rect = new Rectangle( workRect.Left, workRect.Y, btnSize.Width, btnSize.Height );
					workRect.X += btnSize.Width;
					workRect.Width  -= btnSize.Width;
					return rect;
				case TabOrientation.LeftBottom:
					rect = new Rectangle( workRect.Right - btnSize.Width, workRect.Y, btnSize.Width, btnSize.Height );
					workRect.Y += btnSize.Height;
					workRect.Height  -= btnSize.Height;
					return rect;
				case TabOrientation.LeftTop:
					rect = new Rectangle( workRect.Right - btnSize.Width, workRect.Bottom - btnSize.Height, btnSize.Width, btnSize.Height );
					workRect.Height  -= btnSize.Height;
					return rect;
				case TabOrientation.RightBottom:
					rect = new Rectangle( workRect.X, workRect.Y, btnSize.Width, btnSize.Height );
					workRect.Y += btnSize.Height;
					workRect.Height  -= btnSize.Height;
					return rect;
				case TabOrientation.RightTop:
					rect = new Rectangle( workRect.X, workRect.Bottom - btnSize.Height, btnSize.Width, btnSize.Height );
					workRect.Height  -= btnSize.Height;
					return rect;
			}
		}

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are kept so that ExtractExistingElement can reuse rows and buttons;
			// clearing the collection forces a fresh list.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			TabManager tabManager = this.TabManager;

			// Make a copy of the Rectangle so we can increment 
			// the location of the rect when we add new rows.
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Rectangle rect = rectInsideBorders;

			// With no room or no visible tabs the element is left without children.
			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			if ( this.TabManager.TabProvider.VisibleTabsCount < 1 )
				return;

			TabOrientation tabOrientation = tabManager.TabOrientationResolved;
		
			// For Default style the extra space's taken only from tab item's rect, not
			// the entire row rect so that it doesn't influence other rows.
			//
			int extraSpace = tabManager.SelectTabHeightIncrease;

			// client area and caption are adjacent so add the space
			int clientLineWidth = tabManager.DisplayTabClientEdge ? this.tabManager.TabLineHeight : 0;

			// Calculate the client line rectangle. The client line will be along the opposite side of the 
			// caption area.
			//
			Rectangle clientLineRect = Rectangle.Empty;
			// The client edge line sits on the side of the strip facing the client area, which is
			// opposite the side the tabs point away from; rect loses that strip.
			switch (tabOrientation) 
			{
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
				{
					if ( clientLineWidth > 0 )
					{
						rect.Y += clientLineWidth;
						rect.Height -= clientLineWidth;

						clientLineRect = new Rectangle( rectInsideBorders.Left
							,rectInsideBorders.Top
							,rectInsideBorders.Width
							,clientLineWidth );
					}
					break;
				}
				case TabOrientation.TopLeft:
				default:
				{
					if ( clientLineWidth > 0 )
					{
						rect.Height -= clientLineWidth;

						clientLineRect = new Rectangle( rectInsideBorders.Left
							,rectInsideBorders.Bottom - clientLineWidth 
							,rectInsideBorders.Width
							,clientLineWidth );
					}
					break;
				}
				case TabOrientation.LeftTop:
				case TabOrientation.LeftBottom:
				{
					if ( clientLineWidth > 0 )
					{
						rect.Width -= clientLineWidth;

						clientLineRect = new Rectangle( rectInsideBorders.Right - clientLineWidth
							,rectInsideBorders.Top
							,clientLineWidth
							,rectInsideBorders.Height );
					}
					break;
				}
				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
				{
					if ( clientLineWidth > 0 )
					{
						rect.X += clientLineWidth;
						rect.Width -= clientLineWidth;

						clientLineRect = new Rectangle( rectInsideBorders.Left
							,rectInsideBorders.Top
							,clientLineWidth
							,rectInsideBorders.Height );
					}
					break;
				}
			}
			
			// Allocate the space for the buttons, and reduce the size of rect so that we don't
			// overlap the buttons.			
			//
			rect = AddButtons( oldElements, rect );

			// Only the axis that runs along the tabs is taken from the shrunken rect; the other
			// axis keeps its full extent for the row stack.
			if ( tabManager.IsVerticalTab )
			{
				// Note because we're blowing away the client rect, fix the offset to allow for our rect's Y offset.
				//
				rectInsideBorders.Y = rect.Y;
				rectInsideBorders.Height = rect.Height;
			}
			else
			{
				// No matter how many tabs are we only get as much room as is leftover
				// after buttons.
				//
				rectInsideBorders.X = rect.X;
				rectInsideBorders.Width = rect.Width;
			}
			
			// Minimum tab height so that we don't create wacky heights and/or have a
			// negative size
			//
			if ( rectInsideBorders.Width > 0 && rectInsideBorders.Height > 0)
			{
				Rectangle tabRect = Rectangle.Empty;
				Point offset = Point.Empty;

				// Size to the available area.
				//
				int rowHeight = tabManager.TabRowHeight + clientLineWidth + extraSpace;

				TabOrientation orientation = this.tabManager.TabOrientationResolved;						
				switch (orientation) 
				{ 
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
					{
						tabRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Top, rectInsideBorders.Width, rowHeight );
						// Bottom and right rows grow away from the origin; top and left rows step
						// backwards, shown by the negated offsets.
						offset  = new Point( 0, rowHeight + this.tabManager.InterRowSpacingResolved - clientLineWidth - extraSpace );
						break;
					}
					case TabOrientation.TopLeft:
					default:
					{
						tabRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Bottom - rowHeight, rectInsideBorders.Width, rowHeight );
						offset  = new Point( 0, -(rowHeight + this.tabManager.InterRowSpacingResolved - clientLineWidth - extraSpace) );
						break;
					}
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					{
						tabRect = new Rectangle( rectInsideBorders.Right - rowHeight, rectInsideBorders.Top, rowHeight, rectInsideBorders.Height );
						offset  = new Point( -(rowHeight + this.tabManager.InterRowSpacingResolved - clientLineWidth - extraSpace), 0 );
						break;
					}
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
					{
						tabRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Top, rowHeight, rectInsideBorders.Height );
						offset  = new Point( rowHeight + this.tabManager.InterRowSpacingResolved - clientLineWidth - extraSpace, 0);
						break;
					}
				}
				
				ITabItem firstDisplayedTabItem = tabManager.FirstDisplayedTabItem;
				
				 IList tabs = tabManager.TabProvider.Tabs;
				int childCount = this.ChildElements.Count;
				int rowsCount = tabManager.VisibleTabRowCount;

				TabRowUIElement[] newRows = new TabRowUIElement[rowsCount];
				ITabItem[] firstRowTabItems = new ITabItem[rowsCount];
				
				// The first tab of each row is found in advance; after the last row with tabs the
				// entries stay null.
				for (int i = 0; i < rowsCount; i++)
				{
					firstRowTabItems[i] = firstDisplayedTabItem;
					if (firstDisplayedTabItem != null)
						firstDisplayedTabItem = tabManager.GetFirstTabOnNextRow(firstDisplayedTabItem);
				}

				// First pass: an old row that already starts with the same tab keeps that
				// position, so the row and its tab elements are reused as they were. Matched
				// entries are set to null so they are not taken twice.
				if ( null != oldElements )
				{
					for (int i = 0; i < rowsCount; i++)
					{
						if (firstRowTabItems[i] == null)
							break; // all other tabItem further in loop should be null

						int count = oldElements.Count;
						for (int k = 0; k < count; k++)
						{
							if (oldElements[k] is TabRowUIElement)
							{
								TabRowUIElement oldRow = oldElements[k] as TabRowUIElement;
								if (oldRow.FirstDisplayedTabItem == firstRowTabItems[i])
								{
									oldElements[k] = null;  
									newRows[i] = oldRow;
									break;
								}
							}
						}
					}
				}

				for (int i = 0; i < rowsCount; i++)
				{
					firstDisplayedTabItem = firstRowTabItems[i];
					if (firstDisplayedTabItem == null)
						break; // all other tabItem further in loop should be null
			
					TabRowUIElement tabRow = newRows[i];
					// Rows without a match take any remaining old row before a new one is created.
					if (tabRow == null && oldElements != null)
						tabRow = ExtractExistingElement( oldElements, typeof(TabRowUIElement), true ) as TabRowUIElement;
                    
					if ( null == tabRow )
						tabRow = new TabRowUIElement( this );

				
					tabRow.Initialize(firstDisplayedTabItem);
					tabRow.Rect = tabRect; 

					// Inserting at the fixed childCount places each row before elements added
					// earlier in the list, so later rows come first.
					this.ChildElements.Insert(childCount, tabRow);
					
					tabRect.Offset(offset);
				}										
			}

			// Add a client line element.
			//
			if ( clientLineWidth > 0 )
			{
				TabLineUIElement lineElement = ExtractExistingElement( oldElements, typeof(TabLineUIElement), true ) as TabLineUIElement;

				if ( null == lineElement )
					lineElement = new TabLineUIElement( this, this.TabManager );

				lineElement.Rect = clientLineRect;

				this.ChildElements.Add( lineElement );
			}
		}
		
		/// <summary>
		/// Initializes the appearance for the group.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// get the provider's defaults
			//
			tabManager.TabProvider.ResolveDefaultAppearance( ref appearance, ref requestedProps );

			// Only applies when the alpha is requested and nothing has set it yet; clearing the
			// flag stops the base from overriding the transparent value.
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) &&
				0 != (requestedProps & AppearancePropFlags.ThemedElementAlpha))
			{
				TabStyle style = tabManager.StyleResolved;

				// For the property page styles the area behind the tabs is left as is.
				//
				if ( style != TabStyle.PropertyPage && style != TabStyle.PropertyPageSelected )
				{
					// make the area behind the tab appearance transparent so that 
					// we don't have any 'white space' at non-zero DPI settings
					appearance.ThemedElementAlpha = Alpha.Transparent;

					requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
				}
			}

			// then merge ours
			//
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		internal protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			
			TabManager tabManager = this.tabManager;
			if (null == tabManager || tabManager.Disposed)
				return;

			// Tab dragging is only tracked while this element holds the mouse capture.
			if (this.HasCapture == false)
			{
				return;
			}

			tabManager.MouseMoveTabGroup( e );
		}

		internal protected override void OnCaptureAborted()
		{
			base.OnCaptureAborted();

			TabManager tabManager = this.tabManager;
			if (null != tabManager)
			{
				tabManager.ElementCaptureAborted(this);
			}
		}

		internal protected override bool OnMouseUp(MouseEventArgs e)
		{
			bool retVal = base.OnMouseUp(e);
			
			TabManager tabManager = this.tabManager;
			// Verify that the tabManager is not null since
			// it is possible that the UltraTabControl has
			// been disposed of before the mouse up is called.

			if (null != tabManager && !tabManager.Disposed && tabManager.MouseUpTabGroup( e ) )
			{
				return true;
			}
		
			return retVal;	
		}

		
		/// <summary>
		/// If HasCapture is true and this is true then we escape will cancel capture. If 
		/// we're dragging a tab then CancelOnEscape property determines this.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get{ return null != tabManager ? tabManager.DragManager.CancelOnEscape : base.CancelCaptureOnEscape; }
		}

		/// <summary>
		/// Used to ensure that any dynamically generated child elements are currently created.
		/// </summary>
		/// <param name="controlElement">The parent control element</param>
		/// <param name="recursive">Whether the method should be called recursively for all child elements of this parent</param>
		protected override void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
		{
			// Some times control can be disposed. We are also called while 
			// dragging. Check for those.
			// 
			Control control = controlElement.Control;
			// Hot tracking is skipped when the control cannot be queried, while dragging, or when
			// hot tracking is off; then only the base verification runs.
			if ( null == control || !control.IsHandleCreated || control.Disposing || control.IsDisposed || tabManager.IsDragging || !tabManager.TabProvider.HotTrack )
			{
				base.VerifyChildElements(controlElement, recursive);
				return;
			}
			
			// call base class so that we can verify the 
			// tabstrip's child elements without having
			// to keep track of the control's last mouse position
			base.VerifyChildElements(controlElement, true);

			// now verify that the correct tab has been
			// made hot
			Point client = control.PointToClient(Control.MousePosition);
			ITabItem newHotTrackItem = null;
			// The hot tab is found from the current mouse position rather than from a stored last
			// position.
			UIElement element = this.ElementFromPoint(client);

			if ( null != element )
				newHotTrackItem = element.GetContext(typeof(ITabItem), true) as ITabItem;
			
			ITabItem oldHotTrackItem = this.TabManager.HotTrackTabItem;
			if (newHotTrackItem != oldHotTrackItem)
			{
				this.tabManager.SetHotTrackTabItem(newHotTrackItem);

				// dirty the ui so that the rows re-init the cell uielements which
				// will repaint them
				//
				if (!this.IsDrawing)
				{
					if (null != oldHotTrackItem)
					{
						// get the old row and dirty it
						//
						element = this.tabManager.GetUIElement(oldHotTrackItem);

						if (null != element)
							element.DirtyChildElements(true);
					}

					if (null != newHotTrackItem)
					{
						// get the new row and dirty it
						//
						element = this.tabManager.GetUIElement(newHotTrackItem);

						if (null != element)
							element.DirtyChildElements(true);
					}
				}
			}
		}

	}
}
