using System;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;
using Infragistics.Win.UltraWinScrollBar;
using System.Security.Permissions;
using Trace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;

namespace Infragistics.Win
{

	/// <summary>
	/// Defines the base class for .NET v2.0 control that supports the
	/// UltraUIElements framework.  It encapsulates the UltraUiElements api
	/// and automatically marks the control dirty when properties change.
	/// </summary>
	/// <seealso cref="Infragistics.Win.UltraControlBase"/>       
    public abstract class UltraControlBase : Control, IUltraControl, IUltraControlElement
    {

        #region Private Members

        private static readonly object EVENT_MOUSEENTERELEMENT = new object();
        private static readonly object EVENT_MOUSELEAVEELEMENT = new object();
        private static readonly object EVENT_PROPERTYCHANGED = new object();

        private bool supportThemes = true;
        private IUIElementDrawFilter drawFilter;
		private IUIElementCursorFilter cursorFilter;
		private IUIElementCreationFilter creationFilter;
		private bool flatMode;
		private bool alphaBlendEnabled = true;

		private bool updating;
        private bool isInDrawControl;

		private bool designerChangeNotificationsDisabled = false;
		private bool designerChangeNotificationSuppressed = false;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized;

        #endregion Private Members

        #region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraControlBase"/> instance.
		/// </summary>
        protected UltraControlBase()
        {
            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint, so the
            // element tree paints the whole surface and no separate background erase runs first.
            this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// Opaque skips background painting because the element tree covers every pixel.
			// Transparent back colors start off, so OnBackColorChanged leaves the styles alone
			// until a derived class turns that style on.
			this.SetStyle(ControlStyles.Opaque, true );
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
        }

        /// <summary>
        /// Returns the result of DrawUtility.ScrollControl. If that call throws, the scroll area
        /// grown by the scroll amounts is invalidated and 2 is returned, so the caller still gets a
        /// full repaint of the affected area.
        /// </summary>
        protected int ScrollControl(
			int xAmount, 
			int yAmount, 
			System.Drawing.Rectangle scrollRect, 
			System.Drawing.Rectangle clipRect, 
			ref System.Drawing.Rectangle updateRect, 
			bool eraseBackground, 
			bool invalidate, 
			bool scrollChildren, 
			short smoothScrollAmount)
        {
            try
            {
                //blt and call GetRgnBox need unmanaged code permission
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                permission.Assert();

                return DrawUtility.ScrollControl(this, xAmount, yAmount, 
                    scrollRect, 
                    clipRect, 
                    ref updateRect, 
                    eraseBackground,
                    invalidate,
                    scrollChildren,
                    smoothScrollAmount );
            }
            catch
            {
                // Growing by the absolute scroll amounts covers pixels moved in either direction.
                // For example, scrolling by (-10, 5) grows the rectangle by 10 on the left and
                // right and by 5 on the top and bottom.
                scrollRect.Inflate(Math.Abs(xAmount), Math.Abs(yAmount));
                this.Invalidate(scrollRect, eraseBackground);
                return 2;
            }
        }

		/// <summary>
		/// Called to determine if a point is currently over an element that needs designtime support.
		/// </summary>
		protected internal virtual bool IsPointDesignTimeActive(Point pt)
		{
			// The point must be in client coordinates. The designer converts from screen
			// coordinates before calling.
			UIElement element = this.ControlUIElement.ElementFromPoint(pt);
			if (element != null)
			{
				if (element.GetAncestor(typeof(ScrollBarUIElement)) != null)
				{
					return true;
				}
			}
			
			return false;
		}

        #endregion Constructor

		#region ControlStuff

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="UltraControlBase"/> component is updating
		/// </summary>
		/// <remarks>
		/// <p class="body">Suspends drawing of the control so that several changes can be made without having the performance hit of the control refreshing after each change is made.</p>
		/// </remarks>
		/// <seealso cref="BeginUpdate"/>
		/// <seealso cref="EndUpdate"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsUpdating
		{
			get { return this.updating; }
		}

