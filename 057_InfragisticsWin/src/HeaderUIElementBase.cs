using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
	/// Base class for header elements.
	/// </summary>
	public class HeaderUIElementBase : AdjustableUIElement
	{
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="supportsLeftRightAdjustments">True if the element supports resize width</param>
		/// <param name="supportsUpDownAdjustments">True if the element supports resize height</param>
		public HeaderUIElementBase( UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments )
			: base( parent, supportsLeftRightAdjustments, supportsUpDownAdjustments )
		{
		}

		#region OnMouseEnter
		/// <summary>
		/// Notification that the mouse has entered the element. Invalidates the
		/// element when it tracks the mouse while themes are supported.
		/// </summary>
		protected internal override void OnMouseEnter() 
		{
			// Repaints on enter only for headers that hot-track under an active theme, so
			// HeaderState is recomputed.
			if ( this.ActiveThemeMouseTracking &&
				this.ControlElement.UltraControl.SupportThemes )
			{
				this.Invalidate();			
			}	
		}
		#endregion OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Notification that the mouse has left the element. Invalidates the
		/// element when it tracks the mouse while themes are supported.
		/// </summary>
		protected internal override void OnMouseLeave() 
		{
			if ( this.ActiveThemeMouseTracking &&
				this.ControlElement.UltraControl.SupportThemes )
			{
				this.Invalidate();			
			}	
		}
		#endregion OnMouseLeave
    
		#region ActiveThemeMouseTracking
		/// <summary>
		/// Returns true if this header needs to hot track (i.e. tracks mouse)
		/// when the theme is active
		/// </summary>
		protected virtual bool ActiveThemeMouseTracking
		{
			// Off by default. Derived headers opt in to hot-tracking.
			get
			{
				return false;
			}
		}
		#endregion ActiveThemeMouseTracking 

		#region HeaderState
		/// <summary>
		/// Returns the state of the header 
		/// </summary>
		protected virtual UIElementButtonState HeaderState
		{
			get 
			{
				if ( ! this.ActiveThemeMouseTracking ) return UIElementButtonState.Normal;
			
				// While this element holds capture it is drawn as pressed. If another element
				// holds the control's capture, it is drawn as normal.
				if ( this.HasCapture )
					return UIElementButtonState.MouseDownAndOver;
				else if ( this.Control.Capture )
					return UIElementButtonState.Normal;
				else
				{
					// Check if mouse is over. Can't use mouse events because when
					// a drag is in progress they don't get fired.
					//
					Point p = System.Windows.Forms.Control.MousePosition;

					if ( null != this.Control && ! this.Control.IsDisposed )
					{
						p = this.Control.PointToClient( p );

						if ( this.Contains( p ) )
							return UIElementButtonState.MouseOver;
					}
				
					return UIElementButtonState.Normal;
				}
			}
		}
		#endregion HeaderState

		#region DrawTheme
		/// <summary>
		/// This is the overrideable Theme drawing method that can be Overridden by derived classes to provide custom drawing.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> structure that is used to provide information about the drawing params.</param>
		/// <returns>True if the element should are responsible for drawing itself.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Headers that need a separator use the normal item style; the others use the filter
			// highlight style.
			ThemedHeader.HeaderItemType itemType = this.RequiresSeparator ? 
				ThemedHeader.HeaderItemType.NormalItem : ThemedHeader.HeaderItemType.FilterHighlightItem;
				
			return XPThemes.Header.DrawHeaderItem( itemType, ref drawParams, this.Rect, drawParams.InvalidRect, this.HeaderState );
		}
		#endregion DrawTheme

		#region RequiresSeparator
		/// <summary>
		/// Returns the true if the item needs separator between its neighbours.
		/// </summary>
		protected virtual bool RequiresSeparator
		{
			get
			{
				return false;
			}			
		}
		#endregion RequiresSeparator

		#region Adjustable

		/// <summary>
		/// Returns false always.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				return false;
			}
		}

		#endregion Adjustable
	}
}
