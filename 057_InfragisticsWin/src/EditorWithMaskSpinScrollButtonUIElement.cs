/*
 * Draws and handles one half of the masked editor's spin button pair. It keeps a pushed flag
 * between mouse down and mouse up, and uses that flag, the ancestor editor's display style and its
 * active state to choose colors, borders and arrow state. InitAppearance resolves appearance from
 * the editor's owner, fills system-color defaults for colors still unset, and then overrides
 * colors and gradients for OfficeXP and Office2003. OnMouseDown raises the editor's mouse down
 * event; on a left click in an enabled editor that is not in edit mode, it may enter edit mode and
 * focus the control instead of pressing the button. DrawBorders and DrawForeground draw the Office
 * styles themselves and hand other cases to the base class.
 */
using System.Windows.Forms;

namespace Infragistics.Win
{
    internal class EditorWithMaskSpinScrollButtonUIElement : ScrollButtonUIElement
    {
        /// <summary>
        /// Kept so that Direction and DrawTheme can read the direction the button was built with.
        /// </summary>
        private System.Windows.Forms.ScrollButton direction;
        /// <summary>
        /// Set true in OnMouseDown and false in OnMouseUp. It is read by InitAppearance,
        /// DrawBorders and DrawForeground.
        /// </summary>
        private bool pushed = false;

        internal EditorWithMaskSpinScrollButtonUIElement(EditorWithMaskSpinButtonUIElement parent, System.Windows.Forms.ScrollButton direction, int autoRepeatDelay, int initialDelay)
            : base(parent, direction, autoRepeatDelay, initialDelay)
        {
            this.direction = direction;
        }

        /// <summary>
        /// A set bit in flags marks a property as still unresolved. Each property assigned here has
        /// its bit cleared, so later resolution steps leave it alone.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appData, ref Infragistics.Win.AppearancePropFlags flags)
        {
            // Setup the default values for the spin buttons.
            //
            EditorWithMaskEmbeddableUIElement embeddableEditorElement =
                (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));

            // The owner resolves the Button area first, and hot tracking follows the editor
            // element.
            if (embeddableEditorElement != null)
                embeddableEditorElement.Owner.ResolveAppearance(embeddableEditorElement.OwnerContext,
                    ref appData, ref flags, EmbeddableEditorArea.Button, embeddableEditorElement.IsHotTracking);

            // XOR clears the bit only because the check has just shown that it is set. Colors the
            // owner left unresolved fall back to Control and ControlText.
            if ((AppearancePropFlags.BackColor & flags) == AppearancePropFlags.BackColor)
            {
                appData.BackColor = System.Drawing.SystemColors.Control;
                flags ^= AppearancePropFlags.BackColor;
            }

            if ((AppearancePropFlags.ForeColor & flags) == AppearancePropFlags.ForeColor)
            {
                appData.ForeColor = System.Drawing.SystemColors.ControlText;
                flags ^= AppearancePropFlags.ForeColor;
            }