		/// <summary>
		/// Called to cause all changes made to the control to be deferred until the EndUpdate method is called. This allows many properties to be changed without the performance hit of updating after each individual change.
		/// </summary>
		/// <remarks>
		/// <p class="body">Suspends drawing of the <see cref="UltraControlBase"/> component so that several changes can be made without having the performance hit of the control refresheing after each change is made.</p>
		/// <p class="body">Every <b>BeginUpdate</b> method on a <see cref="UltraControlBase"/> component must be followed by an <b>EndUpdate</b> method once the changes are complete. Failure to implement an <b>EndUpdate</b> method once for each <b>BeginUpdate</b> method call could result in the control not repainting when property values are changed.</p>
		/// </remarks>
		public virtual void BeginUpdate()
		{
			this.updating = true;
		}

		/// <summary>
		/// Called to cause all changes that were deferred with the BeginUpdate method to appear
		/// </summary>
		public virtual void EndUpdate()
		{
			this.updating = false;

			if ( this.IsHandleCreated )
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Return flag indicating whether this particular control support flat appearance. 
		/// Some standard WinForms elements can be represented in regular flat and non-flat modes. 
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraControlBase_P_FlatMode")]
		[LocalizedCategory("LC_Appearance")]
		public bool FlatMode
		{
			get { return flatMode; }

			set
			{
				if (value != flatMode)
				{
					flatMode = value;

					// Dirtying child elements forces them to be rebuilt, so elements that draw
					// differently in flat mode pick up the new look. Before a handle exists, no
					// elements have been built yet.
					if (this.IsHandleCreated)
						this.ControlUIElement.DirtyChildElements();
					
					// The designer is notified even when no handle exists, so the property change
					// is still serialized.
					this.NotifyPropChange(UltraControlPropIds.FlatMode);
				}
			}
		}

        /// <summary>
        /// Returns a boolean indicating whether system theme support is enabled for this control.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this is set to true, then currently active OS theme, if any, will be used to draw this control.</p>
        /// <p class="body">If this is set to false, then even if there is a currently active OS theme, the control will be drawn as it would with no OS theme.</p>
        /// </remarks>
        [DefaultValue(true)]
        [LocalizedDescription("LD_UltraControlBase_P_SupportThemes")]
        [LocalizedCategory("LC_Appearance")]
        public bool SupportThemes
        {
            get { return supportThemes; }

            set
            {
                // Setting the same value returns early, so no repaint and no PropertyChanged event
                // happen.
                if (value == supportThemes)
                    return;

                supportThemes = value;

                if ( this.IsHandleCreated )
                    this.Invalidate();

                this.NotifyPropChange(UltraControlPropIds.SupportThemes);
            }
        }

		/// <summary>
		/// Returns or sets an <see cref="IUIElementDrawFilter"/> that applies to this component.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get
			{
                return this.drawFilter;
			}
			set
			{
				if (value != this.drawFilter)
				{
					this.drawFilter = value;

					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange(UltraControlPropIds.DrawFilter);
				}
			}
		}

		/// <summary>
		/// Returns or sets an <see cref="IUIElementCreationFilter"/> that applies to this component.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get
			{
                return this.creationFilter;
			}
			set
			{
				if (value != this.creationFilter)
				{
					this.creationFilter = value;

					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange(UltraControlPropIds.CreationFilter);
				}
			}
		}

		/// <summary>
		/// Returns or sets an <see cref="IUIElementCursorFilter"/> that applies to this component.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCursorFilter CursorFilter
		{
			get
			{
				return this.cursorFilter;
			}
			set
			{
				// No repaint is needed here, because the cursor filter is consulted on the next
				// mouse move, not during painting.
				if (value != this.cursorFilter)
				{
					this.cursorFilter = value;
					this.NotifyPropChange(UltraControlPropIds.CursorFilter);
				}
			}
		}

