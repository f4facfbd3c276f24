#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using Infragistics.Win;
using Infragistics.Shared;
using System.Security.Permissions;

#endregion // Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// Represents an editor which displays multiple radio buttons to allow for selecting one of many value list options.
    /// </summary>
    public class OptionSetEditor : EmbeddableEditorBase, IValueListOwner
    {
        #region Data Members

        /// <summary>
        /// The Default values below and the Reset and ShouldSerialize methods all refer to these
        /// constants, so changing one changes the designer's idea of the default as well.
        /// </summary>
        private const int defaultHorizontalItemSpacing = 0;
        private const int defaultVerticalItemSpacing = 0;
        private const int defaultTextIndentation = 0;

        private int verticalItemSpacing;
        private int horizontalItemSpacing;
        private int textIndentation;

        // Allow the OptionSet to manage the current value of the editor
        // so it can use the value without dirtying the whole Option set, just the option that was changed
        // This way we can drastically improve scroll perf.
        private object currentValue;

        /// <summary>
        /// The all-zero point is the default; ShouldSerializeItemOrigin and ResetItemOrigin both
        /// rely on that.
        /// </summary>
        private Point itemOrigin = new Point(0, 0);
        /// <summary>
        /// -1 means no option has focus; otherwise it indexes the child elements of the element
        /// being edited.
        /// </summary>
        private int focusedIndex = -1;
        #endregion //Data Members

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="OptionSetEditor"/>
        /// </summary>
        public OptionSetEditor()
        {
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="OptionSetEditor"/>
        /// </summary>
        /// <param name="defaultOwner">The owner of the editor</param>
        public OptionSetEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
        }

        #endregion //Constructor

        #region Implementation of IValueList
        void IValueListOwner.OnCloseUp()
        {
        }
        
        /// <summary>
        /// Repaints the option buttons so the checked state follows a selection change made through
        /// the value list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IValueListOwner.OnSelectedItemChanged()
        {
            if (null != this.ElementBeingEdited)
                this.ElementBeingEdited.DirtyChildElements();
        
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IValueListOwner.OnSelectionChangeCommitted()
        {
        
        }
       
        void IValueListOwner.ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
        {
            
        }
        
        Control IValueListOwner.Control
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return null; }
        }

        /// <summary>
        /// Gets the control used to host the ValueList.
        /// </summary>
        Control IValueListOwner.EditControl
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return null; }
        }
        
        /// <summary>
        /// Gets the ImageList used for the Images in the ValueList.
        /// </summary>
        ImageList IValueListOwner.ImageList
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get
            {
                // The image list comes from the owner and is only reachable while an element is
                // being edited.
                if (null != this.ElementBeingEdited)
                    return this.ElementBeingEdited.Owner.GetImageList(this.ElementBeingEdited.OwnerContext);

                // Editor is not in EditMode so we don't have access to an ImageList.
                return null;
            }
        }
        
        /// <summary>
        /// Returns false since the list is not a drop down list.
        /// </summary>
        bool IValueListOwner.IsDropDownList
        {
            get { return false; }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        Size IValueListOwner.SizeOfImages
        {
            get 
            {
                // Reporting a zero size leaves each option to size itself from its own image.
                return new Size(0, 0); 
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        ValueListsCollection IValueListOwner.ValueLists
        {
            get { return null; }
        }

        void IValueListOwner.OnListGotFocus()
        {
        }

        #endregion //Implementation of IValueList

        #region Overridden EmbeddableEditor interface

        #region CanEditType
        /// <summary>
        /// Returns True if the editor supports EditModes for the specified data type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanEditType(Type type)
        {
            // The value is compared with the list values by ToString, or by DataValue for a
            // ValueListItem, so any data type is accepted.
            return true;
        }
        #endregion //CanEditType

        #region CanFocus

        /// <summary>
        /// Returns true if the editor can be returned by the Focus method.
        /// </summary>
        public override bool CanFocus { get { return true; } }

        #endregion //CanFocus
        
        #region CanRenderType

        /// <summary>
        /// Returns true if the editor supports rendering for the specified data type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanRenderType(Type type)
        {
            return true;
        }

        #endregion //CanRenderType
        
        #region Focus
        /// <summary>
        /// Sets an editor instance to have input focus.
        /// </summary>
        /// <returns></returns>
        public override bool Focus()
        {
            // For this editor, this method will always return false since the editor itself cannot be focused, 
            // only its constituent radiobuttons.
            return false;
        }

        #endregion //Focus

        #region Focused

        /// <summary>
        /// Gets a value indicating whether this editor instance has the input focus.
        /// </summary>
        /// <returns></returns>
        public override bool Focused
        {
            // For this editor, this method will always return false since the editor itself cannot be focused, 
            // only its constituent radiobuttons.
            get 
            {
                return false; 
            }
        }

        #endregion //Focused
        #region GetEmbeddableElementType

        /// <summary>
        /// Returns the <see cref="Type"/> which derives from <see cref="EmbeddableUIElementBase"/>
        /// that is used to display the editor
        /// </summary>
        /// <returns></returns>
        public override Type GetEmbeddableElementType()
        {
            // GetEmbeddableElement builds this same type; the two have to stay in step.
            return typeof(OptionSetEmbeddableUIElement);
        }
        #endregion //GetEmbeddableElementType

        #region GetEmbeddableElement

        /// <summary>
        /// Returns the element used to display the editor and allows it to interact with the user within the specified context
        /// </summary>
        /// <param name="parentElement">The element that is to be the parent of the returned element</param>
        /// <param name="owner">Context - The object that is rendering this editor</param>
        /// <param name="ownerContext">Context - The context within which the editor is being rendered</param>
        /// <param name="includeEditElements">Specifies whether to include edit-related elements like spin buttons.</param>
        /// <param name="reserveSpaceForEditElements">Displays adjacent edit elements in the disabled state if the editor itself is not focused or in edit mode</param>
        /// <param name="drawOuterBorders">Displays border regions outside the editor to outline the extents of where the editor will display values (including edit elements)</param>
        /// <param name="isToolTip">Indicates whether this element will be used to render a tool tip</param>
        /// <param name="previousElement">Optional - The previous element that was being used to render this editor.  If the element is 
        /// compatible with the editor then this function will use that existing element rather than creating a new element.</param>
        /// <returns></returns>
        public override EmbeddableUIElementBase GetEmbeddableElement(
            UIElement parentElement, 
            EmbeddableEditorOwnerBase owner, 
            object ownerContext, 
            bool includeEditElements, 
            bool reserveSpaceForEditElements, 
            bool drawOuterBorders, 
            bool isToolTip,
            EmbeddableUIElementBase previousElement)
        {
            OptionSetEmbeddableUIElement element = null;

            // if the prior element is not null then check whether it should be cast as an OptionSetEmbeddableUIElement
            // before proceeding
            if (null != previousElement)
            {
                // The exact type is compared, so a subclass of OptionSetEmbeddableUIElement is not
                // taken here.
                if (previousElement.GetType() == typeof(OptionSetEmbeddableUIElement))
                    element = previousElement as OptionSetEmbeddableUIElement;
            }

            // if the previous element is in edit mode then use that element to display
            // what is in edit mode
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                // The element in edit mode is always reused so the state being edited on it is not
                // lost.
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement as OptionSetEmbeddableUIElement;
            }
            
            // if there is a previous element then check whether we can resuse it to keep
            // the number of elements to a minimum
            if (
                previousElement != null &&
                previousElement.Parent == parentElement && 
                previousElement is OptionSetEmbeddableUIElement)
            {
                // Reuse is only allowed under the same parent; an element moved under a different
                // parent is replaced by a new one.
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement as OptionSetEmbeddableUIElement;
            }

            // create a new element to return
            return new OptionSetEmbeddableUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        #endregion //GetEmbeddableElement

        #region GetSize

        /// <summary>
        /// Returns the size of the element that would be returned by the GetEmbeddableElement method.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="valueOnly"></param>
        /// <param name="full"></param>
        /// <param name="borders"></param>
        /// <returns></returns>
        public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders)
        {
            // Always zero: the editor does not size itself, the option layout works inside
            // whatever rect the owner gives it.
            return new Size(0, 0);
        }
        #endregion //GetSize

        #region IsInputKey

        /// <summary>
        /// Returns True if the specified key in conjunction with the specified modifiers is an input key for the editor
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public override bool IsInputKey(Keys keyData)
        {
            // Claiming these keys keeps them from the owner's own navigation so OnOwnerKeyDown can
            // move focus and select with them.
            if (keyData == Keys.Up ||
                keyData == Keys.Right ||
                keyData == Keys.Down ||
                keyData == Keys.Left ||
                keyData == Keys.Space)
                return true;

            return false;
        }	
        #endregion //IsInputKey

        #region IsValid
        /// <summary>
        /// Returns true if the editor contains a valid value.
        /// </summary>
        public override bool IsValid { 
            get 
            {
                // Always true because every value comes from the list or is left unchanged.
                return true; 
            } 
        }
        #endregion //IsValid

        #region CurrentValue (internal)
        internal object CurrentValue
        {
            // Holds the raw value, not converted by ValueToDataValue as the Value getter does, so
            // layout can compare against it without touching the owner.
            get { return this.currentValue; }
        }
        #endregion // CurrentValue (internal)
        
        #region Value

        /// <summary>
        /// Gets or sets the value for the current edit operation.
        /// </summary>
        public override object Value
        {
            get
            {
                // The stored value is converted on the way out, so the caller sees it in the
                // owner's data form.
                return this.ValueToDataValue(this.currentValue, this.ElementBeingEdited);
            }
            set
            {
                // When the stored value is null, every assignment counts as a change, even another
                // null, and raises ValueChanged again.
                if (currentValue == null || ! currentValue.Equals(value))
                {
                    currentValue = value;
                    this.RaiseValueChangedEvent();


                    // The true argument asks for a full re-layout so the check marks follow the
                    // new value.
                    if (null != this.ElementBeingEdited)
                        this.ElementBeingEdited.DirtyChildElements(true);
                        
                }
            }
        }

        /// <summary>
        /// Returns the text to display in the Edit control when in edit mode.
        /// </summary>
        public override string CurrentEditText
        {
            get 
            {
                // Empty while the stored value is null, which is the case before edit mode has
                // begun or when the owner returned null.
                if (this.currentValue == null)
                    return string.Empty;
                return this.currentValue.ToString();
            }
        }
    
        #endregion //Value

        #region OnAfterEnterEditMode
        /// <summary>
        /// Invoked after editing has begun on the editor.
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
            // Get the current value - this way we can avoid dirtying the whole optionset when changed,
            // just the options that need to be dirtied.
            this.currentValue = this.ElementBeingEdited.Owner.GetValue(this.ElementBeingEdited.OwnerContext);
            // The value is taken from the owner before the base call so anything the base raises
            // already sees it.
            base.OnAfterEnterEditMode();
        }
        #endregion //OnAfterEnterEditMode

        #region OnOwnerKeyDown
        /// <summary>
        /// Invoked when one of the key down events has been raised on the owner of the editor alloweing the editor 
        /// instance to respond to a keystroke on behalf of its owner.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">The arguments describing the keystroke.</param>
        protected override void OnOwnerKeyDown(object sender, KeyEventArgs e)
        {
            // Only the element being edited reacts to keys; with none, the keys go straight on to
            // the base handler.
            OptionSetEmbeddableUIElement element = this.ElementBeingEdited as OptionSetEmbeddableUIElement;
            if (element != null)
            {
                // Down and Right both step forward, and Up and Left both step back, because the
                // layout flows items down columns and then across.
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
                    element.IncrementFocus();
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
                    element.DecrementFocus();
                else if (e.KeyCode == Keys.Space)
                    element.ToggleFocusedElement();
            }

            // The base handler still runs for the keys used here, so the owner sees them as well.
            base.OnOwnerKeyDown(sender, e);
        }
        #endregion //OnOwnerKeyDown

        #region WantsOwnerKeyEvents
        /// <summary>
        /// Return true to intercept editor keys.
        /// </summary>
        protected override bool WantsOwnerKeyEvents
        {
            get
            {
                return true;
            }
        }

        #endregion //WantsOwnerKeyEvents

        #region SupportsValueList

        /// <summary>
        /// Returns true if the editor instance supports a value list.
        /// </summary>
        public override bool SupportsValueList { get { return true; } }

        #endregion //SupportsValueList

        #endregion //Overridden EmbeddableEditor interface

        #region Properties

        #region Public Properties

        #region FocusedIndex
        /// <summary>
        /// Gets or sets the index of the element that currently has focus within the UIElement
        /// </summary>
        /// <value>The focused index value must be between -1 and one less than the length of the list</value>
        /// <remarks>If the value is -1, no element will have focus. The index corresponds to the index of the element in the child elements of the <see cref="OptionSetEmbeddableUIElement"/></remarks>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int FocusedIndex
        {
            get
            {
                return this.focusedIndex;
            }
            set
            {
                // Any integer is stored as it is; IncrementFocus and DecrementFocus bring it back
                // into range on their next step.
                this.focusedIndex = value;

                if (null != this.ElementBeingEdited)
                    this.ElementBeingEdited.DirtyChildElements(true);

            }
        }

        #endregion //FocusedIndex

        #region SetFocusIndexNoDirty (Internal)
        /// <summary>
        /// Sets focus without a re-layout, for when a selection that follows straight after will
        /// cause one anyway.
        /// </summary>
        internal void SetFocusIndexNoDirty(int index)
        {
            this.focusedIndex = index;
        }
        #endregion // SetFocusIndexNoDirty (Internal)

        #region HorizontalItemSpacing

        /// <summary>
        /// Gets/sets the amount of pixels to pad the width of each item.
        /// </summary>
        [LocalizedDescription("LD_OptionSetEditor_P_HorizontalItemSpacing")]
        [LocalizedCategory("LC_Layout")]
        [DefaultValue(defaultHorizontalItemSpacing)]
        public int HorizontalItemSpacing
        {
            get
            {
                return this.horizontalItemSpacing;
            }
            set
            {
                // Unlike FocusedIndex, the spacing setters do not dirty the element; the new
                // values show up at the next layout.
                this.horizontalItemSpacing = value;
            }
        }

        #endregion //HorizontalItemSpacing

        #region VerticalItemSpacing

        /// <summary>
        /// Gets/sets the amount of pixels to pad the height of each item.
        /// </summary>
        [LocalizedDescription("LD_OptionSetEditor_P_VerticalItemSpacing")]
        [LocalizedCategory("LC_Layout")]
        [DefaultValue(defaultVerticalItemSpacing)]
        public int VerticalItemSpacing
        {
            get
            {
                return this.verticalItemSpacing;
            }
            set
            {
                this.verticalItemSpacing = value;
            }
        }

        #endregion //VerticalItemSpacing

        #region TextIndentation

        /// <summary>
        /// Gets/sets the amount of pixels to indent each item's text.
        /// </summary>
        [LocalizedDescription("LD_OptionSetEditor_P_TextIndentation")]
        [LocalizedCategory("LC_Layout")]
        [DefaultValue(defaultTextIndentation)]
        public int TextIndentation
        {
            get
            {
                return this.textIndentation;
            }
            set
            {
                this.textIndentation = value;
            }
        }

        #endregion //TextIndentation

        #region ItemOrigin

        /// <summary>
        /// Gets/sets the location of the first element.
        /// </summary>
        [LocalizedDescription("LD_OptionSetEditor_P_ItemOrigin")]
        [LocalizedCategory("LC_Layout")]
        public Point ItemOrigin
        {
            get
            {
                return this.itemOrigin;
            }
            set
            {
                this.itemOrigin = value;
            }
        }
		#endregion ItemOrigin
		
        #endregion //Public Properities

        #endregion //Properties

        #region Methods

        #region Public Methods

        #region ShouldSerializeHorizontalItemSpacing

        /// <summary>
        /// Used by the designer to determine if the HorizontalItemSpacing property should be persisted.
        /// </summary>
        /// <returns>True if the HorizontalItemSpacing property should be persisted, False if it should not.</returns>
        public bool ShouldSerializeHorizontalItemSpacing()
        {
            return (this.horizontalItemSpacing != OptionSetEditor.defaultHorizontalItemSpacing);
        }

        #endregion //ShouldSerializeHorizontalItemSpacing

        #region ResetHorizontalItemSpacing

        /// <summary>
        /// Resets the HorizontalItemSpacing property to its default value.
        /// </summary>
        public void ResetHorizontalItemSpacing()
        {
            this.horizontalItemSpacing = OptionSetEditor.defaultHorizontalItemSpacing;
        }

        #endregion //ResetHorizontalItemSpacing

        #region ShouldSerializeVerticalItemSpacing

        /// <summary>
        /// Used by the designer to determine if the VeticalItemSpacing property should be persisted.
        /// </summary>
        /// <returns>True if the VeticalItemSpacing property should be persisted, False if it should not.</returns>
        public bool ShouldSerializeVerticalItemSpacing()
        {
            return (this.verticalItemSpacing != OptionSetEditor.defaultVerticalItemSpacing);
        }

        #endregion //ShouldSerializeVerticalItemSpacing

        #region ResetVerticalItemSpacing

        /// <summary>
        /// Resets the VerticalItemSpacing property to its default value.
        /// </summary>
        public void ResetVerticalItemSpacing()
        {
            this.verticalItemSpacing = OptionSetEditor.defaultVerticalItemSpacing;
        }

        #endregion //ResetVerticalItemSpacing
        
        #region ShouldSerializeItemOrigin

        /// <summary>
        /// Used by the designer to determine if the ItemOrigin property should be persisted.
        /// </summary>
        /// <returns>True if the ItemOrigin property should be persisted, False if it should not.</returns>
        public bool ShouldSerializeItemOrigin()
        {
            // Compared with the empty point, which is exactly what ResetItemOrigin restores.
            return !this.itemOrigin.IsEmpty;
        }

        #endregion //ShouldSerializeItemOrigin

        #region ResetItemOrigin

        /// <summary>
        /// Resets the ItemOrigin property to its default value.
        /// </summary>
        public void ResetItemOrigin()
        {
            // The coordinates are written one at a time into the field, so there is no need to
            // build a new point.
            this.itemOrigin.X = 0;
            this.itemOrigin.Y = 0;
        }

        #endregion //ResetItemOrigin

        #region ShouldSerializeTextIndentation

        /// <summary>
        /// Used by the designer to determine if the TextIndentation property should be persisted.
        /// </summary>
        /// <returns>True if the TextIndentation property should be persisted, False if it should not.</returns>
        public bool ShouldSerializeTextIndentation()
        {
            return (this.textIndentation != OptionSetEditor.defaultTextIndentation);
        }

        #endregion //ShouldSerializeTextIndentation

        #region ResetTextIndentation

        /// <summary>
        /// Resets the TextIndentation property to its default value.
        /// </summary>
        public void ResetTextIndentation()
        {
            this.textIndentation = OptionSetEditor.defaultTextIndentation;
        }

        #endregion //ResetTextIndentation

        #endregion //Public Methods

        #endregion //Methods
    }
}
