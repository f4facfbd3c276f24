/*
 * Hosts a pair of spin buttons inside a masked editor element and stacks them vertically: the up
 * button fills the top half and the down button takes the rest. ResetSpinButtons creates both
 * buttons and hooks one shared click handler to them. PositionChildElements lays them out and
 * refreshes their enabled state on every layout pass. A click goes through OnElementClick to
 * SpinButtonClick, which asks the ancestor editor element's EditInfo to spin. Afterwards CanSpin
 * is asked again for both buttons, so a button whose direction can no longer spin becomes
 * disabled.
 */
using System;

namespace Infragistics.Win
{
    internal class EditorWithMaskSpinButtonUIElement : Infragistics.Win.UIElement
    {
        /// <summary>
        /// Both buttons are replaced by ResetSpinButtons and added back to ChildElements on each
        /// layout pass.
        /// </summary>
        private EditorWithMaskSpinScrollButtonUIElement buttonInc;
        private EditorWithMaskSpinScrollButtonUIElement buttonDec;
        /// <summary>
        /// Created lazily by ElementClickHandler, so one delegate instance serves every
        /// subscription and removal.
        /// </summary>
        private UIElementEventHandler uiElementEventHandler = null;
        private int autoRepeatDelay;
        private int initialDelay;

        internal EditorWithMaskSpinButtonUIElement(UIElement parent) : base(parent)
        {
            // These delays must be set before ResetSpinButtons runs, because each new scroll
            // button receives them in its constructor.
            this.initialDelay = 750;
            this.autoRepeatDelay = 150;

            this.ResetSpinButtons();
        }

        /// <summary>
        /// The old buttons are unhooked and disposed before the new ones are created, so a replaced
        /// button can no longer route clicks into OnElementClick.
        /// </summary>
        internal void ResetSpinButtons()
        {
            // Clear any existing buttons.
            if (this.buttonDec != null)
            {
                this.buttonDec.ElementClick -= ElementClickHandler;
                this.buttonDec.Dispose();
            }

            if (this.buttonInc != null)
            {
                this.buttonInc.ElementClick -= ElementClickHandler;
                this.buttonInc.Dispose();
            }

            // Create new spin buttons for this masked edit.
            this.buttonInc = new EditorWithMaskSpinScrollButtonUIElement(this,
                System.Windows.Forms.ScrollButton.Up, this.autoRepeatDelay, this.initialDelay);

            this.buttonDec = new EditorWithMaskSpinScrollButtonUIElement(this,
                System.Windows.Forms.ScrollButton.Down, this.autoRepeatDelay, this.initialDelay);
            
            // Enabled state is set at creation, before any layout; PositionChildElements sets it
            // again later.
            this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);
            this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);

