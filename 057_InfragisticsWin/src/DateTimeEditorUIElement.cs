#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.Design;
using System.Drawing.Drawing2D;
using Infragistics.Shared.Serialization;
#endregion Using directives 

namespace Infragistics.Win
{
	/// <summary>
	/// The DateTimeEditorUIElement class is the embeddable user interface element of a date/time editor.
	/// </summary>
	public class DateTimeEditorUIElement : EmbeddableUIElementBase, ISupportsActiveBorders
	{
		/// <summary>
		/// Padding, in pixels, kept between child elements; PositionChildElements shadows it with a
		/// local value chosen per display style.
		/// </summary>
		internal const int interElementPadding = 1;

		private DateTimeEditor			dateTimeEditor;
		private bool					mouseOver;
		private EmbeddableMouseDownEventHandler editorWithMaskMouseDownHandler;
		/// <summary>
		/// Set only while PositionChildElements runs, so that OnBeforeDraw does not dirty the child
		/// elements that are being laid out.
		/// </summary>
		private bool					inPositionChildElements;
        
		/// <summary>
		/// Creates a new instance of an embeddable user interface element.
		/// </summary>
		/// <param name="parentElement">The element that contains this element</param>
		/// <param name="owner">The owner of this element and the appearance properties</param>
		/// <param name="editor">The editor that this element belongs to</param>
		/// <param name="ownerContext">An optional context parameter used by the owner when resolving an appearance for this element.</param>
		/// <param name="includeEditElements">Determines whether this element and its child elements should include edit elements, such as buttons.</param>
		/// <param name="reserveSpaceForEditElements">
		/// True to indicate the element should reserve space for edit elements even if it doesn't display any.</param>
		/// <param name="drawOuterBorders">True to indicate the element should draw outer border when applicable; otherwise, false.</param>
		///   <param name="isToolTip">If true, then the element has a fixed behavior, appearance, etc.</param>
		/// <remarks>
		/// <para class="body">This class represents a user interface element for an embeddable editor.</para>
		/// </remarks>
		public DateTimeEditorUIElement( UIElement				parentElement,   
			EmbeddableEditorOwnerBase	owner, 
			EmbeddableEditorBase			editor,
			object							ownerContext, 
			bool							includeEditElements,
			bool							reserveSpaceForEditElements,
			bool							drawOuterBorders,
            bool                            isToolTip ) :
			base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
			// Use the editor so the element remains valid.
			this.dateTimeEditor = editor as DateTimeEditor;
		}		
		
		/// <summary>
		/// Used by the element to resolve its appearance 
		/// </summary>
		/// <param name="appearance">The appearance object to update with property settings.</param>
		/// <param name="requestedPropFlags">Flags specifying which properties should be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Tooltips always use the system info colors; the flags are cleared afterwards so the
			// owner cannot override them.
			if ( this.IsToolTip )
			{
				if ( (AppearancePropFlags.BackColor & requestedPropFlags) == AppearancePropFlags.BackColor )
					appearance.BackColor = SystemColors.Info;

				if ( (AppearancePropFlags.ForeColor & requestedPropFlags) == AppearancePropFlags.ForeColor )
					appearance.ForeColor = SystemColors.InfoText;

				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
				requestedPropFlags &= ~AppearancePropFlags.ImageBackground;
			}

			// Office styles pick their own border color, and the flag is cleared so the owner's
			// resolution leaves it unchanged.
			if ( this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
				this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				if ( this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003 )
					appearance.BorderColor = Office2003Colors.ToolBorder;
				else
					appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;

				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}