            // Only do this logic if the editor is UltraMaskedEdit. This logic applies more to the
            // UltraMaskedEdit with the borderstyle flat and themes enabled than the editor with multiple
            // bodies.
            //
            if (embeddableEditorElement != null)
            {
                EmbeddableElementDisplayStyle displayStyle = embeddableEditorElement.DisplayStyle;
                bool drawActive = embeddableEditorElement.DrawAsActive;

                // The remaining steps override colors, gradients and borders only for the OfficeXP
                // and Office2003 styles.
                if (EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle)
                {
                    // Set the gradient style.
                    //
                    if (EmbeddableElementDisplayStyle.OfficeXP == displayStyle)
                        appData.BackGradientStyle = GradientStyle.None;
                    else
                        appData.BackGradientStyle = GradientStyle.Vertical;
                      
                    // The gradient style is always claimed here, even though later steps may
                    // change only some of the colors.
                    flags &= ~AppearancePropFlags.BackGradientStyle;

                    if (drawActive)
                    {
                        if (EmbeddableElementDisplayStyle.OfficeXP == displayStyle)
                        {
                            if (this.pushed == true)
                                appData.BackColor = Shared.XPItemColor.HighlightMouseDown;
                            else
                                appData.BackColor = Shared.XPItemColor.HighlightMouseOver;
                        }
                        else
                        {
                            // The pressed state swaps the light and dark colors, which reverses
                            // the vertical gradient so the button looks pressed in.
                            if (this.pushed == false)
                            {
                                appData.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
                                appData.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
                            }
                            else
                            {
                                appData.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
                                appData.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
                            }

                            flags &= ~AppearancePropFlags.BackColor2;
                        }

                        // Clears the BackColor bit for both styles, after either branch has set
                        // the color.
                        flags &= ~AppearancePropFlags.BackColor;

                        if (this.pushed == true)
                        {
                            // Set the ForeColor if the spin button is pushed.
                            //
                            // If the style is not Office2003 and the control is an UltraControlBase
                            // with support themes off, or themes are not supported, then ...
                            //
                            UltraControlBase controlBase = this.Control as UltraControlBase;
                            // && binds more tightly than ||. The test is therefore (not
                            // Office2003, and an UltraControlBase with themes off) or themes not
                            // supported at all. So Office2003 without theme support still gets
                            // HighlightText.
                            if (EmbeddableElementDisplayStyle.Office2003 != displayStyle && controlBase != null && !controlBase.SupportThemes
                                || !XPThemes.ThemesSupported)
                            {
                                appData.ForeColor = System.Drawing.SystemColors.HighlightText;
                                flags &= ~AppearancePropFlags.ForeColor;
                            }
                        }
                    }
                    else
                    {
                        // When the editor is not active, both OfficeXP and Office2003 use the
                        // toolbar gradient colors.
                        appData.BackColor = Infragistics.Win.Office2003Colors.ToolbarGradientLight;
                        appData.BackColor2 = Infragistics.Win.Office2003Colors.ToolbarGradientDark;

                        flags &= ~AppearancePropFlags.BackColor;
                        flags &= ~AppearancePropFlags.BackColor2;
                    }

                    // When inactive, the border takes the back color just chosen, so it blends
                    // into the button.
                    if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP)
                        appData.BorderColor = drawActive ? Infragistics.Shared.XPItemColor.HighlightBorder : appData.BackColor;
                    else
                        appData.BorderColor = drawActive ? Office2003Colors.ToolBorder : appData.BackColor;

                    flags &= ~AppearancePropFlags.BorderColor;
                }
            }
        }

        /// <summary>
        /// pushed is set before any early return, so every path through this method leaves the
        /// button marked as pushed until mouse up.
        /// </summary>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            this.pushed = true;

            EditorWithMaskSpinButtonUIElement parent = this.Parent as EditorWithMaskSpinButtonUIElement;

            // If we couldn't cast, simple end this part of the validation process...
            //
            if (null == parent)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Looks for the ancestor whose type the parent's editor reports as its embeddable
            // element type.
            EmbeddableUIElementBase embeddableEditorElement =
                (EmbeddableUIElementBase)this.GetAncestor(parent.MaskedEditEmbeddableElement.Editor.GetEmbeddableElementType());

            if (embeddableEditorElement == null)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);


            // The editor's mouse down event is raised for every button, with a flag saying whether
            // it was the left one.
            if (embeddableEditorElement != null)
                embeddableEditorElement.RaiseMouseDownEvent(embeddableEditorElement, e, e.Button == MouseButtons.Left);

            EmbeddableEditorOwnerBase owner = embeddableEditorElement.Owner;
            // When the owner is disabled, no edit mode handling happens.
            if (!owner.IsEnabled(embeddableEditorElement.OwnerContext))
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            if (e.Button == MouseButtons.Left)
            {
                EditorWithMask editor = embeddableEditorElement.Editor as EditorWithMask;

                if (null == editor)
                    return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

                // Counts as editing only when the editor is in edit mode and this very element is
                // the one being edited.
                bool isInEditMode = editor.IsInEditMode && editor.ElementBeingEdited == embeddableEditorElement;

                // If the cell is not in edit mode and it correctly responds to Click to Edit, 
                // put it into edit mode and return false so that the click-down does
                // not drop into the editor's element.
                //
                if (!isInEditMode && owner.EnterEditModeOnClick(embeddableEditorElement.OwnerContext))
                {
                    embeddableEditorElement.Editor.EnterEditMode(embeddableEditorElement);

                    // refetch in edit mode
                    isInEditMode = editor.IsInEditMode && editor.ElementBeingEdited == embeddableEditorElement;

                    // set focus to primary scrolling element
                    if (isInEditMode)
                    {
                        Control parentControl = embeddableEditorElement.Owner.GetControl(embeddableEditorElement.OwnerContext);

                        if (parentControl != null)
                            parentControl.Focus();

                        // Return true so that the spin button does not get the premature mouse down event.
                        return true;
                    }
                    else
                        return false; // return false so spin button does not get the premature mouse down event.
                }
            }

            // All other cases, including non-left buttons and elements already in edit mode, go on
            // to the base handling.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // pushed is cleared before the base runs, so any repaint it causes uses the released
            // look.
            this.pushed = false;
            return base.OnMouseUp(e);
        }

        /// <summary>
        /// The setter changes only the flag; it does not repaint.
        /// </summary>
        internal bool Pushed
        {
            get
            {
                return this.pushed;
            }
            set
            {
                if (this.pushed != value)
                {
                    this.pushed = value;
                }
            }
        }

        /// <summary>
        /// The style is always taken from the parent container, so both buttons share one style.
        /// </summary>
        public override Infragistics.Win.UIElementButtonStyle ButtonStyle
        {
            get
            {
                EditorWithMaskSpinButtonUIElement parent = this.Parent as EditorWithMaskSpinButtonUIElement;
                return parent.ButtonStyle;
            }
        }

        /// <summary>
        /// OfficeXP and Office2003 draw a solid border only when active, and an inactive button
        /// falls through to the base. Office2000 draws 3D lines when active and no border at all
        /// when inactive.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            EditorWithMaskEmbeddableUIElement embeddableEditorElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));

            // Only do this logic if the editor is UltraMaskedEdit. This logic applies more to the
            // UltraMaskedEdit with the borderstyle flat and themes enabled than the editor with multiple
            // bodies.
            //
            if (embeddableEditorElement != null)
            {
                EmbeddableElementDisplayStyle displayStyle = embeddableEditorElement.DisplayStyle;
                bool drawActive = embeddableEditorElement.DrawAsActive;

                if (EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle)
                {
                    // Draw the inner borders when active.
                    if (drawActive == true)
                    {
                        Border3DSide borderType;
                            
                        // The vertical line faces the text: Left when the spins are on the right,
                        // and Right when they are on the left.
                        if (embeddableEditorElement.MaskedEdit.SpinButtonDisplayStyle != SpinButtonDisplayStyle.OnLeft)
                            borderType = Border3DSide.Left;
                        else
                            borderType = Border3DSide.Right;

                        // Adds the edge between the two buttons. Example: the up button, with
                        // spins on the right, gets Left|Bottom.
                        borderType |= (this.Direction == ScrollButton.Up ? Border3DSide.Bottom : Border3DSide.Top);

                        drawParams.DrawBorders(UIElementBorderStyle.Solid, borderType);

                        return;
                    }
                }
                else if (EmbeddableElementDisplayStyle.Office2000 == displayStyle)
                {
                    if (drawActive == true)
                    {
                        // Draw the 3D border lines.
                        //
                        System.Drawing.Pen pColorForeLt = drawParams.GetPen(DrawCache.PenType.ControlLightLight, System.Drawing.SystemColors.ControlLightLight);
                        System.Drawing.Pen pColorFore = drawParams.GetPen(DrawCache.PenType.Control, System.Drawing.SystemColors.Control);
                        System.Drawing.Pen pColorForeDk = drawParams.GetPen(DrawCache.PenType.ControlDark, System.Drawing.SystemColors.ControlDark);
                        // Pushed puts dark lines at the top and right with light lines at the
                        // bottom, so the button looks sunken. Unpushed reverses this so it looks
                        // raised. The second column from the left takes the same shade as the top
                        // line.
                        if (this.pushed == true)
                        {
                            drawParams.Graphics.DrawLine(pColorForeDk, this.Rect.Left, this.Rect.Top, this.Rect.Right - 1, this.Rect.Top);
                            drawParams.Graphics.DrawLine(pColorForeLt, this.Rect.Left, this.Rect.Bottom - 1, this.Rect.Right - 1, this.Rect.Bottom - 1);
                            drawParams.Graphics.DrawLine(pColorFore, this.Rect.Left, this.Rect.Top, this.Rect.Left, this.Rect.Bottom - 1);
                            drawParams.Graphics.DrawLine(pColorForeDk, this.Rect.Left + 1, this.Rect.Top, this.Rect.Left + 1, this.Rect.Bottom - 2);
                            drawParams.Graphics.DrawLine(pColorForeLt, this.Rect.Right - 1, this.Rect.Top, this.Rect.Right - 1, this.Rect.Bottom - 1);
                        }
                        else
                        {
                            drawParams.Graphics.DrawLine(pColorForeLt, this.Rect.Left, this.Rect.Top, this.Rect.Right - 1, this.Rect.Top);
                            drawParams.Graphics.DrawLine(pColorForeDk, this.Rect.Left, this.Rect.Bottom - 1, this.Rect.Right - 1, this.Rect.Bottom - 1);
                            drawParams.Graphics.DrawLine(pColorFore, this.Rect.Left, this.Rect.Top, this.Rect.Left, this.Rect.Bottom - 1);
                            drawParams.Graphics.DrawLine(pColorForeLt, this.Rect.Left + 1, this.Rect.Top, this.Rect.Left + 1, this.Rect.Bottom - 2);
                            drawParams.Graphics.DrawLine(pColorForeDk, this.Rect.Right - 1, this.Rect.Top, this.Rect.Right - 1, this.Rect.Bottom - 1);
                        }
                    }

                    // Office2000 returns here in both states, so the base border is never drawn
                    // for that style.
                    return;
                }
            }

            // For all not handled cases just call base.
            //
            base.DrawBorders(ref drawParams);
        }

        /// <summary>
        /// Paints the element's glyph, picture and text.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            EditorWithMaskEmbeddableUIElement embeddableEditorElement =
                (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));

            if (embeddableEditorElement == null)
            {
                base.DrawForeground(ref drawParams);
                return;
            }

            // The style is read from the owner here, while the other methods read the element's
            // DisplayStyle.
            EmbeddableElementDisplayStyle DisplayStyle = embeddableEditorElement.Owner.GetDisplayStyle(embeddableEditorElement.OwnerContext);

            // For Office2000 always draw the spin button's arrow as an enabled, hot-tracked button.
            if (DisplayStyle == EmbeddableElementDisplayStyle.Office2000)
            {
                // The arrow state comes from pushed, and the style is always Button, whatever
                // ButtonStyle reports.
                if (pushed)
                {
                    drawParams.DrawArrowIndicator(this.Direction, this.Rect, this.Rect.Size,
                        UIElementButtonState.MouseDownAndOver, UIElementButtonStyle.Button, this.ButtonType, true, false);
                }
                else
                {
                    drawParams.DrawArrowIndicator(this.Direction, this.Rect, this.Rect.Size,
                        UIElementButtonState.MouseOver, UIElementButtonStyle.Button, this.ButtonType, true, false);
                }

                return;
            }

            // All other display styles draw their arrow through the base.
            base.DrawForeground(ref drawParams);

        }

        public ScrollButton Direction
        {
            get
            {
                return this.direction;
            }
        }

        protected override bool BaseArrowSizeOnSystemSize
        {
            get
            {
                // When drawn with themes enabled MaskedEdit spinbutton arrow should be smaller.
                return false;
            }
        }

        /// <summary>
        /// Draws the element using a theme enabled visual style
        /// </summary>
        /// <param name="drawParams">The drawing parameters</param>
        /// <returns>True if the element was drawn</returns>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams)
        {
            // Uses the stored direction and the base class's current ButtonState. The result
            // reports whether the themed drawing took place.
            return XPThemes.SpinButton.DrawSpinButton(this.direction, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState);
        }
    }
}