            this.buttonInc.ElementClick += ElementClickHandler;
            this.buttonDec.ElementClick += ElementClickHandler;
        }

        internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
        {
            get
            {
                // Walks the ancestor chain on every access and yields null when this element is
                // not inside an EditorWithMaskEmbeddableUIElement.
                return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
            }
        }

        /// <summary>
        /// With an EditInfo, Up and Right count as spinning up, while Down and Left count as down.
        /// With an editor ancestor but no EditInfo, both buttons follow only the owner's enabled
        /// state. With no ancestor, the result is false.
        /// </summary>
        internal bool CanSpin( System.Windows.Forms.ScrollButton direction)
        {
            // CanSpin should also account for EmbeddableEditorBase owner's (control's for example)
            // enabled state in addition to the MaskedEdit's state.
            if (this.MaskedEditEmbeddableElement != null && this.MaskedEditEmbeddableElement.EditInfo != null)
            {
                // True if Up or Right direction.
                bool spinDirIsUp = 
                    System.Windows.Forms.ScrollButton.Up == direction
                    || System.Windows.Forms.ScrollButton.Right == direction;

                return this.MaskedEditEmbeddableElement.EditInfo.CanSpin(spinDirIsUp);

            }
            else if ( this.MaskedEditEmbeddableElement != null )
            {
                if ( ! this.MaskedEditEmbeddableElement.Owner.IsEnabled( this.MaskedEditEmbeddableElement.OwnerContext ) )
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the Default display style defers to the owner. Office2000, OfficeXP and Office2003
        /// give Borderless, and any other style keeps Button.
        /// </summary>
        internal Infragistics.Win.UIElementButtonStyle ButtonStyle
        {
            get
            {
                // If we don't have an element, then we can't get at the appropriate settings, so we'll return
                // the button style by default...
                //
                if (null == this.MaskedEditEmbeddableElement)
                    return Infragistics.Win.UIElementButtonStyle.Button;

                EmbeddableEditorBase editorBase = this.MaskedEditEmbeddableElement.Editor;
                EmbeddableEditorOwnerBase ownerBase = this.MaskedEditEmbeddableElement.Owner;
                object ownerContext = this.MaskedEditEmbeddableElement.OwnerContext;
                
                Infragistics.Win.UIElementButtonStyle buttonStyle = Infragistics.Win.UIElementButtonStyle.Button;

                if (null != editorBase && null != ownerBase)
                {
                    // In addition to just the Office2000 display style, apply the same logic for Office2002.
                    //
                    EmbeddableElementDisplayStyle ds = this.MaskedEditEmbeddableElement.DisplayStyle;
                    buttonStyle = Infragistics.Win.UIElementButtonStyle.Button;
                    if (EmbeddableElementDisplayStyle.Default == ds)
                    {
                        // When the owner reports no style of its own, the out value is replaced
                        // with Button.
                        if (false == ownerBase.GetButtonStyle(ownerContext, out buttonStyle))
                            buttonStyle = Infragistics.Win.UIElementButtonStyle.Button;
                    }
                    else if (EmbeddableElementDisplayStyle.Office2000 == ds)
                    {
                        buttonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
                    }
                    else if (EmbeddableElementDisplayStyle.OfficeXP == ds
                        || EmbeddableElementDisplayStyle.Office2003 == ds)
                    {
                        buttonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
                    }
                }

                return buttonStyle;
            }
        }

        /// <summary>
        /// The container reports no border of its own.
        /// </summary>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return Infragistics.Win.UIElementBorderStyle.None;
            }
        }  

        /// <summary>
        /// The child list is rebuilt from scratch on each pass, so the two buttons are always its
        /// only children.
        /// </summary>
        protected override void PositionChildElements()
        {
            ChildElements.Clear();

            System.Drawing.Rectangle rectInsideBorders = this.RectInsideBorders;

            Infragistics.Win.UIElementButtonStyle buttonStyle = ButtonStyle;

            // Only a direct parent of this type gets the border adjustment; GetAncestor is not
            // used here.
            EditorWithMaskEmbeddableUIElement editorElement = this.Parent as EditorWithMaskEmbeddableUIElement;
            bool adjustedAnyway = false;
            
            // With a Flat style and a solid, dashed or dotted editor border, the rectangle moves
            // one pixel sideways, away from the spin side, and grows one pixel up and one down.
            // Example: (50,2,15,16) with the spins on the right becomes (51,1,15,18).
            if (editorElement != null && Infragistics.Win.UIElementButtonStyle.Flat == buttonStyle)
            {
                Infragistics.Win.UIElementBorderStyle borderStyle = editorElement.BorderStyle;
                
                if (Infragistics.Win.UIElementBorderStyle.Solid == borderStyle ||
                    Infragistics.Win.UIElementBorderStyle.Dashed == borderStyle ||
                    Infragistics.Win.UIElementBorderStyle.Dotted == borderStyle)
                {
                    if (SpinButtonDisplayStyle.OnLeft == editorElement.MaskedEdit.SpinButtonDisplayStyle)
                        rectInsideBorders.X--;
                    else
                        rectInsideBorders.X++;

                    rectInsideBorders.Y--;
                    rectInsideBorders.Height += 2;
                    adjustedAnyway = true;
                }
            }

            // Integer division gives any odd pixel to the bottom button. Example: a height of 17
            // gives a top of 8 and a bottom of 9.
            int topHeight = rectInsideBorders.Height / 2;

            // Set the rectangle for the Increment button
            this.buttonInc.Rect = new System.Drawing.Rectangle(
                rectInsideBorders.X,
                rectInsideBorders.Y,
                rectInsideBorders.Width,
                topHeight );

            int nTopOfBottomRect = rectInsideBorders.Y + topHeight;
            
            // add one to the top for the borderless increment button
            if (UIElementButtonStyle.Borderless == buttonStyle || adjustedAnyway)
                nTopOfBottomRect ++;

            // Set the rectangle for the Decrement button
            rectInsideBorders.Height = System.Math.Max(0, rectInsideBorders.Bottom - nTopOfBottomRect);
            rectInsideBorders.Y = nTopOfBottomRect;

            // Use the leftover rectangle for the decrement button.
            this.buttonDec.Rect = rectInsideBorders;

            // Enabled state is computed again on each layout, so limits reached outside a click
            // are shown too.
            this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);
            this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);

            // The increment button is added first, ahead of the decrement button.
            ChildElements.Add(this.buttonInc);
            ChildElements.Add(this.buttonDec);
        }

        private UIElementEventHandler ElementClickHandler
        {
            get
            {
                if (this.uiElementEventHandler == null)
                {
                    this.uiElementEventHandler = new UIElementEventHandler(this.OnElementClick);
                }
                return this.uiElementEventHandler;
            }
        }

        /// <summary>
        /// Elements that are not spin scroll buttons are ignored. After spinning, both buttons are
        /// checked again, because a spin can reach one limit and leave the other.
        /// </summary>
        private void OnElementClick(object sender, UIElementEventArgs e)
        {
            EditorWithMaskSpinScrollButtonUIElement ScrollElement = e.Element as EditorWithMaskSpinScrollButtonUIElement;
            if (null == ScrollElement)
                return;

            this.SpinButtonClick(ScrollElement.Direction);
            
            // Both buttons are checked for null before their enabled state is refreshed.
            if (null != buttonDec)
                this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);
            if (null != buttonInc)
                this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);
        }

        /// <summary>
        /// When there is no editor ancestor or no EditInfo, a click does nothing, even though
        /// CanSpin may have left the button enabled through the owner check.
        /// </summary>
        private void SpinButtonClick( System.Windows.Forms.ScrollButton direction )
        {
            // Use the OnSpin of the EditInfo if the EditInfo is available.
            //
            if (this.MaskedEditEmbeddableElement != null && this.MaskedEditEmbeddableElement.EditInfo != null)
            {
                bool spinDirectionUp =
                    System.Windows.Forms.ScrollButton.Up == direction
                    || System.Windows.Forms.ScrollButton.Right == direction;

                // Call the Spin method of the EditInfo.
                // Like with CanSpin above, treat Up and Right directions the same as spinning up.
                bool wrapAround = false;
                // Wrap-around is turned off, so spinning stops at a limit instead of cycling.
                this.MaskedEditEmbeddableElement.EditInfo.Spin(spinDirectionUp, wrapAround, true);
            }
        }
    }
}
