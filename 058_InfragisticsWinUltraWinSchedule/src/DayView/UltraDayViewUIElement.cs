using System;
using System.Drawing;
using System.Diagnostics;
using Act.Shared.Diagnostics;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// The control element for the ultra day view
	/// </summary>	
    public class UltraDayViewUIElement : ControlUIElementBase
    {
		#region Private Variables
        //
		// none
        //

		#endregion Private Variables

		#region Constructor

        internal UltraDayViewUIElement(UltraDayView dayView) : base(dayView, dayView)
        {
        }
		#endregion Constructor

		#region OverrideDrawBackColor

		
		/// <summary>
		/// Called to draw the background color. This implementation only
		/// draws it if the border style is dotted or dashed.
		/// </summary>
		/// <param name="drawParams">Contains information necessary for drawing.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
            // The back colour is painted only for dotted or dashed borders, where gaps in the
            // border would otherwise show what lies behind.
            UIElementBorderStyle borderStyle = this.BorderStyle;
            if ( borderStyle == UIElementBorderStyle.Dotted || 
                borderStyle == UIElementBorderStyle.Dashed )
            {
                // Call base class implementation. This doesn't do anything if 
                // the appearance already resolves the background color
                //
                base.DrawBackColor(ref drawParams);
            }
		}

		#endregion OverrideDrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// Called to draw the background image.  Note: Since the DayView does not need to
		/// draw this, it is a no-op.
		/// </summary>
		/// <param name="drawParams">Contains information necessary for drawing.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
            // don't draw the image background
			//
		}

		#endregion DrawImageBackground
     
        #region BorderStyle

		/// <summary>
		/// Returns the border style. Returns None for the base class.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the <see cref="UltraDayView.BorderStyle"/>. Note that it doesn't
		/// return the value returned by <b>this.Params.Style</b>, which is the resolved
		/// border style. See <see cref="UltraDayView.BorderStyle"/> for more info.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle 
		{ 
			get
			{
				// Return the raw/unresolved border style, i.e. BorderStyle of the 
				// control. Do not return the resolved border style (the one stored 
				// in this.Params object) because that will also indirectly hook up 
				// the border style to the appearances.
				// If the resolved border style is used then appearances also get
				// used to resolve the BorderStyle and if the appearance gets changed 
				// then it could change the border of the control since we use a cached
				// appearance object. Also the control doesn't listen for Border style 
				// change events of the Appearance objects because we use this
				// cached appearance object.
				//
				UIElementBorderStyle returnValue = this.UltraDayView.BorderStyle;

				// An unset border style on the control means no border, not whatever the
				// appearance might resolve.
				if ( returnValue == UIElementBorderStyle.Default ) 
				{
					returnValue = UIElementBorderStyle.None;
				}

				return returnValue;
			}
		}

		#endregion BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns the border sides. Returns NONE for the base class.
		/// </summary>
		public override Border3DSide BorderSides
		{ 
			get
			{
				return Border3DSide.All;
			}
		}

		#endregion BorderSides

		#region ChildElementArrayCapacity

		/// <summary>
		/// Returns the array capacity for child elements. Returns 1 for the base class.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{ 
			get
			{
				// Room for the main element and the optional scrollbar.
				return 6;
			}
		}

		#endregion ChildElementArrayCapacity

		#region InitAppearance
		
		/// <summary>
		///  Initializes an AppearanceData object and sets the flags to unresolved.
		/// </summary>
		/// <param name="appearance">The appearance which is to be initialized.</param>
		/// <param name="requestedProps">The requested properties which are already set.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Merge in the appearance on the day view itself
			//
			if ( this.DayView.HasAppearance )
				this.DayView.Appearance.MergeData( ref appearance, ref requestedProps );

			// Fall back on the colors of the control
			//
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// The control's own colours are the final fallback, and they apply only when they
				// were requested and are still unset.
				appearance.BackColor = this.Control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = this.Control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion InitAppearance

		#region DayView
		
		/// <summary>
		/// Returns the <see cref="UltraDayView"/> associated with this user interface element.
		/// <para class="note">As stated in the overview section, the <see cref="UIElement"/> is mapped to a user interface 
		/// control of the containing user control.  By utilizing this property, a ui element can get access the parent Control or one of its 
		/// properties.</para>
		/// </summary>	
		internal UltraDayView DayView 
		{ 
			get
			{
                return (UltraDayView)this.Control;
			}
		}


		#endregion DayView

		#region OnPreMouseDown

		/// <summary>
		/// Struct of data for the mouse message.
		/// </summary>		
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// Focus the control if it doesn't contain the focus yet
			//
            UltraDayView dayView = this.DayView;
            // Focus is taken only when the control is enabled and does not already hold it, so
            // focus is not stolen back from a child editor.
            if (  dayView.Enabled && !dayView.ContainsFocus)
			{
				try
				{
                    // Wrap Focus call to prevent a security exception
                    // in partial trust scenarios
                    //
                    UIPermission perm = null;

                    // The UI permission is asserted only when the control's assembly shares this
                    // library's public key. A failed Focus call is traced and does not interrupt
                    // the mouse down.
                    if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.DayView.GetType() ) )
                    {
                        perm = new UIPermission( UIPermissionWindow.AllWindows );
                        perm.Assert();
                    }
					dayView.Focus();
				}
				catch ( Exception e )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( e, TraceCategory.GOTFOCUS, System.Diagnostics.TraceLevel.Info );
				}
			}

			// Explicitly return false
			//
			return false;
		}

		#endregion OnPreMouseDown 
		#region Keyboard Message Handling


		#region CurrentState
		/// <summary>
		/// Gets the current control state.
		/// </summary>
		protected override long CurrentState
		{
			get 
			{ 
                // The control state is narrowed to int before it is widened to long for the key
                // mapping lookup.
                return (int)this.UltraDayView.CurrentState;
			}
		}
		#endregion CurrentState
		#region KeyActionMappings
		/// <summary>
		/// Gets the key action mappings collection.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get 
			{ 			
				return this.DayView.KeyActionMappings;	
			}
		}

		#endregion KeyActionMappings
		#region PerformKeyAction
		/// <summary>
		/// Performs the specified key action.
		/// </summary>
		/// <param name="actionCode">The key action code.</param>
		/// <param name="shift">Whether the Shift modifier was specified.</param>
		/// <param name="control">Whether the Control modifier was specified.</param>
		/// <returns>True if the action was performed.</returns>
		protected override bool PerformKeyAction(System.Enum actionCode, 
			bool shift, bool control)
		{
			// The action code is assumed to be an UltraDayViewAction taken from this control's key
			// mappings.
			return this.UltraDayView.PerformKeyAction((UltraDayViewAction)actionCode, 
				shift, control);
		}
		#endregion PerformKeyAction

		#endregion Keyboard Message Handling

		#region PositionChildElements

		/// <summary>
		/// Invoked by the UIElement.Rect property to position the child elements when the size of this
		/// UIElement has changed.
		/// </summary>        
		protected override void PositionChildElements()
		{            
			Rectangle mainElemRect;
			UIElementsCollection children = this.ChildElements;

			
			// clear the cached array of child elements, since its contents are volatile
			this.childElementsCollection = null;

			// see if we can reuse the mainUIElement currently in the child elements collection
			MainUIElement mainUIElement = (MainUIElement)ExtractExistingElement( children, typeof(MainUIElement), true );

			// if we didn't find a child with the correct type then create a new one
			if (null == mainUIElement)
				mainUIElement = new MainUIElement(this);
            
			// The scrollbar width is always reserved, even when no scrollbar is added below.
			mainElemRect = this.RectInsideBorders;

			// adjust the width by taking into account the scrollbar width
			mainElemRect.Width -= this.DayView.ScrollBarWidth;

			// set the main UI Element to the size of the rect
			mainUIElement.Rect = mainElemRect;

			// add the main UIElement to the child collection
			base.ChildElements.Add( mainUIElement );
            
            // Position and add (if necessary) the scrollbar ui element
			//
            this.DayView.ConfigureScrollBar();

            // ConfigureScrollBar has to run first, because it decides NeedScrollBar and updates
            // the scrollbar state.
            if ( this.DayView.NeedScrollBar )
            {
				// now see if we can reuse a scrollbar element currently in the ui element's child elements
				Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollUIElement = (Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)ExtractExistingElement( children, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement), true );

				// if we didn't find a child with the correct type then create a new one
				if (null == scrollUIElement)
					scrollUIElement = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement( this, this.UltraDayView.ScrollBar ); 

				// calculate the size of the scrollbar rect
				mainElemRect = this.RectInsideBorders;
				// The scrollbar fills the strip on the right that was reserved from the main
				// element.
				mainElemRect.X = mainElemRect.Right - this.DayView.ScrollBarWidth;
				mainElemRect.Width = this.DayView.ScrollBarWidth;

				// set the scroll bar UI Element to the size of the rect
				scrollUIElement.Rect = mainElemRect;

                // The scrollbar's rectangle is stored on the control for its later use.
                this.DayView.ScrollRect = mainElemRect;
           
				// add the scrollbar UIElement to the child collection 
				base.ChildElements.Add( scrollUIElement );
            }
		}
		#endregion PositionChildElements

        #region UltraDayView

        /// <summary>
        /// Returns the associated control.
        /// </summary>
        public UltraDayView UltraDayView            { get { return (UltraDayView)this.Control; } }

        #endregion UltraDayView

	}
}
