namespace Infragistics.Win
{
    using System;
    using Infragistics.Win;
    using System.Windows.Forms;
	using Act.Shared.Diagnostics;

    /// <summary>
    /// This element extends OptionButtonWithImageUIElement so that it forwards its mouse events to the owning option set. 
    /// </summary>
    public class OptionSetOptionButtonUIElement : OptionButtonWithImageUIElement
    {
		/// <summary>
		/// The index of this item in the value list, also used to compare with the editor's focused
		/// index, so the two must count the same way.
		/// </summary>
		private int valueListIndex;

        /// <summary>
        /// Creates a new instance of the <see cref="OptionSetOptionButtonUIElement"/>
        /// </summary>
        /// <param name="parent">The parent</param>
        /// <param name="valueListIndex">The index of the item in the value list.</param>
        public OptionSetOptionButtonUIElement(UIElement parent, int valueListIndex)
            : base(parent)
        {
            this.valueListIndex = valueListIndex;
        }

        private OptionSetEmbeddableUIElement OptionSetEmbeddableUIElement
        {
            get
            {
                return this.parentElement as OptionSetEmbeddableUIElement;
            }
        }

        /// <summary>
        /// Resolves the UIElement's appearance.
        /// </summary>
        /// <param name="appearance">Returns the resolved appearance</param>
		/// <param name="requestedProps">Properties that need to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each option resolves its appearance from its own list item, not from the whole
            // option set.
            this.OptionSetEmbeddableUIElement.ResolveOptionElementAppearance(valueListIndex, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Overridden. Invoked when the element is clicked.
        /// </summary>
        protected internal override void OnClick()
        {
            base.OnClick();
        }

        /// <summary>
        /// Called when the mouse is pressed down on the UIElement
        /// </summary>
        /// <param name="e">MouseEventArgs containing the information about the mouse.</param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            OptionSetEmbeddableUIElement parentElement = this.parentElement as OptionSetEmbeddableUIElement;
            if (null != parentElement)
            {
                // The mouse down is raised on the option set, with this button as the source.
                parentElement.RaiseMouseDownEvent(this, e, true);
            }
            base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            
            // This method should not return the result of base.OnMouseDown, since it eats the mouse down
            // and then can prevent a floating toolbar from being dragged.
            return false;
        }

        /// <summary>
        /// Determines whether the focus rect for this element should be drawn
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                if (null != this.OptionSetEmbeddableUIElement)
                {
                    if (this.OptionSetEmbeddableUIElement.FocusedIndex == this.valueListIndex)
                    {
                        // The focus rect is drawn only on the element being edited, so other
                        // renderings of the same editor do not show it at the shared focus index.
                        if (this.OptionSetEmbeddableUIElement == this.OptionSetEmbeddableUIElement.Editor.ElementBeingEdited ||
                            this.OptionSetEmbeddableUIElement == this.OptionSetEmbeddableUIElement.OptionSetEditor.ElementBeingEdited)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
		
		/// <summary>
		/// Initializes the option set button
		/// </summary>
		public void Initialize(int valueListIndex)
		{
			this.valueListIndex = valueListIndex;
		}

		internal int ValueListIndex
		{
			get { return this.valueListIndex; }
		}

        
        /// <summary>
        /// Overridden. Called when the mouse button is released.
        /// </summary>
        /// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Focus is set without a re-layout because SetSelectedItem changes the value and
                // so re-lays out the children anyway.
                this.OptionSetEmbeddableUIElement.SetFocusIndexNoDirty(this.ValueListIndex);
                this.OptionSetEmbeddableUIElement.SetSelectedItem(this.ValueListIndex);
            }
            return base.OnMouseUp(e);
        }

		/// <summary>
		/// Obtains the context based on the type
		/// </summary>
		/// <param name="type">The type of the object requested.</param>
		/// <param name="checkParentElementContexts">When true, invokes <see cref="UIElement.GetContext()"/> on the parent, as needed.</param>
		/// <returns></returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
            // It is ok if the type parameter is null.
            if (type == null || typeof(ValueListItem) == type || typeof(ValueListItem).IsSubclassOf(type))
			{
				ValueList v = this.OptionSetEmbeddableUIElement.GetValueList() as ValueList;
				if (null != v)
				{
					try
					{
						// An index outside the list throws; the exception is only traced and the
						// request goes on to the base class.
						ValueListItem item = v.ValueListItems[this.valueListIndex];
						if (null != item)
							return item;
						return null;
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex, TraceCategory.Drawing, System.Diagnostics.TraceLevel.Info);
					}
				}
			}
			else if (typeof(int) == type ||
				typeof(long) == type)
			{
				// Boxed as an int even when long was asked for; a caller that unboxes straight to
				// long fails.
				return this.valueListIndex;
			}

			return base.GetContext(type, checkParentElementContexts);
		}
	}
}
