using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics;
using Infragistics.Shared;

using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// A <see cref="UIElement"/> that is used to display and edit text using
    /// a mask.
    /// </summary>
	public class MaskedEditUIElement : UIElement
	{
		#region Private Variables

		private EditAreaUIElement					editAreaUIElement;
        private bool                                hasCapture = false;
        private System.Drawing.Point                lastMouseDownPoint = System.Drawing.Point.Empty;
        
		#endregion Private Variables

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskedEditUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public MaskedEditUIElement( UIElement parent ) : base( parent )
        {
        }

		#endregion Constructor

        #region MaskedEditEmbeddableElement

        /// <summary>
        /// Walks up the element tree on every access and is null when this element is not under an
        /// EditorWithMaskEmbeddableUIElement.
        /// </summary>
        internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
        {
            get
            {
                return (EditorWithMaskEmbeddableUIElement)
                    this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
            }
        }

        #endregion MaskedEditEmbeddableElement

        #region EditorElement

        /// <summary>
        /// Finds the ancestor whose type matches the editor's embeddable element type. It throws
        /// NullReferenceException if MaskedEditEmbeddableElement is null, and it is null when no
        /// ancestor of that type exists.
        /// </summary>
        internal EmbeddableUIElementBase EditorElement
        {
            get
            {
                Type type = this.MaskedEditEmbeddableElement.Editor.GetEmbeddableElementType();

                EmbeddableUIElementBase uie =
                    this.MaskedEditEmbeddableElement.GetAncestor(type) as EmbeddableUIElementBase;

                return uie;
            }
        }

        #endregion EditorElement

        #region MaskedEdit

        internal EditorWithMask MaskedEdit
        {
            get
            {
                return (EditorWithMask)this.GetContext( typeof(EditorWithMask), true );
            }
        }

        #endregion MaskedEdit

        #region MaskInfo

        /// <summary>
        /// Returns null instead of throwing when there is no embeddable ancestor. This lets callers
        /// test for null before using the mask.
        /// </summary>
        internal MaskInfo MaskInfo
        {
            get
            {
                if (null != this.MaskedEditEmbeddableElement)
                    return this.MaskedEditEmbeddableElement.MaskInfo;

                return null;
            }
        }

        #endregion MaskInfo

        #region EditInfo

        /// <summary>
        /// Unlike MaskInfo, this has no null check and throws when there is no embeddable ancestor.
        /// </summary>
        internal EditInfo EditInfo
        {
            get
            {
                return this.MaskedEditEmbeddableElement.EditInfo;
            }
        }

        #endregion EditInfo

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance structure. Used to set the non-default values
        /// and specify the properties that need to be resolved.
        /// </summary>
        /// <param name="appData">The structure to be initialized.</param>
        /// <param name="requestedProps">The properties to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            EmbeddableUIElementBase editorElement = this.EditorElement;

            // Tooltips use the system info colours. The colour and FontSizeDelta flags are then
            // cleared so the editor's own resolution cannot override them.
            if (   editorElement != null 
                && editorElement.IsToolTip )
            {
                if ( AppearancePropFlags.BackColor == (requestedProps & AppearancePropFlags.BackColor) )
                    appData.BackColor = System.Drawing.SystemColors.Info;

                if ( AppearancePropFlags.ForeColor == (requestedProps & AppearancePropFlags.ForeColor) )
                    appData.ForeColor = System.Drawing.SystemColors.InfoText;

                requestedProps &= ~AppearancePropFlags.BackColor;
                requestedProps &= ~AppearancePropFlags.ForeColor;

                // don't let this flag go any further
                requestedProps &= ~AppearancePropFlags.FontSizeDelta;
            }
            // Any properties still requested fall through to the editor's normal appearance
            // resolution.
            this.MaskedEdit.ResolveAppearance( ref appData, ref requestedProps, 
                this.MaskedEditEmbeddableElement);
        }

        #endregion InitAppearance

        #region BorderStyle (override)

        /// <summary>
        /// Returns the <see cref="UIElementBorderStyle"/>
        /// to use when drawing this element.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>BorderStyle</b> will be combined during drawing
        /// with the value of the <see cref="UltraWinEditors.EmbeddableEditorBase.BorderStyle"/>
        /// property to determine the appearance of the border for the element.</p>
        /// </remarks>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }

        #endregion BorderStyle (override)

        #region PositionChildElements (override)

        /// <summary>
        /// Positions any child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            MaskInfo maskInfo = this.MaskInfo;

            // With no mask or no sections there is nothing to lay out, so any stale children are
            // removed.
            if ( maskInfo == null || maskInfo.Sections == null || maskInfo.Sections.Count < 1 )
            {
                this.ChildElements.Clear();
                return;
            }

            AppearanceData appData;
            AppearancePropFlags	flags;

            // taking padding into account
            Rectangle	padding_inflated_rect = this.RectInsideBorders;
            // Inflating with negative padding shrinks the rectangle on every side. For example, a
            // width of 100 with a padding width of 3 gives 94.
            padding_inflated_rect.Inflate( -maskInfo.Padding.Width, -maskInfo.Padding.Height );

            bool useNullText = maskInfo.ShouldDisplayAsNullText();

            // When the field is not being edited, it is drawn as a single text element if literals
            // and prompts look the same as the base appearance. Otherwise it falls through to the
            // edit area, which draws each character.
            if ( maskInfo.IsBeingEdited == false || useNullText )
            {
                if ( useNullText == false )
                {
                    appData = new AppearanceData();
                    flags = AppearancePropFlags.AllRender;
            
                    maskInfo.ResolveMaskLiteralsAppearance( ref appData, ref flags );
                    bool useOriginalAppearance = false;
                    // If resolving with the full flag set leaves any flag unresolved, the literals
                    // carry an appearance of their own and must be drawn separately.
                    if ( flags != AppearancePropFlags.AllRender )
                        useOriginalAppearance = true;
            
                    // IF there is no difference in appearance between mask literal and prompt, then
                    // just use DisplayText and draw it as one string
                    if ( useOriginalAppearance == false )
                    {
                        appData = new AppearanceData();
                        flags = AppearancePropFlags.AllRender;
                        maskInfo.ResolvePromptCharAppearance( ref appData, ref flags );
                        if ( flags != AppearancePropFlags.AllRender )
                            useOriginalAppearance = true;
                    }

                    if ( useOriginalAppearance == false )
                        useNullText = true;
                }


                if ( useNullText == true )
                {
                    // Reuses the existing text element so it is not recreated on every layout
                    // pass.
                    TextUIElement textUI = (TextUIElement)
                        UIElement.ExtractExistingElement( this.ChildElements, 
                                                          typeof(TextUIElement), true );

                    this.ChildElements.Clear();

                    if ( textUI == null )
                        textUI = new TextUIElement( this, maskInfo.GetDisplayText() );
                    else
                        textUI.Text = maskInfo.GetDisplayText();

                    textUI.Rect = padding_inflated_rect;
                    this.ChildElements.Add( textUI);

                    return;
                }
            }

            this.ChildElements.Clear();

            if ( this.editAreaUIElement == null )
                this.editAreaUIElement = new EditAreaUIElement( this );

            Size editAreaSize = this.editAreaUIElement.CalcSize();

            // taking padding into account
            Rectangle editarearect = padding_inflated_rect;
            
            editarearect.Width = editAreaSize.Width;
            // Clamped so the edit area is never taller than the padded region. Its width is not
            // clamped, so it can extend past the right edge, where it is clipped and scrolled by
            // the offset.
            editarearect.Height = Math.Min( editAreaSize.Height, padding_inflated_rect.Height );

            // vertically align the edit area
            appData = new AppearanceData();
            flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
            this.MaskInfo.ResolveAppearance( ref appData, ref flags );

            switch (appData.TextVAlign)
            {
                case VAlign.Middle:
                    editarearect.Y = padding_inflated_rect.Top +
                        (padding_inflated_rect.Height - editarearect.Height)/2;
                    break;
                case VAlign.Bottom:
                    // Bottom alignment lifts the area by up to 2 pixels, but never above the top
                    // of the padded region.
                    editarearect.Y = padding_inflated_rect.Bottom
                        - editarearect.Height;
					
                    // shift up by at most 2 pixels
                    editarearect.Y -= Math.Min(2,editarearect.Y - padding_inflated_rect.Y );
                    break;
                case VAlign.Default:
                default:
                    editarearect.Y = padding_inflated_rect.Top;
                    break;
            }

            // use the cached offset of the edit area
            //
            int offset = 0;

            if (this.MaskedEditEmbeddableElement != null && this.MaskedEditEmbeddableElement.EditInfo != null)
            {
                EditInfo info = this.EditInfo;
                // A negative cached offset means the text has been scrolled left. It is reduced so
                // the text's right end stays within 5 pixels of the padded right edge. For
                // example, if editarearect.Right is 150, the padded Right is 120 and the offset is
                // -60, the offset becomes -35.
                offset = info.editAreaElementOffset;

                // make sure the end of the text remains visible
                //
                if (offset < 0 && editarearect.Right + offset < padding_inflated_rect.Right - 5)
                    offset = Math.Min(0, padding_inflated_rect.Right - 5 - editarearect.Right);
            }

            // horizontally align text
            //
            if (offset == 0 && editarearect.Width < padding_inflated_rect.Width)
            {
                switch (appData.TextHAlign)
                {
                    case HAlign.Center:
                        offset = (padding_inflated_rect.Width - editarearect.Width) / 2;
                        break;

                    case HAlign.Right:
                        offset = padding_inflated_rect.Width - editarearect.Width - 5;
                        break;
                }
            }

            editarearect.Offset(offset, 0);

            this.editAreaUIElement.Rect = editarearect;

            this.ChildElements.Add( this.editAreaUIElement );
        }
		#endregion PositionChildElements (override)
        
		#region ClipChildren

        /// <summary>
        /// Gets a value determining if child elements should be 
        /// clipped to the ClipRect property when drawn.
        /// </summary>
        /// <returns>Hardcoded to <b>true</b>.</returns>
        /// <remarks>
        /// <p class="body">This will cause the drawing routines
        /// to clip any child elements when drawn. Consequently,
        /// child elements will not appear outside the boundaries
        /// of the area defined by the <see cref="UIElement.ClipRect"/>
        /// property.</p>
        /// </remarks>
		protected override bool ClipChildren 
		{
			get
			{
				return true;
			}
		}

        #endregion ClipChildren

		#region ClipRectChildren

        /// <summary>
        /// Gets the bounding <see cref="Rectangle"/> used to clip
        /// draw child elements when the <see cref="UIElement.ClipChildren"/> 
        /// is <b>True</b>.
        /// </summary>
		protected override Rectangle ClipRectChildren
		{
			get
			{
                // taking padding into account
                Rectangle inflatedRect = this.RectInsideBorders;
                // Uses the same padding shrink as PositionChildElements, so the children are
                // clipped to the area they were laid out in.
                inflatedRect.Inflate( -this.MaskInfo.Padding.Width, -this.MaskInfo.Padding.Height );
				return inflatedRect;
			}
		}

        #endregion ClipRectChildren

        #region InternalClipRectChildren

        /// <summary>
        /// Internal access for the protected <see cref="UIElement.ClipRectChildren"/> property.
        /// </summary>
        internal Rectangle InternalClipRectChildren
        {
            get
            {
                return this.ClipRectChildren;
            }
        }

        #endregion InternalClipRectChildren
        
        #region Cursor (override)
		/// <summary>
		/// Gets the <see cref="Cursor"/> to use when the mouse is over this element.
		/// </summary>
        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                EditorWithMaskEmbeddableUIElement maskedEditElement = this.MaskedEditEmbeddableElement;
                if (null != maskedEditElement && null != maskedEditElement.MaskInfo)
                {
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.Cursor;

                    maskedEditElement.MaskInfo.ResolveAppearance(ref appData, ref flags);
    				
                    if (null != appData.Cursor)
                        return appData.Cursor;
                }

                // Only use the I-beam if the element being edited is the element for this
                // editor. Otherwise another element's cursor could be affected.
                bool useIBeam = false;
                // The I-beam is shown only when this element sits under the element being edited,
                // so another element's cursor is left alone.
                EmbeddableUIElementBase elementBeingEdited = this.MaskedEdit != null ? this.MaskedEdit.ElementBeingEdited : null;

                if (elementBeingEdited != null && !elementBeingEdited.IsToolTip)
                    useIBeam = elementBeingEdited == this.GetAncestor(elementBeingEdited.GetType());

                if (useIBeam)
                    return Cursors.IBeam;
                else
                    return base.Cursor;
            }
        }

        #endregion Cursor (override)
        
		#region DrawBackColor (override)

        /// <summary>
        /// Draws the top layer of the backcolor.
        /// </summary>
        /// <param name="drawParams">Contains the parameters used for drawing.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// do nothing, let background draw the back color
		}

		#endregion DrawBackColor (override)
		
		#region DrawForeground (override)

        /// <summary>
        /// Draws the foreground of the element.
        /// </summary>
        /// <param name="drawParams">Contains the parameters used for drawing.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// do nothing, the parent will take care of this in most cases
		}

		#endregion DrawForeground (override)
        
		#region OnMouseDown (override)

        /// <summary>
        /// Handles Left, Middle and RightMouseDown messages sets up some variables to be ready for the MouseMove. Also sets the focus to the appropriate control if the mouse is not on a UIElement that is giving focus to another control.
        /// </summary>
        /// <param name="e">Information about the MouseEvent must inherit from MouseEventArgs</param>
        /// <param name="adjustableArea">Identifies it if the UIELement being checked has a resizing</param>
        /// <param name="captureMouseForElement">The UIElement that is to receive mouse input</param>
        /// <returns>True if the Mouse down action was successful</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Don't handle the mouse down if the element being edited is not the element
            // for this editor - otherwise editors that haven't had their edit element
            // fully initialized will end up blindly entering into edit mode on mouse 
            // down events.
            //
            if ( null == this.MaskInfo || !this.MaskedEdit.IsInEditMode 
                || null == this.MaskedEdit.ElementBeingEdited 
                || this.MaskedEdit.ElementBeingEdited != this.EditorElement )
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Give focus to the owning control only if the masked edit element
            // is being edited.
            //
            try
            {
                // If the masked edit control's assembly is signed using the same key pair, 
                // then we can assert for all windows permissions temporarily because we are 
                // not going to pass this UIElement to a user, in spite of this UIElement 
                // being public.
                //
                if ( Shared.DisposableObject.HasSamePublicKey( this.MaskedEdit.GetType( ) ) )
                {
                    // The assert is made only when the editor shares this assembly's public key.
                    // It is reverted after the focus call, but if an exception is thrown first the
                    // catch block skips the revert.
                    UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
                    perm.Assert( );
                }

                // Checked again because the checks before the try block may no longer hold by this
                // point.
                if ( null != this.MaskInfo && this.MaskedEdit.IsInEditMode 
                    && this.MaskedEdit.ElementBeingEdited == this.EditorElement )
                {
                    System.Windows.Forms.Control ctrl = this.MaskInfo.Owner.GetControl(this.MaskInfo.OwnerContext);

                    if (null != ctrl)
                    {
                        // If we are getting some focus change in response to the mouse down message,
                        // then don't change the start mask position. This applies to how XP does 
                        // text selection.
                        //
                        this.MaskedEdit.InternalInMouseDownGivingFocusToControl = true;
                        try
                        {
                            ctrl.Focus( );
                        }
                        finally
                        {
                            this.MaskedEdit.InternalInMouseDownGivingFocusToControl = false;
                        }
                    }
                }

                CodeAccessPermission.RevertAssert( );
            }
            catch ( Exception x )
            {
                // A failure to take focus is only traced, and mouse handling goes on.
                Trace.WriteLine(x, TraceCategory.DoesNotTakeFocus, System.Diagnostics.TraceLevel.Info);
            }


            // IF the MaskedEditUIElement in question is not current being edited, then exit out
            if (   null == this.MaskInfo  
                || this.MaskedEdit.IsInEditMode  == false
                || this.MaskedEdit.ElementBeingEdited == null 
                || this.MaskedEdit.ElementBeingEdited != this.EditorElement )
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // The right mouse button shows the context menu; return false since
            // nothing more is done with the event here.
            if (MouseButtons.Right == e.Button)
            {
                this.MaskedEdit.ShowContextMenu(new Point( e.X, e.Y));

                return false;
            }

            // Claims the mouse capture so that later move and up events are routed to this
            // element.
            captureMouseForElement = this;

            // hold mouse "capture"
            this.hasCapture = true;

            // save the mouse down point for mouse move checking
            this.lastMouseDownPoint = new Point( e.X, e.Y );

            if ( null != this.EditInfo )
                this.EditInfo.MaskedEditUIElementClicked( new System.Drawing.Point( e.X, e.Y ) );

            return true;
        }

        #endregion OnMouseDown (override)

        #region OnDoubleClick (override)

		/// <summary>
        /// Implements the double click processing.
		/// </summary>
        /// <param name="adjustableArea">A <see cref="Boolean"/> indicating whether or not the area is adjustable</param>
        protected internal override void OnDoubleClick( bool adjustableArea )
        {
            if ( null != this.EditInfo )
                this.EditInfo.SelectAll();
			else
                base.OnDoubleClick( adjustableArea );
        }

        #endregion OnDoubleClick (override)

        #region OnMouseMove (override)

        /// <summary>
        /// Move the edit window if appropriate, add to selection if user is selecting text or resize the scroll region.
        /// </summary>
        /// <remarks>
        /// <p class="body">If no drag operations are in process then the base class is called.</p>
        /// </remarks>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data</param>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // handle  text selection or scrolling
            if( this.hasCapture == true )
            {
				// Ignore a tiny mouse drag because a slight movement of the mouse
				// between mouse down and up is common, and it's very
				// confusing if text is selected as a result of this
				//
                const int	minDragDistance = 4;
                // Only horizontal movement counts toward the drag threshold. Once the threshold is
                // passed, the point is cleared so every later move drags. The point is also Empty
                // when the press was at (0,0), and in that case the threshold is skipped.
                if (    Point.Empty != this.lastMouseDownPoint
                    &&  Math.Abs(e.X - this.lastMouseDownPoint.X) < minDragDistance  )
                {
                    base.OnMouseMove(e);
                    return;
                }
                else
                    this.lastMouseDownPoint = Point.Empty;

                if ( null != this.EditInfo )
                    this.EditInfo.MouseDragged( new System.Drawing.Point( e.X, e.Y ) );

                return;
            }
			
            base.OnMouseMove( e );
        }

        #endregion OnMouseMove (override)
        
        #region OnMouseUp (override)
		/// <summary>
		/// Releases the mouse capture
		/// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data</param>
        /// <returns>The value returned by the base implementation.</returns>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // release mouse "capture"
            this.hasCapture = false;
            this.lastMouseDownPoint = System.Drawing.Point.Empty;

            // The base handler runs before the edit info is told about the release.
            bool retVal = base.OnMouseUp( e);

            if ( null != this.EditInfo )
                this.EditInfo.MaskedEditUIElementMouseUp( new System.Drawing.Point( e.X, e.Y ) );

            return retVal;
        }
        #endregion OnMouseUp (override)
        
        #region OnCaptureAborted (override)

        /// <summary>
        /// Invoked when a element that has had a mouse capture was notified that it lost it.
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
            // Only the flag is reset. lastMouseDownPoint keeps its value until the next mouse up.
            this.hasCapture = false;
        }

        #endregion OnCaptureAborted (override)
        
    }
}
