// Stand-in for the Infragistics.Win UI element: a rectangle of a control that lays out its child elements, draws itself in phases with System.Drawing, and takes the mouse.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract class UIElement
    {
        protected Rectangle rectValue;
        protected UIElement parentElement;
        protected UIElementsCollection childElementsCollection;
        /// <summary>True when the child elements must be laid out again.</summary>
        protected bool childElementsCollectionDirty = true;
        private bool disposed;
        private bool enabled = true;
        private bool isDrawing;
        private object primaryContext;

        protected UIElement(UIElement parent)
        {
            this.parentElement = parent;
        }

        #region Tree

        public UIElement Parent { get { return this.parentElement; } }

        /// <summary>The control the element belongs to: its parent's, unless a control element says otherwise.</summary>
        public virtual Control Control { get { return this.parentElement != null ? this.parentElement.Control : null; } }

        public ControlUIElementBase ControlElement
        {
            get
            {
                for (UIElement e = this; e != null; e = e.parentElement)
                {
                    ControlUIElementBase control = e as ControlUIElementBase;
                    if (control != null)
                        return control;
                }
                return null;
            }
        }

        public UIElementsCollection ChildElements
        {
            get
            {
                if (this.childElementsCollection == null)
                    this.childElementsCollection = new UIElementsCollection(this.ChildElementArrayCapacity);
                return this.childElementsCollection;
            }
        }

        /// <summary>The first size of the child element collection.</summary>
        protected virtual int ChildElementArrayCapacity { get { return 4; } }

        /// <summary>True for an element that scrolls its content when the mouse pans vertically over it.</summary>
        protected virtual bool SupportsVerticalMousePanning { get { return false; } }

        /// <summary>Scrolls the content by the panned distance (negative: up).</summary>
        protected virtual void OnMousePanVertical(int delta) { }

        public bool HasChildElementsCollection { get { return this.childElementsCollection != null; } }

        /// <summary>The object the element shows, found by GetContext.</summary>
        public object PrimaryContext
        {
            get { return this.primaryContext; }
            set { this.primaryContext = value; }
        }

        public bool Disposed { get { return this.disposed; } }

        /// <summary>True while the element, or an element it lies in, is being drawn: changes made then need no new paint.</summary>
        public bool IsDrawing
        {
            get
            {
                for (UIElement e = this; e != null; e = e.parentElement)
                    if (e.isDrawing)
                        return true;
                return false;
            }
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            if (this.childElementsCollection != null)
                foreach (UIElement child in this.childElementsCollection)
                    child.Dispose();
            this.OnDispose();
        }

        protected virtual void OnDispose() { }

        /// <summary>This element, or its nearest ancestor, of the type.</summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = this; e != null; e = e.parentElement)
                if (type.IsInstanceOfType(e))
                    return e;
            return null;
        }

        public static UIElement GetCommonAncestor(UIElement element1, UIElement element2)
        {
            for (UIElement a = element1; a != null; a = a.parentElement)
                for (UIElement b = element2; b != null; b = b.parentElement)
                    if (a == b)
                        return a;
            return null;
        }

        public UIElement GetDescendant(Type type) { return this.GetDescendant(type, (object[])null); }

        public UIElement GetDescendant(Type type, object context)
        {
            return this.GetDescendant(type, context == null ? null : new object[] { context });
        }

        /// <summary>The first element below this one, depth first, of the type whose contexts include all those given.</summary>
        public UIElement GetDescendant(Type type, object[] contexts)
        {
            if (this.childElementsCollection == null)
                return null;
            foreach (UIElement child in this.childElementsCollection)
            {
                if (type.IsInstanceOfType(child) && child.HasContexts(contexts))
                    return child;
                if (child.ContinueDescendantSearch(type, contexts))
                {
                    UIElement found = child.GetDescendant(type, contexts);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        private bool HasContexts(object[] contexts)
        {
            if (contexts == null)
                return true;
            foreach (object context in contexts)
                if (context != null && !object.Equals(this.GetContext(context.GetType(), true), context))
                    return false;
            return true;
        }

        /// <summary>False stops GetDescendant from looking below this element.</summary>
        protected virtual bool ContinueDescendantSearch(Type type, object[] contexts) { return true; }

        public object GetContext() { return this.primaryContext; }

        public object GetContext(Type type) { return this.GetContext(type, false); }

        /// <summary>The element's context of the type, or with checkParentElementContexts, the nearest ancestor's.</summary>
        public virtual object GetContext(Type type, bool checkParentElementContexts)
        {
            if (this.primaryContext != null && IsContextOfType(this.primaryContext, type))
                return this.primaryContext;
            if (checkParentElementContexts && this.parentElement != null)
                return this.parentElement.GetContext(type, true);
            return null;
        }

        public static bool IsContextOfType(object context, Type type)
        {
            return context != null && (type == null || type.IsInstanceOfType(context));
        }

        /// <summary>Takes the first element of the type (exactly, or also a derived type) out of a list of old child elements, to be used again.</summary>
        public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool exactTypeMatch)
        {
            return ExtractExistingElement(elements, type, exactTypeMatch, null);
        }

        /// <summary>As above, taking only an element whose primary context is the one given, when one is given.</summary>
        public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool exactTypeMatch, object context)
        {
            if (elements == null)
                return null;
            for (int i = 0; i < elements.Count; i++)
            {
                UIElement element = elements[i] as UIElement;
                if (element == null || element.Disposed)
                    continue;
                if (exactTypeMatch ? element.GetType() != type : !type.IsInstanceOfType(element))
                    continue;
                if (context != null && !object.Equals(element.primaryContext, context))
                    continue;
                elements.RemoveAt(i);
                return element;
            }
            return null;
        }

        #endregion

        #region Layout

        public Rectangle Rect
        {
            get { return this.rectValue; }
            set
            {
                if (this.rectValue == value)
                    return;
                this.rectValue = value;
                this.childElementsCollectionDirty = true;
            }
        }

        public Rectangle RectInsideBorders
        {
            get
            {
                UIElementBorderWidths widths = this.GetBorderWidths(this.BorderStyle, this.BorderSides);
                Rectangle rect = this.rectValue;
                return new Rectangle(rect.X + widths.Left, rect.Y + widths.Top,
                    Math.Max(0, rect.Width - widths.Left - widths.Right), Math.Max(0, rect.Height - widths.Top - widths.Bottom));
            }
        }

        /// <summary>The part of the element not clipped away by ancestors that clip their children.</summary>
        public Rectangle ClipRect
        {
            get
            {
                Rectangle rect = this.rectValue;
                for (UIElement e = this.parentElement; e != null; e = e.parentElement)
                    if (e.ClipChildren)
                        rect.Intersect(e.ClipRectChildren);
                return rect;
            }
        }

        public virtual UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
            set { }
        }

        public virtual Border3DSide BorderSides
        {
            get { return Border3DSide.All; }
            set { }
        }

        public virtual UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
        {
            return DrawUtility.CalculateBorderWidths(style, sides, this);
        }

        /// <summary>Enabled unless set off, or its parent is off.</summary>
        public virtual bool Enabled
        {
            get { return this.enabled && (this.parentElement == null || this.parentElement.Enabled); }
            set { this.enabled = value; }
        }

        public virtual Cursor Cursor
        {
            get { return null; }
            set { }
        }

        public virtual bool Adjustable { get { return false; } }

        public virtual bool PointInAdjustableArea(Point point) { return false; }

        public virtual Cursor GetAdjustableCursor(Point point) { return null; }

        public virtual bool CancelCaptureOnEscape { get { return true; } }

        protected virtual bool ClipSelf { get { return false; } }

        protected virtual bool ClipChildren { get { return false; } }

        protected virtual Rectangle ClipRectChildren { get { return this.RectInsideBorders; } }

        /// <summary>The part of the invalid area a child draws into.</summary>
        protected virtual Rectangle IntersectChildElementInvalidRect(UIElement element, Rectangle invalidRect)
        {
            return Rectangle.Intersect(invalidRect, element.rectValue);
        }

        /// <summary>Lays out the child elements; called when they are out of date.</summary>
        protected virtual void PositionChildElements() { }

        public void VerifyChildElements() { this.VerifyChildElements(this.ControlElement, false); }

        public void VerifyChildElements(bool recursive) { this.VerifyChildElements(this.ControlElement, recursive); }

        protected virtual void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
        {
            if (this.childElementsCollectionDirty)
            {
                this.childElementsCollectionDirty = false;
                IUIElementCreationFilter filter = GetUltraControl(controlElement) != null ? GetUltraControl(controlElement).CreationFilter : null;
                if (filter == null || !filter.BeforeCreateChildElements(this))
                    this.PositionChildElements();
                if (filter != null)
                    filter.AfterCreateChildElements(this);
            }
            if (recursive && this.childElementsCollection != null)
                foreach (UIElement child in this.childElementsCollection)
                    child.VerifyChildElements(controlElement, true);
        }

        private static IUltraControl GetUltraControl(ControlUIElementBase controlElement)
        {
            return controlElement != null ? controlElement.UltraControl : null;
        }

        public void DirtyChildElements() { this.DirtyChildElements(true); }

        /// <summary>Marks the child elements out of date, so they are laid out again before the next use.</summary>
        public void DirtyChildElements(bool invalidate)
        {
            this.childElementsCollectionDirty = true;
            UIElement control = this.ControlElement;
            if (control != null)
                control.InternalSetElementsChanged();
            if (invalidate)
                this.Invalidate();
        }

        protected virtual void InternalSetElementsChanged() { }

        /// <summary>Moves the element, and with recursive its descendants, by the distance given.</summary>
        public void Offset(int deltaX, int deltaY, bool recursive)
        {
            this.rectValue.Offset(deltaX, deltaY);
            if (recursive && this.childElementsCollection != null)
                foreach (UIElement child in this.childElementsCollection)
                    child.Offset(deltaX, deltaY, true);
        }

        public void Invalidate() { this.Invalidate(false); }

        public void Invalidate(bool invalidateChildren)
        {
            Control control = this.Control;
            if (control == null || control.IsDisposed || !control.IsHandleCreated || this.IsDrawing)
                return;
            Rectangle rect = this.ClipRect;
            if (!rect.IsEmpty)
                control.Invalidate(rect, invalidateChildren);
        }

        #endregion

        #region Hit testing

        public virtual bool Contains(Point point, bool ignoreClipping)
        {
            return ignoreClipping ? this.rectValue.Contains(point) : this.ClipRect.Contains(point);
        }

        public bool Contains(Point point) { return this.Contains(point, false); }

        public bool PointInElement(Point point) { return this.Contains(point, false); }

        public bool PointInElement(Point point, bool ignoreClipping) { return this.Contains(point, ignoreClipping); }

        /// <summary>The element's shape when it is not its rectangle; null for a rectangle.</summary>
        public virtual Region Region { get { return null; } }

        /// <summary>The deepest element under the point, the last drawn winning; null when the point is outside.</summary>
        public UIElement ElementFromPoint(Point point)
        {
            if (!this.Contains(point, false))
                return null;
            this.VerifyChildElements(this.ControlElement, false);
            if (this.childElementsCollection != null)
                for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
                {
                    UIElement found = this.childElementsCollection[i].ElementFromPoint(point);
                    if (found != null)
                        return found;
                }
            return this;
        }

        /// <summary>The deepest adjustable element whose adjustable area holds the point.</summary>
        public UIElement AdjustableElementFromPoint(Point point)
        {
            for (UIElement e = this.ElementFromPoint(point); e != null; e = e.parentElement)
                if (e.Adjustable && e.PointInAdjustableArea(point))
                    return e;
            return null;
        }

        #endregion

        #region Mouse

        /// <summary>The element that takes a mouse hover here: this one or the nearest ancestor that wants it.</summary>
        public UIElement ElementToReceiveMouseHover
        {
            get
            {
                for (UIElement e = this; e != null; e = e.parentElement)
                    if (e.WantsMouseHoverNotification)
                        return e;
                return null;
            }
        }

        protected virtual bool WantsMouseHoverNotification { get { return false; } }

        /// <summary>True while this element has the mouse captured.</summary>
        public bool HasCapture
        {
            get
            {
                ControlUIElementBase control = this.ControlElement;
                return control != null && control.ElementWithMouseCapture == this;
            }
        }

        /// <summary>The tooltip provider of the element, if it shows one.</summary>
        public IToolTipItem ToolTipItem { get; set; }

        /// <summary>The selectable item behind the element: its own context or an ancestor's.</summary>
        public virtual Infragistics.Shared.ISelectableItem SelectableItem
        {
            get { return this.GetContext(typeof(Infragistics.Shared.ISelectableItem), true) as Infragistics.Shared.ISelectableItem; }
        }

        /// <summary>True when the element handled the press; captureMouseForElement set makes the element take the mouse.</summary>
        protected internal virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            return this.parentElement != null && this.parentElement.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>True tells the control element to ignore the click that follows.</summary>
        protected internal virtual bool OnMouseUp(MouseEventArgs e)
        {
            return this.parentElement != null && this.parentElement.OnMouseUp(e);
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            if (this.parentElement != null)
                this.parentElement.OnMouseMove(e);
        }

        /// <summary>Raised when the element is clicked, before the click is passed to its parent.</summary>
        public event EventHandler Clicked;

        protected internal virtual void OnClick()
        {
            if (this.Clicked != null)
                this.Clicked(this, EventArgs.Empty);
            if (this.parentElement != null)
                this.parentElement.OnClick();
        }

        protected internal virtual void OnDoubleClick(bool adjustableArea)
        {
            if (this.parentElement != null)
                this.parentElement.OnDoubleClick(adjustableArea);
        }

        protected internal virtual void OnMouseEnter() { }

        protected internal virtual void OnMouseLeave() { }

        protected internal virtual void OnMouseHover() { }

        protected internal virtual void OnCaptureAborted() { }

        #endregion

        #region Drawing

        /// <summary>Draws the element and its children into the graphics, within the invalid rectangle.</summary>
        public virtual void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
        {
            this.Draw(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false);
        }

        /// <summary>Draws the element and its children; forceDrawAsFocused draws the focus cue whether or not the control has the focus.</summary>
        public void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool forceDrawAsFocused)
        {
            ControlUIElementBase controlElement = this.ControlElement;
            IUltraControl ultraControl = GetUltraControl(controlElement);
            bool usesThemes = ultraControl != null && ultraControl.SupportThemes && XPThemes.IsThemeActive;
            using (DrawCache cache = new DrawCache(graphics, this, alphaBlendMode, doubleBuffer))
            {
                AppearanceData appearance = new AppearanceData();
                UIElementDrawParams drawParams = new UIElementDrawParams(this, cache, invalidRectangle, ref appearance, false, usesThemes, forceDrawAsFocused);
                this.DrawElement(ref drawParams, invalidRectangle, ultraControl != null ? ultraControl.DrawFilter : null, ref appearance, false);
            }
        }

        private void DrawElement(ref UIElementDrawParams drawParams, Rectangle invalidRect, IUIElementDrawFilter filter, ref AppearanceData parentAppearance, bool hasParentAppearance)
        {
            if (this.rectValue.Width <= 0 || this.rectValue.Height <= 0)
                return;
            Rectangle invalid = Rectangle.Intersect(invalidRect, this.rectValue);
            if (invalid.IsEmpty)
                return;

            this.VerifyChildElements(drawParams.ControlElement, false);
            this.OnBeforeDraw();

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requested = AppearancePropFlags.AllRender;
            if (hasParentAppearance)
            {
                this.InitAppearance(ref appearance, ref requested);
                if (requested != AppearancePropFlags.NotSet)
                    AppearanceData.Merge(ref appearance, ref parentAppearance, ref requested);
            }
            else
                this.ResolveAppearance(ref appearance, ref requested);
            drawParams.ReInitParams(this, ref appearance);
            drawParams.InitUIElement(this, invalid);

            Graphics graphics = drawParams.Graphics;
            Region oldClip = null;
            if (this.ClipSelf)
            {
                oldClip = graphics.Clip;
                graphics.SetClip(this.ClipRect, System.Drawing.Drawing2D.CombineMode.Intersect);
            }

            DrawPhase phases = filter != null ? filter.GetPhasesToFilter(ref drawParams) : DrawPhase.None;
            this.isDrawing = true;
            try
            {
                if (this.Filter(filter, phases, DrawPhase.BeforeDrawElement, ref drawParams))
                    return;

                bool themed = false;
                if (!this.Filter(filter, phases, DrawPhase.BeforeDrawTheme, ref drawParams))
                    themed = drawParams.UsesThemes && this.DrawTheme(ref drawParams);
                this.Filter(filter, phases, DrawPhase.AfterDrawTheme, ref drawParams);

                if (!themed)
                {
                    if (!this.Filter(filter, phases, DrawPhase.BeforeDrawBackColor, ref drawParams))
                        this.DrawBackColor(ref drawParams);
                    this.Filter(filter, phases, DrawPhase.AfterDrawBackColor, ref drawParams);

                    if (!this.Filter(filter, phases, DrawPhase.BeforeDrawImageBackground, ref drawParams))
                        this.DrawImageBackground(ref drawParams);
                    this.Filter(filter, phases, DrawPhase.AfterDrawImageBackground, ref drawParams);

                    if (!this.Filter(filter, phases, DrawPhase.BeforeDrawBorders, ref drawParams))
                        this.DrawBorders(ref drawParams);
                    this.Filter(filter, phases, DrawPhase.AfterDrawBorders, ref drawParams);
                }

                if (!this.Filter(filter, phases, DrawPhase.BeforeDrawImage, ref drawParams))
                    this.DrawImage(ref drawParams);
                this.Filter(filter, phases, DrawPhase.AfterDrawImage, ref drawParams);

                if (!this.Filter(filter, phases, DrawPhase.BeforeDrawForeground, ref drawParams))
                    this.DrawForeground(ref drawParams);
                this.Filter(filter, phases, DrawPhase.AfterDrawForeground, ref drawParams);

                this.childDrawInvalid = invalid;
                this.childDrawFilter = filter;
                drawParams.ReInitParams(this, ref appearance);
                this.DrawChildElements(ref drawParams);
                drawParams.ReInitParams(this, ref appearance);
                drawParams.InitUIElement(this, invalid);

                if (this.DrawsFocusRect && (drawParams.ForceDrawAsFocused || this.HasFocus))
                    this.DrawFocus(ref drawParams);

                this.OnAfterDraw(ref drawParams);
            }
            finally
            {
                this.isDrawing = false;
                if (oldClip != null)
                {
                    graphics.Clip = oldClip;
                    oldClip.Dispose();
                }
            }
        }

        private bool Filter(IUIElementDrawFilter filter, DrawPhase phases, DrawPhase phase, ref UIElementDrawParams drawParams)
        {
            drawParams.SetDrawPhase(phase);
            return (phases & phase) != 0 && filter.DrawElement(phase, ref drawParams);
        }

        private Rectangle childDrawInvalid;
        private IUIElementDrawFilter childDrawFilter;

        /// <summary>Draws the child elements within the invalid part of this element, with the appearance the draw params hold.</summary>
        protected virtual void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            AppearanceData appearance = drawParams.AppearanceData;
            this.DrawChildElements(ref drawParams, this.childDrawInvalid, this.childDrawFilter, ref appearance);
        }

        private void DrawChildElements(ref UIElementDrawParams drawParams, Rectangle invalid, IUIElementDrawFilter filter, ref AppearanceData appearance)
        {
            if (this.childElementsCollection == null || this.childElementsCollection.Count == 0)
                return;
            Graphics graphics = drawParams.Graphics;
            Region oldClip = null;
            if (this.ClipChildren)
            {
                oldClip = graphics.Clip;
                graphics.SetClip(this.ClipRectChildren, System.Drawing.Drawing2D.CombineMode.Intersect);
            }
            try
            {
                UIElement[] children = new UIElement[this.childElementsCollection.Count];
                this.childElementsCollection.CopyTo(children, 0);
                foreach (UIElement child in children)
                {
                    Rectangle childInvalid = this.IntersectChildElementInvalidRect(child, invalid);
                    if (childInvalid.IsEmpty)
                        continue;
                    if (this.WantsDrawNotifications)
                        this.BeforeDrawChild(ref drawParams, drawParams.DrawPhase);
                    child.DrawElement(ref drawParams, childInvalid, filter, ref appearance, true);
                    if (this.WantsDrawNotifications)
                        this.AfterDrawChild(ref drawParams, drawParams.DrawPhase);
                }
            }
            finally
            {
                if (oldClip != null)
                {
                    graphics.Clip = oldClip;
                    oldClip.Dispose();
                }
            }
        }

        private bool HasFocus
        {
            get
            {
                Control control = this.Control;
                return control != null && control.ContainsFocus;
            }
        }

        /// <summary>Fills the appearance properties asked for that this element decides; the rest are left to its ancestors.</summary>
        protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }

        /// <summary>
        /// Resolves the element's appearance as it is drawn: the element decides first, and what it leaves unset
        /// is taken from its parent's resolved appearance.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.InitAppearance(ref appearance, ref requestedProps);
            if (this.parentElement == null || requestedProps == AppearancePropFlags.NotSet)
                return;
            AppearanceData parentAppearance = new AppearanceData();
            AppearancePropFlags parentRequested = requestedProps;
            this.parentElement.ResolveAppearance(ref parentAppearance, ref parentRequested);
            AppearanceData.Merge(ref appearance, ref parentAppearance, ref requestedProps);
        }

        protected virtual void OnBeforeDraw() { }

        protected virtual void OnAfterDraw(ref UIElementDrawParams drawParams) { }

        /// <summary>Draws the element with the XP theme; true when it did, and the plain drawing is skipped.</summary>
        protected virtual bool DrawTheme(ref UIElementDrawParams drawParams) { return false; }

        protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBackColor(drawParams.InvalidRect);
        }

        protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawImageBackground();
        }

        protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBorders();
        }

        protected virtual void DrawImage(ref UIElementDrawParams drawParams) { }

        protected virtual void DrawForeground(ref UIElementDrawParams drawParams) { }

        protected virtual bool DrawsFocusRect { get { return false; } }

        protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawFocusRectangle();
        }

        protected virtual bool WantsDrawNotifications { get { return false; } }

        protected virtual void BeforeDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase) { }

        protected virtual void AfterDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase) { }

        #endregion
    }
}
