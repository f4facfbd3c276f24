#region Using Directives

using Infragistics.Win;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;
using Infragistics.Win.UltraWinSchedule;
using System.Windows.Forms;

#endregion Using Directives

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    /// <summary>
    /// CalendarComboEditorUIElement
    /// </summary>
    public class CalendarComboEditorUIElement : EmbeddableUIElementBase
    {
        #region fields
        private Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement dropButtonElement = null;
        private SpinButtonUIElement spinUIElement = null;
        private EditorWithTextUIElement editElement = null;
        private bool inPositionChildElements = false;
        #endregion fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarComboEditorUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="editor">The editor.</param>
        /// <param name="ownerContext">The owner context.</param>
        /// <param name="includeEditElements">if set to <c>true</c> [include edit elements].</param>
        /// <param name="reserveSpaceForEditElements">if set to <c>true</c> [reserve space for edit elements].</param>
        /// <param name="drawOuterBorders">if set to <c>true</c> [draw outer borders].</param>
        /// <param name="isToolTip">if set to <c>true</c> [is tool tip].</param>
        public CalendarComboEditorUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }
        #endregion Constructors

        #region PositionChildElements
        /// <summary>
        /// Called to position the embedded child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            try
            {
                this.inPositionChildElements = true;
                // Children are rebuilt from scratch on each layout; the flag stops OnBeforeDraw
                // from dirtying them during this pass.
                this.ChildElements.Clear();

                Rectangle rect = this.RectInsideBorders;
                
                if ( this.IncludeEditElements )
                {
                    // The drop button takes the right edge at scroll-bar width, and the text area
                    // shrinks by the same amount.
                    Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement buttonElem = this.DropDownButtonElement;
                    
                    int buttonWidth = SystemInformation.VerticalScrollBarWidth;
                    Point buttonPoint = new Point( rect.Right - buttonWidth, rect.Top );
                    buttonElem.Rect = new Rectangle( buttonPoint, new Size( buttonWidth, rect.Height ) );
                    rect.Width -= buttonWidth;

					this.ChildElements.Add(buttonElem);

                    if ( this.CalendarComboEditor.CalendarComboControl.SpinButtonsVisible )
                    {
                        SpinButtonUIElement spinElem = this.SpinElement;
                        
                        // The spin button sits just left of the drop button, with the same size.
                        buttonPoint.Offset( -buttonWidth, 0 );
                        spinElem.Rect = new Rectangle( buttonPoint, buttonElem.Rect.Size );
                        rect.Width -= buttonWidth;

						this.ChildElements.Add( spinElem );
                    }
                }
                else if ( this.ReserveSpaceForEditElements )
                {
                    // Without edit elements the same width is only reserved, so the text lines up
                    // with how it sits in edit mode.
                    int buttonSize = SystemInformation.VerticalScrollBarWidth;
                    if ( this.CalendarComboEditor.CalendarComboControl.SpinButtonsVisible )
                        buttonSize += SystemInformation.VerticalScrollBarWidth;
                    rect = new Rectangle( rect.Left, rect.Top, rect.Width - buttonSize, rect.Height );
                }

                EditorWithTextUIElement elem = this.EditElement;
                // The cached text element is reinitialized each layout because the owner or
                // context may have changed since it was created.
                this.editElement.Initialize( this.Owner, this.Editor, this.OwnerContext, true, false, false, false );
                elem.Rect = rect;

                this.ChildElements.Add(elem);
            }
            finally
            {
                this.inPositionChildElements = false;
            } 
        }
        #endregion PositionChildElements

        #region OnBeforeDraw
        /// <summary>
        /// Called just before the element is asked to draw itself.
        /// </summary>
        protected override void OnBeforeDraw()
        {
            // Child elements are marked dirty before each draw so they are laid out again, except
            // when drawing comes from within layout itself.
            if ( !this.inPositionChildElements )
                this.DirtyChildElements( false );
            
            base.OnBeforeDraw();
        }
        #endregion OnBeforeDraw

        #region InitAppearance
        /// <summary>
        /// Called to resolve the appearance of the element.
        /// </summary>
        /// <param name="appearance">AppearanceData structure that properties may be set on to effect the appearance of the element.</param>
        /// <param name="requestedProps">AppearancePropFlags which is set to determine which properties have been requested to be set on the appearance object.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, this.IsHotTracking);
        }
        #endregion InitAppearance

        #region OnMouseDown
        /// <summary>
        /// The left mouse button went down on this element. Implemented by derived classes.
        /// </summary>
        /// <param name="e">The original MouseEventArgs</param>
        /// <param name="adjustableArea">If true, the element may be resized by dragging its borders.</param>
        /// <param name="captureMouseForElement">The element that should receive mouse capture. This UIElement's parent element will be asked to adjust this element if applicable by having CaptureMouseForElement called.</param>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// MouseDown is raised first, even for a disabled owner.
			this.RaiseMouseDownEvent(this, e, false);

            if ( !this.Owner.IsEnabled(this.OwnerContext) )
                return base.OnMouseDown ( e, adjustableArea, ref captureMouseForElement );

            if (e.Button == MouseButtons.Left)
            {
				// A left click enters edit mode when the owner allows it; if edit mode still is
				// not entered, false is returned and base handling is skipped.
				if (!this.Editor.IsInEditMode && this.Owner.EnterEditModeOnClick(this.OwnerContext))
					Editor.EnterEditMode(this);

				if (!this.Editor.IsInEditMode)
					return false;
			}

            return base.OnMouseDown ( e, adjustableArea, ref captureMouseForElement );
        }
        #endregion OnMouseDown

        #region Element Properties

        internal CalendarComboEditor CalendarComboEditor
        {
            get
            {
                return this.Editor as CalendarComboEditor;
            }
        }

        internal Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement DropDownButtonElement
        {
            get
            {
                if ( this.dropButtonElement == null )
                    this.dropButtonElement = new Infragistics.Win.UltraWinSchedule.MonthViewMulti.CalendarDropDownButtonUIElement(this);
                return this.dropButtonElement;
            }
        }

        internal SpinButtonUIElement SpinElement
        {
            get
            {
                if ( this.spinUIElement == null )
                    this.spinUIElement = new SpinButtonUIElement(this, 100, 750);
                return this.spinUIElement;
            }
        }

        internal EditorWithTextUIElement EditElement
        {
            get
            {
                if ( this.editElement == null )
                    this.editElement = new EditorWithTextUIElement(this, this.Owner, this.Editor, this.OwnerContext,
                        true, false, false, false);
                return this.editElement;
            }
        }

        internal Control OwnerControl
        {
            get
            {
                return this.Owner.GetControl(this.OwnerContext);
            }
        }

        internal bool IsInEditMode
        {
            get
            {
                // True only when this element is the one being edited, not just when the shared
                // editor is in edit mode.
                return( this.Editor.IsInEditMode && this.Editor.ElementBeingEdited == this );
            }
        }

        /// <summary>
        /// Indicates if the text value of the text box element in
        /// this ComboEditorUIElement is fully visible. 
        /// </summary>
        public override bool IsDataFullyVisible
        {
            get
            {
                EditorWithTextUIElement elem = this.GetDescendant( typeof(EditorWithTextUIElement) ) as EditorWithTextUIElement;
                if ( elem == null )
                    return false;

                return elem.IsDataFullyVisible;
            }
        }
        #endregion Element Properties
    }    
}