		#endregion //ControlStuff

		#region IUltraControl members

		/// <summary>
		/// Returns the ControlUIElement.  Allows derived classes to return element derived from the uiElement.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement { get; }

		/// <summary>
		/// Returns the ISelectionManager.  Control can customize this by overriding this method and returned a custom ISelectionManager instance.
		/// </summary>
		protected virtual ISelectionManager GetSelectionManager() 
		{ 
			// Cast to ISelectionManager only if this UltraControlBase derived class inherits the interface
			if (this is ISelectionManager)
				return this as ISelectionManager;

			return null;
		}

		ISelectionManager  IUltraControl.SelectionManager				{ get{ return this.GetSelectionManager();  ;}}
		bool	IUltraControl.IsFlatMode								{ get{ return this.FlatMode; ;}}
		bool	IUltraControl.SupportThemes								{ get{ return this.SupportThemes; ;}}
		void	IUltraControl.FireMouseEnterElement( UIElementEventArgs e )	{ this.OnMouseEnterElement(e);   }
		void	IUltraControl.FireMouseLeaveElement( UIElementEventArgs e ) { this.OnMouseLeaveElement(e);   }
		
		/// <summary>
		/// This deliberately reads base.Cursor and not the overridden Cursor. That avoids returning
		/// an element's temporary cursor as the default.
		/// </summary>
		Cursor	IUltraControl.DefaultCursor								{ get{return base.Cursor; } }

		IUIElementDrawFilter	IUltraControl.DrawFilter							{ get{ return this.DrawFilter; } }
		IUIElementCreationFilter	IUltraControl.CreationFilter					{ get{ return this.CreationFilter; } }
		IUIElementCursorFilter	IUltraControl.CursorFilter						{ get{ return this.CursorFilter; } }                	

		#endregion //IUltraControl members

		#region IUltraControlElement members

		/// <summary>
		/// Returns the root ultra UIElement owned by the control.
		/// </summary>
        ControlUIElementBase IUltraControlElement.MainUIElement { get { return this.ControlUIElement; } }

		#endregion IUltraControlElement members

		#region Property and mouse event processing

		/// <summary>
		/// While this is true, designer change notifications are held back rather than sent.
		/// Turning it back to false sends exactly one pending notification if any were held back in
		/// the meantime.
		/// </summary>
		internal bool DesignerChangeNotificationsDisabled
		{
			get { return this.designerChangeNotificationsDisabled; }
			set 
			{ 
				if (this.designerChangeNotificationsDisabled != value)
				{
					this.designerChangeNotificationsDisabled = value;

					// Any number of suppressed changes collapse into one
					// OnComponentChanging/OnComponentChanged pair.
					if (this.designerChangeNotificationSuppressed && this.designerChangeNotificationsDisabled == false)
					{
						// The flag is cleared before the notify call, so the call below does not
						// see a stale pending state.
						this.designerChangeNotificationSuppressed = false; 
						this.NotifyDesignEnvironmentOfChange();
					}
				}
			}
		}

		/// <summary>
		/// Forces the control to be marked as dirty, even if the dirty notifications are disabled right now.
		/// </summary>
		protected void NotifyDesignEnvironmentOfChange()
		{
			// Only records that a change happened. No notification is sent until
			// DesignerChangeNotificationsDisabled goes back to false.
			if (this.DesignerChangeNotificationsDisabled)
			{
				this.designerChangeNotificationSuppressed = true;
				return;
			}

			// The change service exists only at design time. A failure in it is traced and
			// swallowed so a property setter never throws because of designer plumbing.
			if ( this.DesignMode )
			{
				try
				{
					IComponentChangeService changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
					if (changeService != null)
					{
						// Null member descriptors mark the whole component as changed, which makes
						// the designer reserialize it.
						changeService.OnComponentChanging(this,null);
						changeService.OnComponentChanged(this, null, null, null);
					}
				} 
				catch (Exception e)
				{
					// Add trace so we can see why the property change notification may have failed
					Trace.WriteLine(e, TraceCategory.UltraControlChangeNotification, TraceLevel.Info );
				}
			}
		}

