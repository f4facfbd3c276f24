using System;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UIElement for notes.
    /// </summary>
    public class NoteUIElement : UIElement
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public NoteUIElement(UIElement parent) : base(parent)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="note">The note being displayed.</param>
        public NoteUIElement(UIElement parent, Note note) : base(parent)
        {
            this.PrimaryContext = note;
        }
        #endregion //Constructor

        /// <summary>
        /// Used internally to get the ISelectableItem associated with the element.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get { return this.Note; }
        }

        /// <summary>
        /// UIElement override that returns the border that should be drawn for the UIElement. This value can be 
        /// dynamically calculated.
        /// </summary>
        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

        #region ClipChildren
        /// <summary>
        /// UIElement override that indicates whether the clipping area for the child elements should 
        /// be clipped to this elements clipping region.
        /// </summary>
        protected override bool ClipChildren { get { return true; } }
        #endregion //ClipChildren

        #region PositionChildElements
        /// <summary>
        /// Used internally for child element positioning. Does not cause repainting or invalidation of the control.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Recreate the child element list
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear();
            
            this.AddChildUIElements();
        }
        #endregion //PositionChildElements

        #region OnMouseEnter
        //
        /// <summary>
        /// Called when the mouse enters this element.
        /// </summary>
        protected override void OnMouseEnter()
        {
            UltraMonthViewSingleBase mvControl = (UltraMonthViewSingleBase)this.Control;

            // If in the the edit mode or if the calendar window is not active, do not show the 
            // tool tip for this note.
            Form frm = mvControl.FindForm();
            // No tooltip is shown while editing, while an activity is being dragged, when tooltips
            // are turned off, or when the form holding the control is not the active form. A
            // control with no form still shows it.
            if (mvControl.IsInEditMode || (frm != null && Form.ActiveForm != frm) || mvControl.isDraggingActivity || mvControl.ShouldDisplayNoteTooltips == false)
            {
                base.OnMouseEnter();
                return;
            }

            // Show the full text in the ToolTip for the note, up to 1024 characters.
            // 
            string toolTipText = "";

            // The tooltip text is limited to 1024 characters. For example, a 1500-character
            // description shows its first 1024 characters followed by "...".
            if (this.Note.Description.Length > 1024)
                toolTipText = this.Note.Description.Substring(0, 1024) + "...";
            else
                toolTipText = this.Note.Description;

            mvControl.toolTip.ToolTipText = toolTipText;

            // The element's top-left corner is converted to screen coordinates because the tooltip
            // is positioned in screen space.
            Point point = mvControl.PointToScreen(new Point(this.Rect.X, this.Rect.Y));
            Rectangle rect = this.Rect;

            // The tooltip width is fixed at 152 pixels whatever the element's width. The element's
            // height is kept.
            rect.Width = 152;
            rect.X = point.X;
            rect.Y = point.Y;

            mvControl.toolTip.Show(rect);


            base.OnMouseEnter();
        }

        #endregion //OnMouseEnter

        #region OnMouseLeave
        //
        /// <summary>
        /// Called when the mouse leaves this element.
        /// </summary>
        protected override void OnMouseLeave()
        {
            UltraMonthViewSingleBase mvControl = (UltraMonthViewSingleBase)this.Control;

            // Hiding the tooltip here pairs with Show in OnMouseEnter, so it never stays up after
            // the mouse leaves.
            mvControl.toolTip.Hide();

            base.OnMouseLeave();
        }
        #endregion //OnMouseLeave

        #region InitAppearance
        /// <summary>
        /// Used by the appearance holder to set some initial appearance settings that are needed for an element. 
        /// </summary>
        /// <param name="appearance">The uninitialized appearance structure.</param>
        /// <param name="requestedProps">The properties that were requested from the appearance holder.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

            control.ResolveNoteAppearance(this.Note, ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        #region GetEditControlRect
        /// <summary>
        /// Returns the rect used for an edit control used to edit the note. The rect
        /// is retunred in control's coordinates.
        /// </summary>
        /// <returns>A Rectangle object</returns>
        internal Rectangle GetEditControlRect()
        {
            int left = this.RectInsideBorders.Left;
            int top = this.RectInsideBorders.Top;


            // The edit box is at least 200 pixels wide even when the note element is narrower.
            int width = Math.Max(this.RectInsideBorders.Width, 200);
            // The height reaches down to the parent's inner bottom, less one pixel so the parent's
            // border stays visible. It is raised to at least 100 pixels below.
            int height = this.Parent.RectInsideBorders.Bottom - this.RectInsideBorders.Top - 1; //Added space for the border from the parent
            
            height = Math.Max(height, 100);

            return new Rectangle(left, top, width, height);
        }
        #endregion //GetEditControlRect

        #region Note

        //
        /// <summary>
        /// Gets a reference to the Note.
        /// </summary>
        public Note Note
        {
            get
            {
                return (Note)this.PrimaryContext;
            }
        }
        #endregion //Note

        #region AddChildUIElements
        //
        // Create or reuse the image and text child elements.
        //
        private void AddChildUIElements()
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = (AppearancePropFlags)0L;

            // Request every appearance property so the image, font and alignment values are all
            // resolved at once.
            flags = (AppearancePropFlags)0x3FFFFFFFFL;

            control.ResolveNoteAppearance(this.Note, ref appData, ref flags);

            ImageUIElement imageElement = null;
            Font ourFontCached = Control.Font;
            Font ourOriginalFont = null;

            if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                Image img = appData.Image as Image;

                if (null != img)
                {
                    imageElement = new ImageUIElement(this, img);

                    this.ChildElements.Add(imageElement);

                    control.AlignImageUIElement(imageElement, control.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
                }
            }


            // setup the font
            // 
            if (appData.HasFontData)
            {
                // we're going to dispose this new font in the recreate child ui elements
                ourOriginalFont = appData.CreateFont(ourFontCached);
                
                if (ourOriginalFont != null)
                    ourFontCached = ourOriginalFont;  
            }

            // For note layouts, only one line is displayed at a time in the calendar 
            // control. A tooltip appears for displaying the whole text. The text
            // that has to be displayed on the calendar control is extracted from  
            // the note using the method below.
            
            // Note that the full text will be displayed in the tooltip for the note.

            string noteString = this.Note.Description;

            // Only the first line is drawn in the cell. The full description is shown in the
            // tooltip from OnMouseEnter.
            noteString = control.GetFirstLineOfString(noteString);

            TextUIElement textUIElement = new TextUIElement(this, noteString );

            if ( imageElement == null )
            {
                textUIElement.Rect = this.RectInsideBorders;
            }
            else
            {
                Rectangle rect = this.RectInsideBorders;
            	
                if ( appData.ImageHAlign == Infragistics.Win.HAlign.Left )
                {
                    rect.X += imageElement.Rect.Width;
                    rect.Width -= imageElement.Rect.Width;
                }
                else if ( appData.ImageHAlign == Infragistics.Win.HAlign.Right )
                {
                    rect.Width -= imageElement.Rect.Width;
                }

                textUIElement.Rect = rect;
            }

            this.ChildElements.Add(textUIElement);

            // The font made from the appearance data is disposed here. Child elements must not
            // keep a reference to it.
            if (ourOriginalFont != null)
                ourOriginalFont.Dispose();
        }
        #endregion //AddChildUIElements
    }
}
