using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabRowUIElement Class

    /// <summary>
    /// Encapsulates the scrollable visual tab rowing elements for ultra tab control.
    /// </summary>
    public class TabRowUIElement : UIElement
    {
		#region Member Vars

        private ITabItem	firstDisplayedTabItem;
        #endregion Member Vars

        #region Constructor

        /// <summary>
		/// Initializes a new <see cref="TabRowUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent UI element</param>
		public TabRowUIElement( UIElement parent ) : base( parent )
		{
		}
		
		#endregion Constructor

		#region Base Class Overrides

        #region TabManager

        /// <summary>
        /// Returns the associated tab manager. (Read-Only) 
        /// </summary>
        public TabManager TabManager
		{
			get 
			{
				// Looks up the manager through the element's context chain, so this is null when
				// the element is not hosted under a tab manager.
				return this.GetContext( typeof( TabManager ), true ) as TabManager;
			}
		}

		#endregion TabManager

		#region ClipChildren

		/// <summary>
		/// Indicates that this element's children should be clipped.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}

		}

		#endregion ClipChildren

        #region FirstDisplayedTabItem

        /// <summary>
        /// Returns the first displayed tab item on this tab row. (Read-Only)
        /// </summary>
        public ITabItem FirstDisplayedTabItem
        {
            get { return this.firstDisplayedTabItem; }
        }
        #endregion FirstDisplayedTabItem

        #region Contains

        // Override the Contains method because we'll only contain
		// as much as is displayed.  This allows us to correctly
		// handle mouse hit tests.
		//
		/// <summary>
		/// Determines wither this element contains the specified point.
		/// </summary>
        /// <param name="point">The point to test</param>
        /// <param name="ignoreClipping">Specifies whether this element's ClipChildren property should be checked first</param>
        /// <returns>True if the point is within the element.</returns>
		public override bool Contains( Point point, bool ignoreClipping )
		{
			// A point inside the row's bounds but in a gap between tabs or separators is not a
			// hit, so mouse events reach the element underneath.
			if ( ! base.Contains( point, ignoreClipping ) )
				return false;
			
			foreach ( UIElement child in this.ChildElements )
				if ( child.Contains( point ) )
					return true;
			return false;
		}

		#endregion Contains

		#region ContinueDescendantSearch

		/// <summary>
		/// Determines if we should continue searching for a child object that fits the 
		/// specified criteria after determining we can't go any deeper in the believed
		/// current branch.
		/// </summary>
		/// <param name="type">The type of element being requested</param>
		/// <param name="contexts">An array of contexts to use to criteria to search for children objects</param>
		/// <returns>True if we should continue searching for the desired child</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			if (contexts != null && contexts.Length > 0)
			{
                ITabItem firstTab = this.FirstDisplayedTabItem;
                TabManager manager = this.TabManager;
                
				// Without a first displayed tab or a manager, the row cannot be compared, so the
				// base search decides.
				if ( firstTab != null && manager != null)
				{
					for ( int i = 0; i < contexts.Length; i++ )
					{
						object context = contexts[i];
						ITabItem tab = context as ITabItem;
						if ( tab != null )
						{
                            // The first tab item found among the contexts settles the search: only
                            // descend into this row if that tab is on the same row as this row's
                            // first tab.
                            return manager.GetTabItemRowNumber(firstTab) == manager.GetTabItemRowNumber(tab);
						}
					}
				}
			}

			return base.ContinueDescendantSearch(type, contexts);
		}
		#endregion ContinueDescendantSearch

		#region PositionChildElements
		
        /// <summary>
		/// Allows derived elements to position their Child Elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = ChildElements;

			// Child elements are rebuilt from scratch, and old ones are reused from oldElements
			// through ExtractExistingElement.
			this.childElementsCollection = null;

            TabManager manager = this.TabManager;

			Rectangle rect = this.RectInsideBorders;

			if ( rect.Width	<= 0 || rect.Height <= 0 || manager == null )
				return;

			System.Collections.IList tabs = manager.TabProvider.Tabs;

			if ( tabs == null || tabs.Count == 0 )
				return;

			bool isVerticalTab		= manager.IsVerticalTab;
			TabOrientation orientation = manager.TabOrientationResolved;
			int selectHeightIncrease   = manager.SelectTabHeightIncrease;
			int tabLineHeight			 = manager.TabLineHeight;
            // With no client edge drawn, no room is kept for the tab line.
            if ( !manager.DisplayTabClientEdge  )
                tabLineHeight=0 ;

			// The element of the selected tab. It is moved to the end of the
			// child elements so that it is drawn last (on top).
			UIElement selectedElement = null;

			// Reserve the space before and after the tabs
			int spaceBeforeTabs = manager.SpaceBeforeTabs;
			int spaceAfterTabs = manager.SpaceAfterTabs;

			// For the Right and Bottom orientations, tabs are laid out from the far end, so the
			// "after" space sits at the near edge of the rectangle.
			if ( spaceBeforeTabs > 0 || spaceAfterTabs > 0 )
			{
				switch ( orientation )
				{
					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
						rect.Width	-= spaceBeforeTabs + spaceAfterTabs;
						rect.X		+= spaceAfterTabs;
						break;

					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
						rect.Width	-= spaceBeforeTabs + spaceAfterTabs;
						rect.X		+= spaceBeforeTabs;
						break;

					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						rect.Height	-= spaceBeforeTabs + spaceAfterTabs;
						rect.Y		+= spaceAfterTabs;
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
						rect.Height	-= spaceBeforeTabs + spaceAfterTabs;
						rect.Y		+= spaceBeforeTabs;
						break;
				}
			}

            ITabItem selectedTab = manager.SelectedTabItem;

			int interTabSpacingResolved = manager.InterTabSpacingResolved;

			// if we are in StateButtons style and we need separators, use separator elements
			bool displaySlider = manager.StyleResolved == TabStyle.StateButtons && manager.TabProvider.ShowButtonSeparators
				&& interTabSpacingResolved > 0;

			// These values are only used when a first displayed tab item has been set.
			int initialRow   = this.firstDisplayedTabItem != null ? manager.GetTabItemRowNumber(this.firstDisplayedTabItem) : 0;
            int first = this.firstDisplayedTabItem != null ? this.firstDisplayedTabItem.Index : 0;

			// Reserve room for the selected tab to grow toward the client area
			// (selectHeightIncrease) and for the client-edge line on the opposite side. For
			// example, with an increase of 2 and a line of 1 on a Top strip, Height drops by 3 and
			// Y moves down by 2.
			if ( tabLineHeight > 0 || selectHeightIncrease > 0 )
			
			{
				switch ( orientation )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
						rect.Height -= selectHeightIncrease + tabLineHeight;									
						rect.Y		 += selectHeightIncrease;
						break;
						
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						rect.Height -= selectHeightIncrease + tabLineHeight;				
						rect.Y		 += tabLineHeight;						
						break;


					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						rect.Width	-= selectHeightIncrease + tabLineHeight;
						rect.X		+=  tabLineHeight;
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						rect.Width	-= selectHeightIncrease + tabLineHeight;								
						rect.X		 += selectHeightIncrease;		
						break;
				}
			}

			int   desiredTabCount = 0; // keep track of how many per row

			if ( this.firstDisplayedTabItem != null )
			{
				bool reverse = false;
				// With negative spacing on a single-row strip, tabs overlap, so tabs before the
				// first displayed one may peek into view. They are laid out backwards first.
				if ( ! manager.IsMultiRowTabStyle )
				{
                    // Use the previous visible tab if there is negative inter tab spacing.
                    if (interTabSpacingResolved < 0)
                    {
						reverse =  manager.GetPreviousVisibleTabItem(this.firstDisplayedTabItem) != null;
					}
				}

				int i   = first;

				Rectangle originalRect = rect;
				TabOrientation originalOrientation = orientation;
				
				if ( reverse )
				{
					// Calculate the point of the first tab and work backwards from there.
					switch ( orientation )
					{
						case TabOrientation.TopLeft:
							// The reverse pass starts in a slot only as wide as the overlap, for
							// example 3 pixels for a spacing of -3, with orientation flipped so
							// tabs stack away from the first tab.
							rect.Width = -interTabSpacingResolved;
							orientation = TabOrientation.TopRight;
							break;
						case TabOrientation.TopRight:
							rect.X        = rect.Right + interTabSpacingResolved;
							rect.Width = -interTabSpacingResolved;
							orientation = TabOrientation.TopLeft;
							break;
						case TabOrientation.BottomLeft:
							rect.Width = -interTabSpacingResolved;
							orientation = TabOrientation.BottomRight;
							break;
						case TabOrientation.BottomRight:
							rect.X        = rect.Right + interTabSpacingResolved;
							rect.Width = -interTabSpacingResolved;
							orientation = TabOrientation.BottomLeft;
							break;

						case TabOrientation.RightTop:
							rect.Height =  -interTabSpacingResolved;
							orientation = TabOrientation.RightBottom;
							break;
						case TabOrientation.RightBottom:
							rect.Y        =  rect.Bottom + interTabSpacingResolved;
							rect.Height = -interTabSpacingResolved;
							orientation = TabOrientation.RightTop;
							break;
						case TabOrientation.LeftTop:
							rect.Height =  -interTabSpacingResolved;
							orientation = TabOrientation.LeftBottom;
							break;
						case TabOrientation.LeftBottom:
							rect.Y        = rect.Bottom + interTabSpacingResolved;
							rect.Height = -interTabSpacingResolved;
							orientation = TabOrientation.LeftTop;
							break;
					}
				}

				// The tab item that is currently being processed.
				ITabItem currentTab = this.firstDisplayedTabItem;
				
				// The reverse pass runs until it runs out of previous tabs or room. It then
				// restores the rectangle and orientation and starts the forward pass from index
				// first.
				while ( reverse || i < tabs.Count )
				{
					if ( reverse )
					{
                        currentTab = manager.GetPreviousVisibleTabItem(currentTab);

                        if (currentTab == null || rect.Width <= 0 || rect.Height <= 0)
						{
							// Restore to the orginal values.
							rect        = originalRect;
							// The count is reset so the forward pass does not put a separator
							// before the first displayed tab.
							desiredTabCount = 0;
							orientation = originalOrientation;
							
							reverse     = false;
							continue;
						}
					}
					else
                        currentTab = manager.TabProvider.Tabs[i++] as ITabItem;

                    if (currentTab.Visible)
					{
						// stop when the tab belongs to another row
						if (manager.GetTabItemRowNumber(currentTab) != initialRow)
						{
							// Tabs are assumed to be grouped by row in the Tabs list, so the first
							// tab on another row ends this row.
							break;
						}
						
                        // Check for inter-tab spacing
						if ( desiredTabCount > 0 && interTabSpacingResolved != 0 )
						{
							TabButtonSeparatorUIElement separatorElement = null;
							if ( displaySlider )
							{
								separatorElement = UIElement.ExtractExistingElement( oldElements, typeof( TabButtonSeparatorUIElement ), true ) as TabButtonSeparatorUIElement;
								if ( separatorElement == null )
								{
									separatorElement = new TabButtonSeparatorUIElement( this );
								}

								separatorElement.Vertical = ! isVerticalTab;
							}

							Rectangle separatorRect = Rectangle.Empty;

							switch ( orientation )
							{
								case TabOrientation.TopLeft:
								case TabOrientation.BottomLeft:
								{
									if ( displaySlider )
									{
										separatorRect = new Rectangle( rect.X, rect.Y, interTabSpacingResolved, rect.Height );
									}
                                    
									rect.Width   -= interTabSpacingResolved;
									rect.X       += interTabSpacingResolved;
						
									break;
								}

								case TabOrientation.TopRight:
								case TabOrientation.BottomRight:
								{
									if ( displaySlider )
									{
										separatorRect = new Rectangle( rect.Right - interTabSpacingResolved, rect.Y, interTabSpacingResolved, rect.Height );
									}
                                    
									rect.Width   -= interTabSpacingResolved;
									
									break;
								}

								case TabOrientation.LeftBottom:
								case TabOrientation.RightBottom:
								{
									if ( displaySlider )
									{
										separatorRect = new Rectangle( rect.X, rect.Bottom - interTabSpacingResolved, rect.Width, interTabSpacingResolved );		
									} 
                                
									rect.Height	 -= interTabSpacingResolved;

									break;
								}
					
								case TabOrientation.LeftTop:
								case TabOrientation.RightTop:
								{
									if ( displaySlider )
									{
										separatorRect = new Rectangle( rect.X, rect.Y, rect.Width, interTabSpacingResolved );								
									}
                                	
									rect.Height	 -= interTabSpacingResolved;
									rect.Y		 += interTabSpacingResolved;

									break;
								}
							}

							if ( displaySlider )
							{
								separatorElement.Rect = separatorRect;
								// Separators are inserted at the front so they are drawn beneath
								// the tabs.
								this.ChildElements.Insert( 0, separatorElement );
							}
						}

						if (rect.Width <= 0 || rect.Height <= 0)
						{
							// In the forward pass, a tab that no longer fits ends the row. In
							// reverse, the loop goes on so the next check restores state and
							// switches to the forward pass.
							if (!reverse)
								break;

							continue;
						}

						UIElement element = this.GetTabElement( currentTab, oldElements	);
								
						bool isSelectedTab =   currentTab == selectedTab;
								
						// if this is a tab button element, initialize its checked state
						TabItemButtonUIElement selectedButtonElement = element as TabItemButtonUIElement;
						if ( null != selectedButtonElement )
						{
							selectedButtonElement.InitializeCheckState( isSelectedTab );
						}



						Rectangle newRect = rect;

						// The selected tab alone is let out into the space reserved earlier for
						// the selection increase and the tab line.
						if ( isSelectedTab )
						{
							// This element is moved to the end once all tabs are positioned
							selectedElement = element;

							switch ( orientation )
							{
								case TabOrientation.TopLeft:
								case TabOrientation.TopRight:
									newRect.Height	+= selectHeightIncrease + tabLineHeight;
									newRect.Y		-= selectHeightIncrease;
									break;

								case TabOrientation.BottomLeft:
								case TabOrientation.BottomRight:
									newRect.Height	+= selectHeightIncrease + tabLineHeight;
									newRect.Y		-= tabLineHeight;
									break;
					
								case TabOrientation.RightTop:
								case TabOrientation.RightBottom:
									newRect.Width	+= selectHeightIncrease + tabLineHeight;
									newRect.X		-= tabLineHeight;
									break;

								case TabOrientation.LeftTop:
								case TabOrientation.LeftBottom:
									newRect.Width	+= selectHeightIncrease + tabLineHeight;
									newRect.X		-= selectHeightIncrease;
									break;
							}							

						}

						Size tabSize = manager.GetTabItemSize(currentTab);
                        
						if ( isSelectedTab )
						{
							// Vertical tabs grow in width and horizontal tabs grow in height,
							// matching the reservation above.
							if ( isVerticalTab )
								tabSize.Width  += selectHeightIncrease + tabLineHeight;
							else
								tabSize.Height += selectHeightIncrease + tabLineHeight;						
						}

						Rectangle adjustedRect;
						switch ( orientation )
						{
							case TabOrientation.LeftBottom:
							case TabOrientation.RightBottom:
							{
								adjustedRect = new Rectangle( newRect.X, newRect.Bottom - tabSize.Height, tabSize.Width, tabSize.Height );

								rect.Height -= tabSize.Height;
							}
                        
							break;
						
							case TabOrientation.LeftTop:
							case TabOrientation.RightTop:
							{
								adjustedRect = new Rectangle( newRect.X, newRect.Y, tabSize.Width, tabSize.Height );

								rect.Height -= tabSize.Height;
								rect.Y		+= tabSize.Height;
							}
                        
							break;
						
							case TabOrientation.TopRight:
							case TabOrientation.BottomRight:
							{
								adjustedRect = new Rectangle( newRect.Right - tabSize.Width, newRect.Y, tabSize.Width, tabSize.Height);
                        
								rect.Width -= tabSize.Width;
							}
                        
							break;
						
							default:
							{
								adjustedRect = new Rectangle( newRect.X, newRect.Y, tabSize.Width, tabSize.Height );

								rect.Width -= tabSize.Width;
								rect.X		+= tabSize.Width;
							}

							break;
						}

						// Each tab is pinned to the client-area side of its slot, so tabs shorter
						// than the row line up along the client edge.
						switch ( orientation )
						{
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								DrawUtility.AdjustVAlign( VAlign.Top, ref adjustedRect, newRect );
								break;

							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								DrawUtility.AdjustHAlign( HAlign.Right, ref adjustedRect, newRect );
								break;

							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								DrawUtility.AdjustHAlign( HAlign.Left, ref adjustedRect, newRect );
								break;

							default:
								DrawUtility.AdjustVAlign( VAlign.Bottom, ref adjustedRect, newRect );
								break;
						}


						element.Rect = adjustedRect;
						element.ToolTipItem = manager.ToolTipProvider;
								
						// Forward tabs are inserted at the front and reverse tabs are added at the
						// end, so tabs nearer the first displayed one are drawn later, on top of
						// the ones that peek in.
						if ( reverse )
							this.ChildElements.Add( element );
						else
							this.ChildElements.Insert( 0, element );
				 
						desiredTabCount++ ;

					}
				}
			}

			// Move the selected tab's element to the end of the collection so that
			// it is drawn on top of the others.
			//
			if ( selectedElement != null )
			{
				// This runs after all tabs are placed, so the selected tab is drawn last, on top
				// of any overlap.
				this.ChildElements.Remove( selectedElement );
				this.ChildElements.Add( selectedElement );

				// Expand the width/height of the element so that it overlaps
				// the tabs before and after it.
				Rectangle selectedRect = selectedElement.Rect;

				if ( isVerticalTab )
				{
					// The overlap "after" lies toward the origin for orientations laid out from
					// the far end, so the offset side is swapped for them.
					if ( orientation == TabOrientation.LeftBottom || orientation == TabOrientation.RightBottom )
					{
						selectedRect.Y -= manager.SelectedTabOverlapAfter;
					}
					else
					{
						selectedRect.Y -= manager.SelectedTabOverlapBefore;
					}

					selectedRect.Height += manager.SelectedTabOverlapBefore + manager.SelectedTabOverlapAfter;
				}
				else
				{
					if ( orientation == TabOrientation.TopLeft || orientation == TabOrientation.BottomLeft )
					{
						selectedRect.X -= manager.SelectedTabOverlapBefore;
					}
					else
					{
						selectedRect.X -= manager.SelectedTabOverlapAfter;
					}
					
					selectedRect.Width  += manager.SelectedTabOverlapBefore + manager.SelectedTabOverlapAfter;
				}

				selectedElement.Rect = selectedRect;
			}

			
		}
		#endregion PositionChildElements
		

		#region DrawBackColor

		/// <summary>
		/// Called when the element's background color should be drawn.
		/// </summary>
		/// <param name="drawParams">Object bound to the control drawing process.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams )
		{
			// do nothing
		}

        #endregion DrawBackColor

        #region GetTabElement

        private UIElement GetTabElement( ITabItem tab, UIElementsCollection oldElements)
		{
			TabManager manager = this.TabManager;
			UIElement element = null;

            if (oldElements != null)
            {
                // The element already bound to this tab is preferred. Any leftover element of the
                // same type is taken only if none is found.
                element = UIElement.ExtractExistingElement(oldElements, manager.GetTabItemUIElementType(tab), true, tab) as UIElement;

                if (element == null)
                    element = UIElement.ExtractExistingElement(oldElements, manager.GetTabItemUIElementType(tab), true) as UIElement;
            }			

			// use the version that takes a state and pass an old element if we have one
			return manager.GetTabItemUIElement( tab, this, element,	manager.GetTabItemState( tab ) );
		}

		#endregion GetTabElement
		
		#endregion Base Class Overrides

		#region Initialize

		internal void Initialize( ITabItem firstDisplayedTab )
		{
			this.firstDisplayedTabItem = firstDisplayedTab;
		}

		#endregion Initialize
    }
    #endregion TabRowUIElement Class
}