		/// <summary>
		/// Called when a property value of the component changes.
		/// </summary>
		/// <param name="e">Arguments passed to the method.</param>
		protected virtual void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			// The designer is notified before user handlers run. This happens even when no handler
			// is attached.
			this.NotifyDesignEnvironmentOfChange();

			PropertyChangedEventHandler handler = (PropertyChangedEventHandler)this.Events[EVENT_PROPERTYCHANGED];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Occurs when a static (non-browsable) property value changes
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_PropertyChanged")]
		[LocalizedCategory("LC_Property Changed")]
		public event PropertyChangedEventHandler PropertyChanged
		{
			add{ base.Events.AddHandler(EVENT_PROPERTYCHANGED, value);}
			remove{ base.Events.RemoveHandler(EVENT_PROPERTYCHANGED, value); }
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected void NotifyPropChange( Enum propId )
		{
			NotifyPropChange( propId, null );
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			// The trigger is passed through so listeners can follow a chain of nested property
			// changes back to their source. A null trigger means this is a direct change.
			this.OnPropertyChanged( new PropertyChangedEventArgs( new PropChangeInfo( this, propId, trigger )) );
		}

		/// <summary>
		/// Called when the mouse enters a different UIElement.
		/// </summary>
		/// <param name="e">UIElementEvent arguments</param>
		protected virtual void OnMouseEnterElement( UIElementEventArgs e )
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[EVENT_MOUSEENTERELEMENT];

			if ( handler != null )
				handler( this, e );		
		}

		/// <summary>
		/// Called when the mouse leaves a UIElement.
		/// </summary>
		/// <param name="e">UIElementEvent arguments</param>
		protected virtual void OnMouseLeaveElement( UIElementEventArgs e )
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[EVENT_MOUSELEAVEELEMENT];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Occurs when the mouse enters a different UIElement.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_MouseEnterElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseEnterElement
		{
			add{ base.Events.AddHandler(EVENT_MOUSEENTERELEMENT, value);}
			remove { base.Events.RemoveHandler(EVENT_MOUSEENTERELEMENT, value); }
		}

		/// <summary>
		/// Occurs when the mouse leaves a UIElement.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_MouseLeaveElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseLeaveElement
		{
			add{ base.Events.AddHandler(EVENT_MOUSELEAVEELEMENT, value);}
			remove { base.Events.RemoveHandler(EVENT_MOUSELEAVEELEMENT, value); }
		}

		#endregion //Property and mouse event processing

		#region Cursor

		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over the control.
		/// </summary>
		/// <returns>A <see cref="System.Windows.Forms.Cursor" /> that represents the cursor to display when the mouse pointer is over the control.</returns>
		public override Cursor Cursor
		{
			// check if an UIElement has taken responsibility for setting the cursor 
			// (during the most recent mousemove).  If so use it.
			//
			get
			{ 
				if (this.ControlUIElement != null)
				{
					Cursor cursor = this.ControlUIElement.CurrentCursor;
				
					if ( null != cursor)
						return cursor;
				}

				return base.Cursor; 
			
			}
			set
			{
				base.Cursor = value; 
			}
		}

        /// <summary>
        /// Gets or sets the cursor that is displayed when the mouse pointer is over the control.
        /// </summary>
        /// <returns>A <see cref="System.Windows.Forms.Cursor" /> that represents the cursor to display when the mouse pointer is over the control.</returns>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public Cursor BaseCursor
        {
            get
            {
                return base.Cursor;
            }
        }

		#endregion //Cursor
		
