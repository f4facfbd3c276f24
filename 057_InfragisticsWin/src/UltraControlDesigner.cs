using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing.Design;
using System.Security.Permissions;

namespace Infragistics.Win
{
    /// <summary>
    /// Provides design time support for controls deriving from UltraControlBase.
    /// </summary>
    public class UltraControlDesigner : ControlDesigner
    {
        #region Private members
        private bool customVerbsAdded = false;
        private bool inDrag = false;

        private MouseEventHandler mouseUpEventHandler = null;
        private MouseEventHandler mouseDownEventHandler = null;
        private EventHandler dblClickEventHandler = null;

        #endregion Private members

		#region Verbs
		/// <summary>
		/// Gets the design-time verbs supported by the component associated with the designer.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;
				// base.Verbs can return the same collection on each call. The flag makes sure the
				// custom verbs are added only once.
				if ( !this.customVerbsAdded && verbs != null )
				{
					// The About verb is offered only for licensed components. The custom property
					// page verb is always added.
					IUltraLicensedComponent control = this.Control as IUltraLicensedComponent;
					if ( control != null )
						verbs.Add( new DesignerVerb( SR.GetString( "UltraControlDesignerVerbAbout" ), new EventHandler(this.ShowAboutBox ) ) );

					string caption = SR.GetString("UltraControlDesignerVerbCustomPropertyPage");
					verbs.Add( new DesignerVerb( caption, new EventHandler(this.ShowCustomPropertiesDialog ) ) );

                    this.customVerbsAdded = true;
				}
				return verbs;
			}
		}
		#endregion Verbs

        #region AllowContextMenu
        /// <summary>
        /// Returns true if the control allows the Design Environment to show the context menu.
        /// </summary>
        public virtual bool AllowContextMenu
        {
            get
            {
                return true;
            }
        }
        #endregion AllowContextMenu

        #region Event Handlers

        private void ShowAboutBox(object sender, System.EventArgs e)
        {
            IUltraLicensedComponent component = this.Control as IUltraLicensedComponent;
            if ( component != null )
            {
                AboutDialog d = new AboutDialog( component );
                d.ShowDialog();
                d.Dispose();
            }
        }

		private void ShowCustomPropertiesDialog(object sender, System.EventArgs e)
		{
			if ( this.Control == null )
				return;

			UltraPropertyPageDialog dialog = new UltraPropertyPageDialog( this.Control );

			// Going through IUIService parents the dialog to the designer host. Without that
			// service it falls back to a plain modal dialog.
			IUIService uiService = this.GetService(typeof(System.Windows.Forms.Design.IUIService)) as IUIService;
			if ( uiService != null )
				uiService.ShowDialog( dialog );
			else
				dialog.ShowDialog( );
		}

        #endregion Event Handlers

        #region Base class overides

        #region GetHitTest

        /// <summary>
        /// Determines whether a point hits the control.
        /// </summary>
        /// <param name="point">The point to be tested.</param>
        /// <returns>true if the point is contained within the control's bounds; otherwise, false.</returns>
        protected override bool GetHitTest(Point point)
        {
            // Points over active elements, such as scroll bars, are claimed for the control. This
            // lets clicks reach the control at design time instead of starting a designer drag.
            UltraControlBase ctl = this.Control as UltraControlBase;
            if ( ctl == null || ctl.IsDisposed )
                return base.GetHitTest( point );

            Point pt = this.Control.PointToClient(point);

            if ( ctl.IsPointDesignTimeActive( pt ) )
            {
                // Setting inDrag marks the press as claimed, so OnMouseDragMove forwards moves to
                // the control. Drag begin and drag end both clear it.
                this.inDrag = true;
                return true;
            }

            return base.GetHitTest( point );
        }

        #endregion GetHitTest

        #region OnMouseDragBegin
        /// <summary>
        /// Called when a drag-and-drop operation is started.
        /// </summary>
        /// <param name="x">The x-coordinate of the drag operation.</param>
        /// <param name="y">The y-coordinate of the drag operation.</param>
        protected override void OnMouseDragBegin(int x, int y)
        {
            this.inDrag = false;
            base.OnMouseDragBegin (x, y);
        }
        #endregion OnMouseDragBegin

        #region OnMouseDragEnd
        /// <summary>
        /// Called when a drag-and-drop is ended.
        /// </summary>
        /// <param name="cancel">True if the drag is being aborted; otherwise, false.</param>
        protected override void OnMouseDragEnd(bool cancel)
        {
            this.inDrag = false;
            base.OnMouseDragEnd (cancel);
        }
        #endregion OnMouseDragEnd

        #region OnMouseDragMove
        /// <summary>
        /// Called as the mouse is dragged during a drag-and-drop operation.
        /// </summary>
        /// <param name="x">The x-coordinate of the drag operation.</param>
        /// <param name="y">The y-coordinate of the drag operation</param>
        protected override void OnMouseDragMove(int x, int y)
        {
            if ( this.inDrag )
            {
                UltraControlBase ctl = this.Control as UltraControlBase;
                if ( ctl != null  && !ctl.IsDisposed )
                {
                    Point pt = this.Control.PointToClient(new Point(x,y));
                    // The drag move is rebuilt as a client-coordinate mouse move, with the current
                    // buttons and a click count of 1, so elements such as scroll thumbs track the
                    // mouse.
                    MouseEventArgs e = new MouseEventArgs( Control.MouseButtons, 1, pt.X, pt.Y, 0);
                    // forward this to the control
                    ctl.ForwardMouseMove(e);
                }
            }
            base.OnMouseDragMove (x, y);
        }
        #endregion OnMouseDragMove

        #region Control Event Handlers

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            // The designer's context menu opens on a right-button release over the control,
            // converted to screen coordinates, unless a derived designer turns AllowContextMenu
            // off.
            if (((e.Button & MouseButtons.Right) == MouseButtons.Right) &&
                AllowContextMenu)
            {
                if ( this.Control.IsDisposed )
                    return;

                Point pt = new Point(e.X ,e.Y  );
                pt = this.Control.PointToScreen(pt);
                this.OnContextMenu(pt.X, pt.Y);
            }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            // Select the control to ensure mouse event is attached
            // to control instead of designer
            this.EnsureControlIsSelected();
        }

        private void Control_DoubleClick(object sender, EventArgs e)
        {
            this.OnControlDoubleClick( sender, e );
        }

        /// <summary>
        /// Called when the Control has been double clicked.
        /// </summary>
        /// <remarks>
        /// Overriding this method allows derived classes to detect when the Control has been double clicked.
        /// <para>The default implementation performs the designer's default action unless a button or scroll bar element was clicked.</para>
        /// </remarks>
        protected virtual void OnControlDoubleClick(object sender, EventArgs e)
        {
	        IUltraControlElement control = this.Control as IUltraControlElement;
	        if ( control != null )
	        {
		        UIElement element = control.MainUIElement;
		        if ( element != null )
		        {
			        Point pt = Control.MousePosition;
			        pt = this.Control.PointToClient( pt );
					
			        element = element.ElementFromPoint( pt );

					if ( element != null && element.Enabled )
					{
						// Double-clicking a button or scroll bar, or anything inside one, is
						// treated as using the control, not as a request for the default action. A
						// disabled element, or a point over no element, still runs the default
						// action.
						while ( element != null )
						{
							if ( element is ButtonUIElementBase ||
								 element is ScrollBarUIElement )
								return;

							element = element.Parent;
						}
					}
		        }
	        }
            
            DoDefaultAction();
        }
        
        #endregion Control Event Handlers

        #region Initialize
        /// <summary>
        /// Called by the designer host to initialize the designer with the component.
        /// </summary>
        /// <param name="component">The component to associate with this designer.</param>
        public override void Initialize(IComponent component)
        {
            // The handler delegates are created once and kept, so Dispose can detach the same
            // instances.
            if ( component is UltraControlBase )
            {
                UltraControlBase control = (UltraControlBase)component;

                if ( this.mouseUpEventHandler == null )
                    this.mouseUpEventHandler = new MouseEventHandler(this.Control_MouseUp);

                control.MouseUp += this.mouseUpEventHandler;

                if ( this.mouseDownEventHandler == null )
                    this.mouseDownEventHandler = new MouseEventHandler(this.Control_MouseDown);

                control.MouseDown += this.mouseDownEventHandler;

                if ( this.dblClickEventHandler == null )
                    this.dblClickEventHandler = new EventHandler(Control_DoubleClick);

                control.DoubleClick += this.dblClickEventHandler;
            }

            // Control-specific hooks are attached before the base setup runs. Other component
            // types get only the base behavior.
            base.Initialize (component);
        }
        #endregion Initialize

        #region Dispose
        /// <summary>
        /// Releases the resources used by the designer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The unhooks are guarded with null checks, so Dispose is harmless when Initialize
            // never attached anything.
            if ( this.Control is UltraControlBase )
            {
                UltraControlBase control = (UltraControlBase)this.Control;

                if ( this.mouseUpEventHandler != null )
                    control.MouseUp -= this.mouseUpEventHandler;

                if ( this.mouseDownEventHandler != null )
                    control.MouseDown -= this.mouseDownEventHandler;

                if ( this.dblClickEventHandler != null )
                    control.DoubleClick -= this.dblClickEventHandler;
            }

            base.Dispose(disposing);
        }
        #endregion Dispose
        #endregion Base class overrides

		#region Private Methods
		
		private void EnsureControlIsSelected()
		{
			ISelectionService selserv = (ISelectionService)this.GetService(typeof(ISelectionService));
			if ( selserv == null  )
				return;
		
			object[] objs = new object[]{ this.Control };
			// Replace makes the clicked control the only selected component.
			selserv.SetSelectedComponents( objs, SelectionTypes.Replace );
		}

		#endregion Private Methods

		#region Properties
		/// <summary>
		/// Indicates if the UltraControlBase instance should be able to fire NotifyDesignEnvironmentOfChange().
		/// </summary>
		protected bool DesignerChangeNotificationsDisabled
		{
			get 
			{ 
				UltraControlBase control = this.Control as UltraControlBase;

				// With no UltraControlBase attached, this reports disabled and the setter does
				// nothing.
				if (control == null)
					return true; 

				return control.DesignerChangeNotificationsDisabled;
			}
			set 
			{ 
				UltraControlBase control = this.Control as UltraControlBase;
				if (control != null)
					control.DesignerChangeNotificationsDisabled = value;

			}
		}
		#endregion Properties
    }
}
