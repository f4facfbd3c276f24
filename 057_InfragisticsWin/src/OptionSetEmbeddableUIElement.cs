#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
 

#endregion // Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// A UIElement that is used to host any count of option button elements which are responsible for painting 
    /// the groups correctly and signalling edits to the parent editor.
    /// </summary>
    public class OptionSetEmbeddableUIElement : EmbeddableUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes an instance of the OptionSetEmbeddableUIElement.
        /// </summary>
        /// <param name="parentElement">The element that is to be the parent of the returned element</param>
        /// <param name="owner">Context - The object that is rendering this editor</param>
        /// <param name="editor">The instance of the <see cref="EmbeddableEditorBase"/></param>
        /// <param name="ownerContext">Context - The context within which the editor is being rendered</param>
        /// <param name="includeEditElements">Specifies whether to include edit-related elements like spin buttons.</param>
        /// <param name="reserveSpaceForEditElements">Displays adjacent edit elements in the disabled state if the editor itself is not focused or in edit mode</param>
        /// <param name="drawOuterBorders">Displays border regions outside the editor to outline the extents of where the editor will display values (including edit elements)</param>
        /// <param name="isToolTip">Indicates whether this element will be used to render a tool tip</param>
        public OptionSetEmbeddableUIElement(
            UIElement parentElement, 
            EmbeddableEditorOwnerBase owner, 
            EmbeddableEditorBase editor, 
            object ownerContext, 
            bool includeEditElements, 
            bool reserveSpaceForEditElements, 
            bool drawOuterBorders, 
            bool isToolTip
            ) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }

        #endregion // Constructor

        #region Methods

        #region Private Methods

            #region GetValueList

        /// <summary>
        /// Activating the list makes the editor its listener, so OnSelectedItemChanged arrives on
        /// the editor; every caller here goes through this method.
        /// </summary>
        internal IValueList GetValueList()
        {
            // Get the valuelist for this editor from the owner
            IValueList valueList = null;
            // May return null; SetSelectedItem checks for that, but the layout and appearance code
            // call through it directly.
            valueList = this.Owner.GetValueList(this.OwnerContext);

            // set the editor as the listener
            if (valueList != null)
                valueList.Activate(this.OptionSetEditor);

            return valueList;
        }

        #endregion //GetValueList

            #region SetSelectedItem

        internal void SetSelectedItem(int selectedItemIndex)
        {
            IValueList valueList = this.GetValueList();

            if (valueList == null)
                return;

            // Read before anything is written, so it reflects the list's previous selection.
            bool indexChanged = selectedItemIndex != valueList.SelectedItemIndex;

            // uncheck all the other options
            OptionSetOptionButtonUIElement radioButton = null;

            // Only the other options are cleared; the chosen one is checked by the button's own
            // click handling, or by the re-layout that follows.
            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (i != selectedItemIndex)
                {
                    radioButton = OptionElementFromIndex(i);
                    if (null != radioButton &&
                        radioButton.CheckState != CheckState.Unchecked)
                    {
                        radioButton.CheckState = CheckState.Unchecked;
                    }
                }
            }

            // if the index has changed then update the List's selected item so that
            // that any ValueListSelectedItemChanged events can be raised.
            if (indexChanged)
                valueList.SelectedItemIndex = selectedItemIndex;

            // The value is always written even when the index did not change; the Value setter
            // skips events when the value is equal.
            this.Editor.Value = valueList.GetValue(selectedItemIndex);

            // SelectionChanged follows ValueChanged, and only for a real change of index.
            if (indexChanged)
                this.Editor.RaiseSelectionChangedEvent();
        }

            #endregion //SetSelectedItem

        internal OptionSetEditor OptionSetEditor
        {
            get
            {
                return this.Editor as OptionSetEditor;
            }
        }

        internal void IncrementFocus()
        {
            int lastFocusedIndex = this.FocusedIndex;
            // Wraps to the first option after the last, or when nothing had focus yet.
            if (this.FocusedIndex == -1 || this.FocusedIndex >= this.ChildElements.Count - 1)
                this.FocusedIndex = 0;
            else
                this.FocusedIndex++;

            // Only the old and new focus owners are repainted and nothing is re-laid out. With no
            // children, this indexes an empty collection.
            this.OptionElementFromIndex(this.FocusedIndex).Invalidate();
            if (lastFocusedIndex != -1)
                this.OptionElementFromIndex(lastFocusedIndex).Invalidate();
        }

        internal void DecrementFocus()
        {
            int lastFocusedIndex = this.FocusedIndex;
            // With nothing focused (-1) or the first focused, moves to the last option.
            if (this.FocusedIndex <= 0)
                this.FocusedIndex = this.ChildElements.Count - 1;
            else
                this.FocusedIndex--;

            OptionElementFromIndex(this.FocusedIndex).Invalidate();
            if (lastFocusedIndex != -1)
                this.OptionElementFromIndex(lastFocusedIndex).Invalidate();
        }

        internal void ToggleFocusedElement()
        {
            // Space does nothing while no option has focus.
            if (this.FocusedIndex >= 0)
            {
                SetSelectedItem(this.FocusedIndex);
                this.DirtyChildElements();
            }
        }

        internal void SetFocusIndexNoDirty(int index)
        {
            // The focus index belongs to the editor, so it is shared by every element the editor
            // renders.
            this.OptionSetEditor.SetFocusIndexNoDirty(index);
        }

        internal int FocusedIndex
        {
            get { return this.OptionSetEditor.FocusedIndex; }
            set { this.OptionSetEditor.FocusedIndex = value; }
        }

        #endregion //Private Methods

        #region Overridden Methods

            #region InitAppearance

        /// <summary>
        /// Allows the element to resolve its appearance.
        /// </summary>
        /// <param name="appearance">AppearanceData structure passed by reference</param>
        /// <param name="requestedProps">Flags that indicate the properties that are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The image flag is removed so no image is resolved for the whole option set; the
            // images belong to the options.
            requestedProps &= ~AppearancePropFlags.Image;
            this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps);
        }

        #endregion //InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Called when a mouse down message is sent to this element.
        /// </summary>
        /// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/> object.</param>
        /// <param name="adjustableArea">Indicates whether it is in an adjustable area.</param>
        /// <param name="captureMouseForElement">The element that should capture the mouse.</param>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // In design mode the default handling is kept so the designer can select and move the
            // control.
            if (null != this.Owner)
            {
                if (this.Owner.DesignMode) 
                    return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }

            // Raised to the owner as mouse down on this element; the true return then stops any
            // further handling of the click here.
            RaiseMouseDownEvent(this, e, true);

            // This method should not return the result of base.OnMouseDown, since it eats the mouse down
            // and then can prevent a floating toolbar from being dragged.
            return true;
        }

        #endregion //OnMouseDown

        #region DrawFocus

        /// <summary>
        /// For drawing the focus, the child elements take care of this
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // Taken care of by the children
        }

        #endregion // DrawFocus

        #region ResolveOptionElementAppearance

        internal void ResolveOptionElementAppearance(int index, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Images are set through the item appearance during layout, and Themed is dropped, so
            // the options are not drawn with theme styles.
            requestedProps = requestedProps & ~AppearancePropFlags.Image;
            requestedProps &= ~AppearancePropFlags.Themed;
            IValueList valueList = this.GetValueList();
            if (valueList != null)
                valueList.ResolveItemAppearance(index, ref appearance, ref requestedProps );

            // The owner's ItemAppearance is resolved after the list item's own appearance, so it
            // can only supply properties the item left unset.
            this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Custom, false, "ItemAppearance");
        }

        #endregion //ResolveOptionElementAppearance

            #region PositionChildElements

        /// <summary>
        /// Adds the required number of option button elements to render the groups correctly.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Store the old elements so that they can be reused
            UIElementsCollection oldElements = this.childElementsCollection;

            // Clear the list - add elements as needed
            if (childElementsCollection != null)
                childElementsCollection = null;

            // Index of the first item in the current column; the items below it in that column are
            // placed under the one before.
            int lastRowIndex = 0;
            Size textSize = new Size(0, 0);
            OptionSetOptionButtonUIElement elem = null;
            int maxWidth = 0;

            // One reference graphics object is shared by all measurements and disposed after the
            // loop.
            Graphics g = DrawUtility.CreateReferenceGraphics(this.Control);

            int lastItemOverflowedIndex = -1;
            // Counts how many times in a row the same item has been tried. An item that does not
            // fit even at the top of a new column would otherwise start a column over and over; a
            // third retry stops the loop.
            int lastItemOverflowedIndex_Run = 0;

            for (int i = 0; this.GetValueList() != null && i < this.GetValueList().ItemCount; i++)
            {
                if (lastItemOverflowedIndex == i)
                    lastItemOverflowedIndex_Run++;
                else
                    lastItemOverflowedIndex_Run = 0;

                // Breaking condition - the same item did not fit too many times in a row
                if (lastItemOverflowedIndex_Run > 2)
                    break;

                lastItemOverflowedIndex = i;

                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requestedProps = 0;

                // All render properties are requested so the image, its alignment and the font are
                // all known before measuring.
                requestedProps = AppearancePropFlags.AllRender;

                this.GetValueList().ResolveItemAppearance(i, ref appearance, ref requestedProps);
                this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Custom, false, "ItemAppearance");

                bool pressed = false;

                // Check the Grid Value of the Cell
                object cellValue = null;

                // While editing, the editor's own value is used, so a pick that the owner has not
                // yet stored is still shown.
                if (this.Editor.IsInEditMode &&
                    this.Editor.ElementBeingEdited == this)
                {
                    OptionSetEditor optionSetEditor = this.Editor as OptionSetEditor;
                    if (optionSetEditor != null)
                    {
                        cellValue = optionSetEditor.CurrentValue;
                    }
                    else
                        cellValue = this.Editor.Value;
                }
                else
                    cellValue = this.Owner.GetValue(this.OwnerContext);

                // if we are in edit mode then check whether the value list's selected item index 
                // corresponds to this one... we do this so we can track changes to the selected item
                // within the valuelist... this is needed since selecting one in the valuelist while
                // the editor is in edit mode is important in deciding what is currently selected/checked
                if (this.Editor.IsInEditMode &&
                    this == this.Editor.ElementBeingEdited)
                {
                    // Whatever the value is, in edit mode the checked item follows the list's
                    // selected index.
                    if (this.GetValueList() != null &&
                        this.GetValueList().SelectedItemIndex == i)
                    {
                        pressed = true;
                    }
                    else
                    {
                        pressed = false;
                    }
                }
                    // otherwise check whether the value of the cell corresponds to the 
                    // item value in the valuelist
                else
                {
                    if (cellValue != null)
                    {
                        ValueListItem item = cellValue as ValueListItem;
                        if (item != null)
                        {
                            // Compared by reference as objects, so boxed values equal in value but
                            // separately boxed do not match.
                            if (this.GetValueList().GetValue(i) == item.DataValue)
                            {
                                pressed = true;
                            }
                            else
                                pressed = false;
                        }
                        else
                        {
                            // Compared by ToString, so values of different types that print the
                            // same, for example 1 and "1", count as a match.
                            if (this.GetValueList().GetValue(i) != null &&
                                this.GetValueList().GetValue(i).ToString() == cellValue.ToString())
                            {
                                pressed = true;
                            }
                            else
                                pressed = false;
                        }
                    }
                    else
                        pressed = false;
                }

                int itemValueListIndex = i;

                // use old radio button if possible
                elem = this.GetOptionSetOptionButtonUIElement(
                    oldElements, 
                    this.GetValueList().GetText(i), 
                    (Image)appearance.Image, 
                    pressed, 
                    itemValueListIndex);

                // Color.Transparent means no transparent colour was asked for; otherwise that
                // colour is drawn transparent in the image.
                Color tmpImg = this.Owner.GetImageTransparentColor(this.OwnerContext);
                if (tmpImg != Color.Transparent)
                {
                    System.Drawing.Imaging.ColorMap[] maps = new System.Drawing.Imaging.ColorMap[1];
                    maps[0] = new System.Drawing.Imaging.ColorMap();
                    maps[0].NewColor = Color.Transparent;
                    maps[0].OldColor = tmpImg;
                    
                    elem.ImageElement.ColorMaps = maps;
                }

                // Use the image alignment of the resolved appearance.
                elem.ImageAlign = this.ResolveImageAlignment(appearance);

                elem.TextIndentation = this.OptionSetEditor.TextIndentation;

                // The option button knows what font we should use when sizing itself.
                Font saveOldEditControlFont = this.Control.Font;

                // May return null; then the control's font is used for the measurement.
                Font sizeFont = appearance.FontData.CreateFont(saveOldEditControlFont);

                if (sizeFont != null)
                {
                    textSize = elem.GetPreferredSize(sizeFont, g);
                    // Disposed straight after measuring because only the size is kept.
                    sizeFont.Dispose();
                }
                else
                {
                    textSize = elem.GetPreferredSize(saveOldEditControlFont, g);
                }

                Rectangle rect = new Rectangle();
                rect.Size = textSize;
                rect.Width += this.OptionSetEditor.HorizontalItemSpacing; 

                // Starts a column: the first column at the item origin, each later column right
                // after the previous column's right edge.
                if (i == lastRowIndex)
                {
                    if (i == 0)
                    {
                        rect.Location = new Point(this.RectInsideBorders.Left + this.OptionSetEditor.ItemOrigin.X, 
                            this.RectInsideBorders.Top + this.OptionSetEditor.ItemOrigin.Y);
                    }
                    else
                    {
                        // The column to the left has been stretched to its widest item, so the
                        // right edge of the item before this one marks where the next column
                        // begins.
                        int prev = this.OptionElementFromIndex(lastRowIndex - 1).Rect.Right - this.RectInsideBorders.Left;
                        rect.Location = new Point(this.RectInsideBorders.Left + this.OptionSetEditor.ItemOrigin.X + prev, 
                            this.RectInsideBorders.Top + this.OptionSetEditor.ItemOrigin.Y);
                    }
                }
                else
                {
                    // Position the element at the beginning of the option button 
                    // that is taking into account the itemspacing or button location.
                    rect.Location = new
                        Point(this.OptionElementFromIndex(this.ChildElements.Count - 1).Rect.Left,
                        this.OptionElementFromIndex(i - 1).Rect.Bottom);
                }

                if (maxWidth < rect.Width)
                {
                    maxWidth = rect.Width;
                }

                // All items in a column share the widest width found so far, so later columns do
                // not overlap a wide item.
                rect.Width = maxWidth;

                // An item that goes below the bottom starts a new column: the width is reset, this
                // index becomes the column's first row, and the same item is tried again.
                if (rect.Bottom > this.RectInsideBorders.Bottom)
                {
                    elem = null;
                    rect.Width = maxWidth;

                    maxWidth = 0;

                    lastRowIndex = i;

                    i--;
                    continue;
                }

                // The spacing is added after the bottom check, so it can push the next item,
                // though not this one, past the bottom.
                rect.Height += this.OptionSetEditor.VerticalItemSpacing;

                int overflowWidth = rect.Right - this.RectInsideBorders.Right;
            
                if (overflowWidth > 0)
                {
                    // Clipped to 2 pixels inside the right border. For example a rect ending 30
                    // past the border is made 32 narrower.
                    rect.Width -= overflowWidth + 2;
                }
            
                elem.Rect = rect;

                // If we have overflowed, then discard everything from now on.
                if (elem.Rect.Left > this.RectInsideBorders.Right)
                {
                    elem = null;
                    break;
                }

                this.ChildElements.Add(elem);
            
            }

            if (g != null)
                g.Dispose();

            // Disposes of any old option elements that were not taken again for this layout.
            this.VerifyChildElements(true);
        
            bool showHotKeyPrefix = this.Owner.ShowHotkeyPrefix(this.OwnerContext);
            foreach (UIElement element in this.ChildElements)
            {
                // A direct cast, so a child of any other type throws here; the null test never
                // fails for an element taken from the list.
                OptionSetOptionButtonUIElement optionElement = (OptionSetOptionButtonUIElement)element;
                if (optionElement != null)
                {
                    TextUIElementBase textElement = optionElement.GetDescendant(typeof(TextUIElementBase)) as TextUIElementBase;
                
                    // Assumes every option has a text element; an option with no text element
                    // makes this throw.
                    textElement.HotkeyPrefix = showHotKeyPrefix ?
                        System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                }
            }
        }

            #endregion //PositionChildElements

            #region ResolveImageAlignment

        /// <summary>
        /// A horizontal alignment other than Center or Right, and a vertical alignment other than
        /// Top or Bottom, both count as the left or middle case.
        /// </summary>
        private ContentAlignment ResolveImageAlignment( AppearanceData appearance )
        {
            switch (appearance.ImageHAlign)
            {
                case HAlign.Center:

                    if (appearance.ImageVAlign == VAlign.Top)
                        return ContentAlignment.TopCenter;
                    else if (appearance.ImageVAlign == VAlign.Bottom)
                        return ContentAlignment.BottomCenter;
                    else
                        return ContentAlignment.MiddleCenter;
                case HAlign.Right:
            
                    if (appearance.ImageVAlign == VAlign.Top)
                        return ContentAlignment.TopRight;
                    else if (appearance.ImageVAlign == VAlign.Bottom)
                        return ContentAlignment.BottomRight;
                    else
                        return ContentAlignment.MiddleRight;
            
                default:
                    if (appearance.ImageVAlign == VAlign.Top)
                        return ContentAlignment.TopLeft;
                    else if (appearance.ImageVAlign == VAlign.Bottom)
                        return ContentAlignment.BottomLeft;
                    else
                        return ContentAlignment.MiddleLeft;
            }
        }

            #endregion // ResolveImageAlignment

            #region GetOptionSetOptionButtonUIElement

        private OptionSetOptionButtonUIElement GetOptionSetOptionButtonUIElement(UIElementsCollection oldElements, string text,
            Image image, bool pressed, int ValueListIndex)
        {
            // use old radio button if possible
            OptionSetOptionButtonUIElement radioButtonElement = null;
            // Old elements are matched by list index, not by position, so an item keeps its
            // element even when the layout changes.
            if (oldElements != null)
            {
                for (int i = 0; i < oldElements.Count; i++)
                {
                    if (oldElements[i] != null)
                    {
                        radioButtonElement = (OptionSetOptionButtonUIElement)oldElements[i];

                        if (radioButtonElement != null &&
                            radioButtonElement.ValueListIndex == ValueListIndex)
                        {
                            // Removed from the old list once taken, so the same element is never
                            // handed out twice and VerifyChildElements does not dispose it.
                            oldElements[i] = null;
                            radioButtonElement.Text = text;
                            // Setting the image always re-dirties the button, so a reused button
                            // is laid out again for its new image.
                            radioButtonElement.Image = image;

                            if (pressed)
                                radioButtonElement.CheckState = CheckState.Checked;
                            else
                                radioButtonElement.CheckState = CheckState.Unchecked;

                            return radioButtonElement;
                        }
                    }
                }
            }

            radioButtonElement = new OptionSetOptionButtonUIElement(this, ValueListIndex);
            radioButtonElement.Text = text;
            radioButtonElement.Image = image;

            if (pressed)
                radioButtonElement.CheckState = CheckState.Checked;
            else
                radioButtonElement.CheckState = CheckState.Unchecked;

            return radioButtonElement;
        }

            #endregion //GetOptionSetOptionButtonUIElement

            #region OptionElementFromIndex
        private OptionSetOptionButtonUIElement OptionElementFromIndex(int index)
            {
                return this.ChildElements[index] as OptionSetOptionButtonUIElement;
            }

            #endregion //OptionElementFromIndex

        #endregion //Overridden Methods

        #endregion //Methods
    }
}