		#region AlphaBlendEnabled 
		/// <summary>
		/// Indicates whether to use alpha blending to draw bitmaps
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns or sets a boolean indicating whether to use alpha blending to
		/// draw bitmaps.  This property has no effect if the OS is not Win2K or higher.</p>
		/// <p class="note"><b>Note:</b> when alpha blending is enabled some images will scale to fill
		/// the allocated space. Alpha blending only works on Windows NT and Windows 2000.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraControlBase_P_AlphaBlendEnabled")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		[Obsolete("The 'AlphaBlendEnabled' property has been deprecated. The 'AlphaBlendMode' property should be used instead.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool AlphaBlendEnabled
		{
			get { return this.alphaBlendEnabled; }
			set 
			{ 
				// Keeps AlphaBlendMode in step: true maps to Optimized and false maps to Disabled.
				// Setting AlphaBlendMode directly does not update this flag.
				if( this.alphaBlendEnabled != value )
				{
					this.alphaBlendEnabled = value; 

					if( value )
					{
						this.alphaBlendMode = AlphaBlendMode.Optimized;
					}
					else
					{
						this.alphaBlendMode = AlphaBlendMode.Disabled;
					}

					if( this.IsHandleCreated )
						this.Invalidate();

					NotifyPropChange( UltraControlPropIds.AlphaBlendEnabled );
				}
			}
		}
		#endregion AlphaBlendEnabled

		#region AlphaBlendMode
		/// <summary>
		/// Gets or sets the alpha blend mode for the control
		/// </summary>
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_AlphaBlendMode")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(AlphaBlendMode.Optimized)]
		public AlphaBlendMode AlphaBlendMode
		{
			get
			{
				return this.alphaBlendMode;
			}

			set
			{
				if( this.alphaBlendMode != value )
				{
					this.alphaBlendMode = value;

					if ( this.IsHandleCreated )
						this.Invalidate();

					NotifyPropChange( UltraControlPropIds.AlphaBlendMode );
				}
			}
		}
		#endregion //AlphaBlendMode
		
		#region Painting related stuff

