#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Context menu for an ultra scroll bar.
	/// </summary>
	[ ToolboxItem( false ) ]
	public class ScrollContextMenu : ContextMenu
	{
		#region Private Vars

		/// <summary>
		/// Set once in the constructor and never null afterwards.
		/// </summary>
		private UltraScrollBar		scrollBar		= null;
		/// <summary>
		/// Client point of the cursor captured when the menu popped up; the "scroll here" item
		/// scrolls to this point.
		/// </summary>
		private Point				position		= new Point( 0, 0 );

        // private members used for context menu items
        private MenuItem scrollHereMenuItem;
        private MenuItem topLeftEdgeMenuItem;
        private MenuItem bottomRightEdgeMenuItem;
        private MenuItem pageUpLeftMenuItem;
        private MenuItem pageDownRightMenuItem;
        private MenuItem scrollUpLeftMenuItem;
        private MenuItem scrollDownRightMenuItem;
		private bool isDisposed;

		#endregion // Private Vars

		#region Constructor

        /// <summary />
		internal ScrollContextMenu( UltraScrollBar scrollBar )
		{
			if ( scrollBar == null )
			{
				throw new ArgumentNullException( );
			}

			// Initialize the scroll bar.
			this.scrollBar = scrollBar;

			// Initialize the menu items. The initial texts are appropriate only
			// for the vertical bar; they are adjusted to the orientation when the
			// menu pops up.
            this.scrollHereMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuScrollHere" ),  new EventHandler( this.OnScrollHere ) );
            this.topLeftEdgeMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuTop" ),        new EventHandler( this.OnTopLeftEdge ) );
            this.bottomRightEdgeMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuBottom" ), new EventHandler( this.OnBottomRightEdge ) );
            this.pageUpLeftMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuPageUp" ),      new EventHandler( this.OnPageUpLeft ) );
            this.pageDownRightMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuPageDown" ), new EventHandler( this.OnPageDownRight ) );
            this.scrollUpLeftMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuScrollUp" ),  new EventHandler( this.OnScrollUpLeft ) );
			this.scrollDownRightMenuItem = new MenuItem( SR.GetString( "ScrollContextMenuScrollDown" ), new EventHandler( this.OnScrollDownRight ) );

            // The "-" entries are separators between the position, page and step groups.
            this.MenuItems.AddRange( new MenuItem[]
            {
                this.scrollHereMenuItem,
                new MenuItem( "-" ),
                this.topLeftEdgeMenuItem,
                this.bottomRightEdgeMenuItem,
                new MenuItem( "-" ),
                this.pageUpLeftMenuItem,
                this.pageDownRightMenuItem,
                new MenuItem( "-" ),
                this.scrollUpLeftMenuItem,
                this.scrollDownRightMenuItem,
            } );
		}
		#endregion // Constructor

		#region Base class overrides

		/// <summary>
		/// Returns or sets the direction that text is displayed within a control. 
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get
			{
				// Always follows the scroll bar, so the menu lays out in the same reading
				// direction; the value set is stored in the base but never read back here.
				return this.scrollBar.RightToLeft;
			}
			set
			{
				base.RightToLeft = value;
			}
		}

		/// <summary>
		/// Overridden. Adjusts the scroll bar when the context menu is displayed.
		/// The responsibility for this is placed here because it is at this point
		/// that we can be sure the scroll bar is initialized.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnPopup( System.EventArgs  e )
		{
			// The menu is positioned relative to the current screen cursor
			// position when it is shown.
			if ( scrollBar != null && ! scrollBar.IsDisposed )
			{
				// Captured at pop-up time because by the time an item is clicked the cursor sits
				// over the menu, not the bar.
				position = scrollBar.PointToClient( Control.MousePosition );

				// Disable the "scroll here" menu item if the cursor is not in the
				// scroll bar. Otherwise it has no definition since it doesn't have
				// a handle to a UIElement.
				scrollHereMenuItem.Enabled = scrollBar.ClientRectangle.Contains( position );

				// Set the menu item text to be appropriate for a horizontal or
				// vertical bar.
				bool isVertical = scrollBar.Orientation == Orientation.Vertical;
				this.topLeftEdgeMenuItem.Text = 
					SR.GetString( isVertical ? "ScrollContextMenuTop"  : "ScrollContextMenuLeftEdge"  );
				this.bottomRightEdgeMenuItem.Text =
					SR.GetString( isVertical ? "ScrollContextMenuBottom" : "ScrollContextMenuRightEdge" );
				this.pageUpLeftMenuItem.Text =
					SR.GetString( isVertical ? "ScrollContextMenuPageUp" : "ScrollContextMenuPageLeft" );
				this.pageDownRightMenuItem.Text =
					SR.GetString( isVertical ? "ScrollContextMenuPageDown" : "ScrollContextMenuPageRight" );
				this.scrollUpLeftMenuItem.Text =
					SR.GetString( isVertical ? "ScrollContextMenuScrollUp" : "ScrollContextMenuScrollLeft" );
				this.scrollDownRightMenuItem.Text =
					SR.GetString( isVertical ? "ScrollContextMenuScrollDown" : "ScrollContextMenuScrollRight" );
			}
			base.OnPopup( e );
		}

		/// <summary>
		/// Disposes the context menu
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Tracked here so callers can test disposal; ContextMenu does not expose this flag
			// itself.
			this.isDisposed = true;

			base.Dispose ( disposing );
		}

		/// <summary>
		/// Returns true if the context menu is disposed
		/// </summary>
		public bool IsDisposed { get { return this.isDisposed; } }
		#endregion // Base class overrides

		#region Other properties

		/// <summary>
		/// The parent scroll bar.
		/// </summary>
		public UltraScrollBar UltraScrollBar
		{
			get
			{
				return this.scrollBar;
			}
		}
		#endregion // Other properties for this control

		#region Other functions for this control

		// Callbacks for the scroll bar's context menu.
		private void OnScrollHere( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			scrollBar.ScrollHere( this.position );
		}

		/// <summary>
		/// Each handler maps the up or down action to left or right on a horizontal bar, then ends
		/// the scroll so it finishes as one complete scroll action.
		/// </summary>
		private void OnTopLeftEdge( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Up : ScrollButton.Left;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.MinMaxButtonPressed( scrollButton );
			info.EndScroll();
		}

		private void OnBottomRightEdge( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Down : ScrollButton.Right;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.MinMaxButtonPressed( scrollButton );
			info.EndScroll();
		}

		private void OnPageUpLeft( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Up : ScrollButton.Left;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.LargeIncrement( scrollButton );
			info.EndScroll();
		}

		private void OnPageDownRight( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Down : ScrollButton.Right;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.LargeIncrement( scrollButton );
			info.EndScroll();
		}

		private void OnScrollUpLeft( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Up : ScrollButton.Left;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.SmallIncrement( scrollButton );
			info.EndScroll();
		}

		private void OnScrollDownRight( object sender, System.EventArgs e )
		{
			if ( scrollBar == null )
			{
				return;
			}
			ScrollButton scrollButton = 
				( scrollBar.Orientation == Orientation.Vertical ) ? ScrollButton.Down : ScrollButton.Right;
			ScrollBarInfo info = scrollBar.ScrollBarInfo;
			info.SmallIncrement( scrollButton );
			info.EndScroll();
		}
		#endregion // Other functions for this control
	}
}