			// Whatever flags are still set after the steps above are resolved by the owner.
			this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, this.IsHotTracking );
		}

		/// <summary>
		/// Performs layout of child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			try
			{
				this.inPositionChildElements = true;

				// The old children are kept so the mask and drop-down elements can be reused from
				// them rather than rebuilt with fresh state.
				UIElementsCollection oldChildElements = this.childElementsCollection;
				DateTimeEditor editor = this.Editor as DateTimeEditor;
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Clear the child element that are here for the owner. In general we should attempt to retain 
				// these child elements so that they don't create and lose state for little reason. This 
				// would failed if the element was scrolling and those elements scrolled, for example.
				if ( this.childElementsCollection != null )
					this.childElementsCollection = null;

				// Runs before the mask element is created or reinitialized, which lets the spin
				// button style be current when that element reads it.
				editor.UpdateEditorWithMaskSpinButtonDisplayStyle(this);

				// Reuse an existing mask element if there is one; otherwise create a new one.
				EditorWithMaskEmbeddableUIElement maskedEditElement = (EditorWithMaskEmbeddableUIElement)UIElement.ExtractExistingElement(
					oldChildElements, typeof(EditorWithMaskEmbeddableUIElement), true);

				if ( maskedEditElement == null )
				{
					maskedEditElement = new EditorWithMaskEmbeddableUIElement(this, this.Owner, this.Editor, this.OwnerContext,
						this.IncludeEditElements && this.ShouldDisplaySpinButtons,
						this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip);

					this.editorWithMaskMouseDownHandler = new EmbeddableMouseDownEventHandler(this.OnEditorWithMaskMouseDown);
					maskedEditElement.MouseDown += this.editorWithMaskMouseDownHandler;
				}
				else
				{
					// The handler is removed before it is added again, so a reused element never
					// receives two subscriptions.
					maskedEditElement.MouseDown -= this.editorWithMaskMouseDownHandler;

					maskedEditElement.Initialize( this.Owner, this.Editor, this.OwnerContext,
						this.IncludeEditElements && this.ShouldDisplaySpinButtons,
						this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip);

					this.editorWithMaskMouseDownHandler = new EmbeddableMouseDownEventHandler(this.OnEditorWithMaskMouseDown);
					maskedEditElement.MouseDown += this.editorWithMaskMouseDownHandler;
				}

				// Padding per style: Office2000 uses 2, OfficeXP and Office2003 use 1, and Default
				// uses 0 because it lays out inside ClientRect instead.
				int interElementPadding = 0;

				if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
					interElementPadding = 2;
				else if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
					displayStyle == EmbeddableElementDisplayStyle.Office2003)
					interElementPadding = 1;

				int dropDownButtonWidth = 0;
				
				// Look deeper amongs our child elements for the button since the mask element
				// may now actually have the buttons embedded within it (so that the border of
				// the editor wraps the buttons as well).
				//
				if (this.IncludeEditElements && this.ShouldDisplayDropDownButton)
				{
					// The search is deep because the button may sit inside the mask element
					// instead of being a direct child.
					DateTimeEditorDropDownButtonUIElement dropDownElement = 
						(DateTimeEditorDropDownButtonUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(DateTimeEditorDropDownButtonUIElement), true);

					if (null == dropDownElement)
						dropDownElement = new DateTimeEditorDropDownButtonUIElement( this );

					dropDownButtonWidth = dropDownElement.ButtonWidth;

					// Default style lays out within ClientRect, which is inside the borders; the
					// other styles use Rect inset by the padding on every side.
					if (displayStyle == EmbeddableElementDisplayStyle.Default)
					{
						int left = this.ClientRect.Right - dropDownButtonWidth;
										
						if (editor.DropDownButtonAlignment == ButtonAlignment.Left)
							left = this.ClientRect.Left;

						dropDownElement.Rect = new Rectangle(left, this.ClientRect.Top, dropDownButtonWidth, this.ClientRect.Height);
					}
					else
					{
						// Example: with Rect 0..100, a button width of 16 and padding 1, left =
						// 100 - 16 - 1 = 83.
						int left = (this.Rect.Right - dropDownButtonWidth) - interElementPadding;

						if (editor.DropDownButtonAlignment == ButtonAlignment.Left)
							left = this.Rect.Left + interElementPadding;

						dropDownElement.Rect = new Rectangle(left, this.Rect.Top + interElementPadding, 
							dropDownButtonWidth, this.Rect.Height - (interElementPadding * 2));
					}
				
					if(null != dropDownElement)
						this.ChildElements.Add(dropDownElement);
				}

				// The mask element gives up this width on the button's side; it stays 0 whenever
				// no button was measured.
				int offsetAmount = 0;

				// This could be true even if we have no button
				// because we're supposed to still reserve the space.
				//
				if (this.IncludeEditElements && this.ShouldDisplayDropDownButton ||
					this.ReserveSpaceForEditElements)
					offsetAmount = dropDownButtonWidth;

				// A 2 pixel text indent, removed for tooltips and when spin buttons sit on the
				// left in Default style.
				int maskElementLeftPadding = 2;

				if (this.IsToolTip)
					maskElementLeftPadding = 0;
			
				if (displayStyle == EmbeddableElementDisplayStyle.Default)
				{
					if (this.ShouldDisplaySpinButtons && editor.SpinButtonAlignment == ButtonAlignment.Left)
						maskElementLeftPadding = 0;

					int left = (this.ClientRect.Left + maskElementLeftPadding);
									
					if (editor.DropDownButtonAlignment == ButtonAlignment.Left)
						left += offsetAmount;

					// Example: ClientRect width 100, offset 16, left padding 2, padding 0 gives a
					// mask width of 100 - 18 - 0 = 82.
					maskedEditElement.Rect = new Rectangle(left, this.ClientRect.Top, 
						(this.ClientRect.Width - (offsetAmount + maskElementLeftPadding)) - interElementPadding, 
						this.ClientRect.Height);
				}
				else
				{
					int left = this.Rect.Left + maskElementLeftPadding;

					if (editor.DropDownButtonAlignment == ButtonAlignment.Left)
						left += offsetAmount;

					maskedEditElement.Rect = new Rectangle(left, 
						this.Rect.Top + interElementPadding, 
						(this.Rect.Width - (offsetAmount + maskElementLeftPadding)) - interElementPadding, 
						this.Rect.Height - (interElementPadding * 2));
				}

				// Create and add the main embeddable UI element
				this.ChildElements.Add(maskedEditElement);
			}
			finally
			{
				// Cleared in finally so an exception during layout does not leave OnBeforeDraw
				// skipping the dirtying for good.
				this.inPositionChildElements = false;
			}
		}

		/// <summary>
		/// OnMouseEnter shows the button only on hover, but always in design mode or edit mode; a
		/// non-DateTimeEditor editor gets no button.
		/// </summary>
		internal bool ShouldDisplayDropDownButton
		{
			get
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;

				if ( editor == null )
					return false;

				if ( editor.DropDownButtonDisplayStyle == ButtonDisplayStyle.Always )
					return true;

				if ( editor.DropDownButtonDisplayStyle == ButtonDisplayStyle.Never )
					return false;

				if ( editor.DropDownButtonDisplayStyle == ButtonDisplayStyle.OnMouseEnter )
				{
					if ( this.Owner.DesignMode || editor.IsInEditMode )
						return true;
					else
						return this.IsMouseOver;
				}

				return false;
			}
		}

		/// <summary>
		/// Follows the same rules as ShouldDisplayDropDownButton, applied to the spin button
		/// display style.
		/// </summary>
		internal bool ShouldDisplaySpinButtons
		{
			get
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;

				if ( editor == null )
					return false;

				if ( editor.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.Always )
					return true;

				if ( editor.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.Never )
					return false;

				if ( editor.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.OnMouseEnter )
				{
					if ( this.Owner.DesignMode || editor.IsInEditMode )
						return true;
					else
						return this.IsMouseOver;
				}

				return false;
			}
		}

		/// <summary>
		/// Invoked before drawing the element. 
		/// </summary>
		protected override void OnBeforeDraw()
		{
			// We shouldn't be marking the child element as dirty so often since
			// it causes them to be recreated anytime the parent is positioned,
			// so we only do so if not in position child elements.
			//
			if (!this.inPositionChildElements)
				this.DirtyChildElements(false);

			base.OnBeforeDraw();
		}

		/// <summary>
		/// A left click in the mask area puts the editor into edit mode when it is not already in
		/// it.
		/// </summary>
		private void OnEditorWithMaskMouseDown( object sender, EmbeddableMouseDownEventArgs e )
		{
			if ( e.MouseArgs.Button == MouseButtons.Left )
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;

				if ( ! editor.IsInEditMode )
					editor.EnterEditMode( this );
			}
		}
		#region ISupportsActiveBorders Members

		EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
		{
			get
			{
				return this.DisplayStyle;
			}
		}

		bool ISupportsActiveBorders.IsMouseOver
		{
			get
			{
				return this.IsMouseOver;
			}
		}

		Color ISupportsActiveBorders.BackColor
		{
			get
			{
				return this.GetBackColor();
			}
		}

		/// <summary>
		/// The editor's default button appearance is used only when the owner did not resolve one.
		/// </summary>
		void ISupportsActiveBorders.ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			if ( this.Owner.ResolveAppearance( this.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking) == false )
				this.dateTimeEditor.ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
		}

		#endregion

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}

		internal bool IsMouseOver
		{
			get { return this.mouseOver; }
		}

		/// <summary>
		/// Goes through InitAppearance, so tooltip and owner rules apply here as well.
		/// </summary>
		internal Color GetBackColor( )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;

			this.InitAppearance(ref appData, ref flags );

			return appData.BackColor;
		}

		internal Color GetForeColor( )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.ForeColor;

			this.InitAppearance(ref appData, ref flags );

			return appData.ForeColor;
		}

		/// <summary>
		/// The inner area for each style: Default uses RectInsideBorders, OfficeXP and Office2003
		/// are inset 1 pixel, Office2000 is inset 2, and any other style keeps the full Rect.
		/// </summary>
		internal Rectangle ClientRect
		{
			get
			{
				EmbeddableElementDisplayStyle style = this.DisplayStyle;
				if ( style == EmbeddableElementDisplayStyle.Default )
				{
					return this.RectInsideBorders;
				}
				Rectangle rect = this.Rect;
				if ( style == EmbeddableElementDisplayStyle.OfficeXP ||
					style == EmbeddableElementDisplayStyle.Office2003 )
					rect.Inflate( -1, -1 );
				else if ( style == EmbeddableElementDisplayStyle.Office2000 )
					rect.Inflate( -2, -2 );
				return rect;
			}
		}

		/// <summary>
		/// Invoked when the mouse enters the element. 
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// Set before the children are dirtied, since button visibility on hover reads
			// IsMouseOver during the next layout.
			this.mouseOver = true;

			base.OnMouseEnter();

			// The children are dirtied so that OnMouseEnter buttons appear or disappear.
			this.DirtyChildElements();
		}

		/// <summary>
		/// Invoked when the mouse leaves the element. 
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;

			base.OnMouseLeave();

			this.DirtyChildElements();
		}

		/// <summary>
		/// Gets or sets the border style for the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				EmbeddableElementDisplayStyle style = this.Owner.GetDisplayStyle( this.OwnerContext );
				// An explicit True or False from the owner wins over the hot-tracking and
				// edit-mode rules below; True with Default style falls through to them.
				DefaultableBoolean explicitActive = this.Owner.DrawAsActive( this.OwnerContext );

				if ( explicitActive == DefaultableBoolean.True )
				{
					if ( style == EmbeddableElementDisplayStyle.Office2000 )
						return UIElementBorderStyle.Inset;
					else if ( style == EmbeddableElementDisplayStyle.OfficeXP || 
						style == EmbeddableElementDisplayStyle.Office2003 )
						return UIElementBorderStyle.Solid;
				}
				else
				{
					if ( explicitActive == DefaultableBoolean.False )
						return UIElementBorderStyle.None;
				}
                
				bool hotTracking = this.Owner.IsHotTrackingEnabled(this.OwnerContext);
				if ( style == EmbeddableElementDisplayStyle.Default )
				{
					if ( ! this.DrawOuterBorders )
						return UIElementBorderStyle.None;

					UIElementBorderStyle borderStyleResult;
					if ( this.Owner.GetBorderStyle( this.OwnerContext, out borderStyleResult ) )
						return borderStyleResult;
					else
						return UIElementBorderStyle.Inset;
				}
				else if ( style == EmbeddableElementDisplayStyle.Office2000 )
				{
					// Office styles show a border only while hot-tracked or in edit mode.
					if ( (this.mouseOver && hotTracking) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Inset;
					else 
						return UIElementBorderStyle.None;
				}
				else if ( style == EmbeddableElementDisplayStyle.OfficeXP ||
					style == EmbeddableElementDisplayStyle.Office2003 )
				{
					if ( (this.mouseOver && hotTracking) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Solid;
					else
						return UIElementBorderStyle.None;
				}

				return UIElementBorderStyle.None;
			}
			// The setter is ignored because the border style is always computed from the owner.
			set
			{
			}
		}

		/// <summary>
		/// Invoked when a mouse button is pressed.
		/// </summary>
		/// <param name="e">The mouse event arguments</param>
		/// <param name="adjustableArea">Indicates whether the mouse was over an adjustable area.</param>
		/// <param name="captureMouseForElement"> This is the mouse capture element that will be set in the out parameter if the return value is false.</param>
		/// <returns>Returns true if the this element or one if its child elements handled the mouse down action. In this case the processing for the mouse down action will stop.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// This allows tests executed in the designer to work properly.  
			// When we are in the designer enable base class behavior.
			//
			if (this.Owner != null && this.Owner.DesignMode)
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// Owner listeners are notified before any edit-mode handling takes place.
			this.RaiseMouseDownEvent( this, e, false );

			if ( e.Button == MouseButtons.Left )
			{
				DateTimeEditor editor = this.Editor as DateTimeEditor;

                // Returns true only when the editor ends up in edit mode, which stops further
                // mouse-down processing.
                if ( ! editor.IsInEditMode && this.Owner.EnterEditModeOnClick( this.OwnerContext) )
					editor.EnterEditMode( this );

				if ( ! editor.IsInEditMode )
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Gets or sets a value indicating whether the element is enabled. This value is always in sync with the Enabled property of the containing owner (e.g. editor), and can be cleared by the containing object.
		/// </summary>
		public override bool Enabled
		{
			get
			{ 
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			// Reads come from the owner, so the base value set here does not affect the getter.
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether all of the element's data is visible.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				EditorWithMaskEmbeddableUIElement editElement = 
					this.GetDescendant(typeof(EditorWithMaskEmbeddableUIElement)) as EditorWithMaskEmbeddableUIElement;

				if ( editElement == null )
					return false;

				return editElement.IsDataFullyVisible;
			}
		}

		/// <summary>
		/// Used by the element to paint a theme-able border.
		/// </summary>
		/// <param name="drawParams">Object used to draw the text</param>
		/// <returns>Flag indicating whether the element was drawn with a theme.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Themes are drawn only for a themed control in Default style with outer borders;
			// otherwise the caller draws the border itself.
			UltraControlBase control = this.Control as UltraControlBase;

			if (control == null || !control.SupportThemes)
				return false;

			if (this.DisplayStyle != EmbeddableElementDisplayStyle.Default )
				return false;

			if ( ! this.DrawOuterBorders )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				editState = ThemedEdit.EditState.ReadOnly;

			// Disabled is checked after read-only, so it wins when both apply.
			if ( ! this.Owner.IsEnabled( this.OwnerContext ) )
				editState = ThemedEdit.EditState.Disabled;

			return XPThemes.Edit.DrawEditArea( editState, ref drawParams, this.Rect, drawParams.InvalidRect );
		}
	}
}