		/// <summary>
		/// Overriden. Causes the control to draw itself. Actuall drawing is performed by 
		/// control element automatically, so this method is used only to adjust size and 
		/// positioning of the actual display element.
		/// </summary>
		/// <param name="pe">The provided parameters for drawing.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Nothing is drawn between BeginUpdate and EndUpdate. Because the control is Opaque,
			// whatever was on screen stays until EndUpdate invalidates.
			if ( this.ControlUIElement != null &&
				!this.IsUpdating )
			{
				// If the app is using double-buffering we pass false for the doubleBuffered param.
				this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle( ControlStyles.DoubleBuffer ),
					this.AlphaBlendMode);
			}
			
			base.OnPaint(pe);
		}

		#endregion //Painting related stuff

		#region DrawControl

		/// <summary>
		/// Derived classes can call this method render a control into a 
		/// graphics object using the specified rectangle and 
		/// clipping region.
		/// </summary>
		protected void DrawControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect )
		{
			DrawControl( controlToDraw , graphics , rect , clipRect , null );
		}

		/// <summary>
		/// Draw the control using a opacity of 0.0 - 1.0.  if opactiy is 1 then the 
		/// control will be opaque and drawn as with DrawControl(controlToDraw , graphics ,
		/// rect , clipRect), if opactiy 0 then control will not be drawn.
		/// </summary>
		protected void DrawControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect , float opacity)
		{
			if(opacity < 0 || opacity > 1)
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentNullException_9"));
			
			if(opacity == 0)
				return;

			if(opacity == 1)
			{
				DrawControl(controlToDraw , graphics , rect , clipRect , null);
				return;
			}

			// prepare a color matrix to draw the image
			// using desired opacity
			ColorMatrix clrMatrix = new ColorMatrix( );
			clrMatrix.Matrix00 = 1;
			clrMatrix.Matrix11 = 1;
			clrMatrix.Matrix22 = 1;
			clrMatrix.Matrix33 = opacity;
			clrMatrix.Matrix44 = 1;

			ImageAttributes images = new ImageAttributes( );
			images.SetColorMatrix( clrMatrix );

			DrawControl(controlToDraw , graphics , rect , clipRect , images);
			// The attributes are disposed only after the draw below has finished with them.
			images.Dispose();
		}

		/// <summary>
		/// Derived classes can call this method render a control into a 
		/// graphics object using the specified rectangle and 
		/// clipping region.
		/// </summary>
		/// <param name="attributes">Controls how the image is drawn. Has options to control attributes like, gamma, opacity and contrast.</param>
		protected void DrawControl( 
									Control controlToDraw, 
									Graphics graphics, 
									Rectangle rect, 
									Rectangle clipRect , 
									ImageAttributes attributes )
		{
			// Renders the control and its children into an off-screen bitmap the size of rect,
			// then copies the clipRect portion to the target graphics.
			if( controlToDraw == null ) 
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_172" ) ); 
			
			if( graphics == null ) 
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_173" ) ); 

			// A reentrant call returns without drawing. This stops recursion when painting a child
			// leads back into DrawControl on this instance.
			if ( this.isInDrawControl )
				return;

			this.isInDrawControl = true;

			try
			{
				Rectangle offsetRect = rect;
				Rectangle offsetClipRect = clipRect;

				// Shifts both rectangles from target coordinates into the coordinate space of the
				// control's parent. DrawControlHelper then takes the control's location off again.
				Point offsetTranslate = new Point( controlToDraw.Location.X - rect.X, controlToDraw.Location.Y - rect.Y );
            
				offsetRect.Offset( offsetTranslate );
				offsetClipRect.Offset( offsetTranslate );

				Bitmap bitmap = new Bitmap( rect.Width, rect.Height );
				Graphics bitmapGraphics = System.Drawing.Graphics.FromImage( bitmap );
				try
				{
					// drw the control to the bitmap
					this.DrawControlHelper( controlToDraw, bitmapGraphics, offsetRect, offsetClipRect, controlToDraw.Location );

					// Brings the clip back to control-local coordinates. Only its size is used
					// below, and the Offset call does not change the size.
					offsetClipRect.Offset( -controlToDraw.Location.X, -controlToDraw.Location.Y );
                    
					// Draw the image onto the screen with the given attributes.
					//
					graphics.DrawImage(
						bitmap,
						clipRect,
						clipRect.Left - rect.Left, clipRect.Top - rect.Top, offsetClipRect.Width, offsetClipRect.Height, GraphicsUnit.Pixel,
						attributes );

				}
				catch ( Exception ex )
				{
					Trace.WriteLine( ex, TraceCategory.UltraControlChangeNotification, TraceLevel.Info );
				}
				finally
				{
					bitmapGraphics.Dispose( );
					bitmap.Dispose( );
				}
			}
			finally
			{
				this.isInDrawControl = false;
			}
		}

		/// <summary>
		/// Paints one control and then recurses into its children. The offset accumulates the child
		/// locations so each clip test happens in that control's own coordinates.
		/// </summary>
		private void DrawControlHelper( Control controlToDraw, 
										Graphics graphics, 
										Rectangle rect, 
										Rectangle clipRect,
										Point offset )
		{
			Rectangle actualClipRect = clipRect;
			actualClipRect.Offset( -offset.X, -offset.Y );
			// Controls outside the clip are skipped, and so are all their descendants.
			if ( !actualClipRect.IntersectsWith( controlToDraw.ClientRectangle ) )
				return;

			PaintEventArgs pea = new PaintEventArgs( graphics, controlToDraw.ClientRectangle );

			this.InvokePaintBackground( controlToDraw, pea );
			this.InvokePaint( controlToDraw, pea );

			Control ctrl;
			int i = controlToDraw.Controls.Count;
			// Children are walked from last to first. In Windows Forms, index 0 is the topmost
			// child, so drawing in this order paints the topmost child last and leaves it on top.
			while ( --i >= 0 )
			{
				ctrl = controlToDraw.Controls[i];
                
				Point ptOffset = offset;
				ptOffset.Offset( ctrl.Location.X, ctrl.Location.Y );
				// Translating by the child's location puts its client origin where the child sits.
				// The finally block undoes the translation even if painting throws, so later
				// siblings are not shifted.
				graphics.TranslateTransform( ctrl.Location.X, ctrl.Location.Y );
                
				try
				{
					this.DrawControlHelper( ctrl, graphics, rect, clipRect, ptOffset );
				}
				finally
				{
					graphics.TranslateTransform( -ctrl.Location.X, -ctrl.Location.Y );
				}
			}            
		}

		/// <summary>
		/// Overridden. Raises the <see cref="Form.BackColorChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnBackColorChanged( EventArgs e )
		{
			// This only does anything once a derived class has enabled
			// SupportsTransparentBackColor.
			if ( this.GetStyle( ControlStyles.SupportsTransparentBackColor ) )
			{
				// A partly transparent color needs the parent to show through. So Opaque is turned
				// off and double buffering turned on to avoid flicker. Returning to an opaque
				// color restores the constructor's styles.
				if ( this.BackColor.A < 255 )
					this.InitializeBackColorStyles( true );
				else if ( !this.GetStyle( ControlStyles.Opaque ) )
					this.InitializeBackColorStyles( false );
			}

			base.OnBackColorChanged( e );
		}

		private void InitializeBackColorStyles( bool transparent )
		{
			if ( transparent )
			{
				this.SetStyle( ControlStyles.Opaque, false );
				this.SetStyle( ControlStyles.DoubleBuffer, true );
			}
			else
			{
				this.SetStyle( ControlStyles.Opaque, true );
				this.SetStyle( ControlStyles.DoubleBuffer, false );
			}

			// UpdateStyles applies the new styles to an existing window. Before the handle exists,
			// the styles are picked up when it is created.
			if ( this.IsHandleCreated )
				this.UpdateStyles( );
		}

		#endregion
		
        #region PlaySound
        /// <summary>
        /// Plays a specified sound.
        /// </summary>
        /// <param name="soundFile">Must specify a valid .wav file. If file can not be found then sound will not be played.</param>
		public static void PlaySound( string soundFile )
		{
			UltraControlBase.PlaySound( soundFile , SoundFlags.Asynchronous );
		}

        /// <summary>
        /// Plays a specified sound.
        /// </summary>
        /// <param name="soundFile">Must specify a valid .wav file. If file can not be found then sound will not be played.</param>
        /// <param name="flags">Can be any combination of bitwise values.</param>
		public static void PlaySound( string soundFile, SoundFlags flags )
		{
			try
			{
				SecurityPermission permissionSet = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				permissionSet.Assert();

			// SoundFlags.Memory can not be used with this method
			flags |= SoundFlags.Filename;
			flags &= (~(SoundFlags.Memory|SoundFlags.Resource));
			flags &= (~SoundFlags.SystemDefault);

			StringBuilder sb = new StringBuilder( soundFile );

			// If the file cannot be played, the native call itself does nothing visible.
			// Exceptions are traced and swallowed, so callers never see a failure.
			NativeWindowMethods.PlaySoundW( sb, IntPtr.Zero, (int)flags );
			}
			catch(Exception e)
			{
				Trace.WriteLine(e, TraceCategory.UltraControlChangeNotification, TraceLevel.Info );
			}

		}

        /// <summary>
        /// Plays a specified sound.
        /// </summary>
        /// <param name="soundEvent">To play sounds loaded from Control Panel use <see cref="SoundEvents"/> enumerated to identfy desktop sounds.</param>
		public static void PlaySound( SoundEvents soundEvent )
		{
			UltraControlBase.PlaySound( soundEvent , SoundFlags.Asynchronous );
		}

        /// <summary>
        /// Plays a specified sound.
        /// </summary>
        /// <param name="soundEvent">To play sounds loaded from Control Panel use <see cref="SoundEvents"/> enumerated to identfy desktop sounds.</param>
        /// <param name="soundFlags">Can be any combination of bitwise values.</param>
		public static void PlaySound(SoundEvents soundEvent,SoundFlags soundFlags)
		{
			try
			{
				SecurityPermission permissionSet = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				permissionSet.Assert();

			// SoundFlags.Memory can not be used with this method
			soundFlags |= SoundFlags.SystemDefault;
			soundFlags &= (~(SoundFlags.Memory|SoundFlags.Resource));
			soundFlags &= (~SoundFlags.Filename);

			StringBuilder sb = new StringBuilder( ); 

			// An enum value with no case here leaves the alias string empty.
			switch( soundEvent )
			{
				case SoundEvents.Asterisk:			
					sb.Append("SystemAsterisk");		break;
				case SoundEvents.Exclamation:		
					sb.Append("SystemExclamation");		break;
				case SoundEvents.Exit:				
					sb.Append("SystemExit");			break;
				case SoundEvents.Hand:				
					sb.Append("SystemHand");			break;
				case SoundEvents.Question:			
					sb.Append("SystemQuestion");		break;
				case SoundEvents.Start:				
					sb.Append("SystemStart");			break;
			}

			NativeWindowMethods.PlaySoundW(sb, IntPtr.Zero, (int)soundFlags);
			}
			catch(Exception e)
			{
				Trace.WriteLine(e, TraceCategory.UltraControlChangeNotification, TraceLevel.Info );
			}
		}
		#endregion //PlaySound

        #region "GetParentForm"
        internal static Form GetParentForm(Control control)
        {
            // Returns null for a control without a parent, even if that control is itself a Form.
            if (control == null || control.Parent == null)
                return null;

            try
            {
                System.Security.Permissions.UIPermission permissionSet = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows);
                permissionSet.Assert();

                return control.FindForm();
            }
            catch
            {
                return null;
            }
            finally
            {
                // The assert is reverted in every path, so the elevated permission does not
                // outlive this call.
                System.Security.CodeAccessPermission.RevertAssert();
            }
        }

        #endregion "GetParentForm"

        #region "SetFocusToNextControl"
        /// <summary>
        /// <see cref="Control.SelectNextControl"/>
        /// </summary>
        protected bool SetFocusToNextControl(bool forward)
        {
            bool retValue = false;

            try
            {
                // Prefers the form for tab order. Without a form it falls back to the container
                // control, and any failure reports false.
                Form form = GetParentForm((Control)this);

                if (form != null)
                {
                    retValue = form.SelectNextControl((Control)this, forward, true, true, true);
                }
                else
                {
                    IContainerControl container = this.GetContainerControl();

                    if (container is Control)
                        retValue = ((Control)container).SelectNextControl((Control)this, forward, true, true, true);
                }
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }

        #endregion "SetFocusToNextControl"

		#region KeyDown Processing

		/// <summary>
		/// Processes a key-press message.
		/// </summary>
		/// <param name="e">The KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The element tree sees the key only if no KeyDown handler marked it handled.
			base.OnKeyDown( e );

			if (e.Handled)
				return;

			if (this.ControlUIElement != null)
				this.ControlUIElement.ProcessKeyDown(this, e);
		}

		#endregion //KeyDown Processing

		#region ForwardMouseMove

		/// <summary>
		/// Proxies the OnMouseMove method for access by other objects.
		/// </summary>
		/// <param name="e">The MouseEventArgs arguments.</param>
		protected internal void ForwardMouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}
		#endregion //ForwardMouseMove

    }
}
