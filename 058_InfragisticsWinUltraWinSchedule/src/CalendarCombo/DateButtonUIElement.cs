using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    /// <summary>
    /// Summary description for DateButtonElement.
    /// </summary>
    public class DateButtonUIElement : ButtonUIElement
    {
        #region Private Vars

        private DateButton              dateButton   = null;
        private UltraCalendarCombo      owningControl = null;

        #endregion Private Vars

        #region Constructor

        public DateButtonUIElement(UIElement parent, DateButton db)
            : base(parent)
        {
            if ( db == null )
                throw new System.ArgumentNullException();

            this.dateButton = db;

            // Assumes the control behind this element is an UltraCalendarCombo; any other control
            // fails the cast here.
            this.owningControl = (UltraCalendarCombo)this.ControlElement.UltraControl;

            // The caption is copied once here; a later caption change shows only after Reset.
            this.Text               = db.Caption;
        }

		#endregion Constructor

		#region Base Class Overrides
        #region DateButton

        /// <summary>
        /// Returns the DateButton to which this object refers.
        /// </summary>
		public DateButton DateButton
		{
			get
			{
				return this.dateButton;
			}
		}

		#endregion DateButton
        #region Render Method overrides

        /// <summary>
        /// Lets an existing element be reused for another button instead of building a new one.
        /// </summary>
        internal void Reset( DateButton db)
        {
            if ( db == null )
                throw new System.ArgumentNullException();

            this.dateButton         = db; 
            this.Text               = db.Caption;
        }

        #endregion Render Method overrides
        #region BorderStyle

        /// <summary>
        /// Determines border type for this UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Raised;
            }
        }

		#endregion BorderStyle
        #region InitAppearance

        /// <summary>
        /// Resolve appearance for the DateButtonUIElement.
        /// </summary>
        /// <param name="appearance">AppearanceData instance to populate with resolved values.</param>
        /// <param name="requestedProps">Flags identifying which properties to resolve.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            CalendarComboEditorUIElement ceUI = this.GetAncestor(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;
            
            // Outside an editor host the combo control resolves the appearance; the alignment it
            // gives is then copied onto the element.
            if (ceUI == null)
            {			    
				// Pass the ref into the resolve method rather than doing it
				// ourselves. Otherwise, the resolved values would be lost.
				//
				owningControl.ResolveDateButtonAppearace(ref appearance, ref requestedProps);

                this.TextHAlign = appearance.TextHAlign;
                this.TextVAlign = appearance.TextVAlign;
            }
            else
            {
                // In an editor host the DateButton context is resolved first so it takes priority
                // over the general editor area; the base appearance is used only when neither
                // resolved anything.
                bool useDateButtonContextAppearance = ceUI.Owner.ResolveAppearance(ceUI.OwnerContext, ref appearance, ref requestedProps, 
                    EmbeddableEditorArea.EditorAdjacent, ceUI.IsHotTracking,  "DateButton");
                bool useEditorContextAppearance = ceUI.Owner.ResolveAppearance(ceUI.OwnerContext, ref appearance, ref requestedProps, 
                    EmbeddableEditorArea.Editor, ceUI.IsHotTracking);
                 
                if ( !useDateButtonContextAppearance && !useEditorContextAppearance )
                    base.InitAppearance( ref appearance, ref requestedProps );
            }
		}

		#endregion InitAppearance
        #region OnMouseHover

        /// <summary>
        /// Called when the mouse is hovering over this element
        /// </summary>
        protected override void OnMouseHover()
        {
            base.OnMouseHover();

            // Tooltips are skipped at design time.
            if ( !this.owningControl.IsDesignMode )
                this.owningControl.DisplayButtonToolTip( this.dateButton );
        }

		#endregion OnMouseHover
        #region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves this element
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

            if ( !this.owningControl.IsDesignMode )
                this.owningControl.HideButtonToolTip();
		}

		#endregion OnMouseLeave

        #region OnClick

        /// <devdoc>
		/// Called when the element is clicked.
		/// </devdoc>
        protected override void OnClick()
        {
            // Only a left-button click triggers the button's date action; the base click still
            // runs for every click.
            if(this.leftButtonDown)
            {
                this.owningControl.HandleDateButtonAction(this.dateButton);
            }
            
            base.OnClick();
        }
        	
		#endregion OnClick        

        #region ButtonStyle

        /// <summary>
        /// Returns the ButtonStyle that wull be used for the button UI element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UIElementButtonStyle bs = this.owningControl.ButtonStyle;

                // Default on the control is shown as Flat for these buttons.
                if ( bs == UIElementButtonStyle.Default )
                    bs = UIElementButtonStyle.Flat;
                
                return bs;
            }
        }

		#endregion ButtonStyle

        #region WantsMouseHoverNotification

        /// <summary>
        /// Indicates whether a mouse hover event should be fired when the mouse hovers over the element.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                // We need the mouse event so we can show/hide tooltips for the dropdownbutton
                // as well as play sound definied by the hot tracking cue.
                //
                return true;
            }
        }

		#endregion WantsMouseHoverNotification
		#endregion Base Class Overrides
    }
}
