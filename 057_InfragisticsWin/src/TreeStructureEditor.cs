using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
    /// <summary>
    /// An <see cref="EditorWithMask"/> subclass that can be used to prompt 
    /// the user to enter a <see cref="DateTime"/>. 
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <b>Note:</b> This control is also commonly referred to as a <b>DateTimePicker</b> control.
    /// </para>
    /// <para class="body">
    /// The <b>DateTimeEditor</b> provides the ability for you to conveniently
    /// prompt the user to enter a <see cref="DateTime"/> as you can supply a mask
    /// (by setting the <see cref="EditorWithMask.InputMask"/> property). The entered
    /// value is available through the <see cref="EditorWithMask.Value"/> property.
    /// </para>
    /// <para class="body">
    /// The drop-down is a standard Calendar (instance of a MonthCalendar control).
    /// The display of the drop down button is controlled by the
    /// <see cref="DropDownButtonDisplayStyle"/> property and its position by the
    /// <see cref="DropDownButtonAlignment"/> property.
    /// </para>
    /// </remarks>
    public class DateTimeEditor : EditorWithMask, ICloneable
    {
        #region Constructor/Dispose

        /// <summary>
        /// Constructor
        /// </summary>
        public DateTimeEditor()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultOwner"></param>
        public DateTimeEditor( EmbeddableEditorOwnerBase defaultOwner )
            : base( defaultOwner )
        {
        }

        /// <summary>
        /// Called when the editor is attempting to dispose.
        /// </summary>
        protected override void OnDispose()
        {
            if ( this.monthDropDown != null )
                this.monthDropDown.Dispose();

            base.OnDispose();
        }

        #endregion // Constructor/Dispose

        #region Internal Properties

        /// <summary>
        /// When not in edit mode, both MinDate and MaxDate return 1 Jan 0001, so IsDateInRange is
        /// true only for that day. When in edit mode, a null owner value is replaced by 1 Jan 1900.
        /// </summary>
        internal DateTime MinDate
        {
            get
            {
                if ( !this.IsInEditMode )
                    return new DateTime( 1, 1, 1 );

                object dt = this.ElementBeingEdited.Owner.GetMinValue( this.ElementBeingEdited.OwnerContext );

                if ( dt == null )
                    return new DateTime( 1900, 1, 1 );

                return (DateTime)dt;
            }
        }

        internal DateTime MaxDate
        {
            get
            {
                if ( !this.IsInEditMode )
                    return new DateTime( 1, 1, 1 );

                object dt = this.ElementBeingEdited.Owner.GetMaxValue( this.ElementBeingEdited.OwnerContext );

                // When the owner gives no maximum, 31 Dec 9998 is used.
                if ( dt == null )
                    return new DateTime( 9998, 12, 31 );

                return (DateTime)dt;
            }
        }

        /// <summary>
        /// Inclusive at both ends, and the comparison includes the time of day. A value on MaxDate
        /// with a non-zero time falls outside the range.
        /// </summary>
        internal bool IsDateInRange( DateTime dateValue )
        {
            return dateValue >= this.MinDate && dateValue <= this.MaxDate;
        }

        #endregion // Internal Properties

        #region Protected Methods

        /// <summary>
        /// Adds the width of the owner's borders to the specified size.
        /// </summary>
        /// <param name="owner">The owner whose display style and border style are used.</param>
        /// <param name="ownerContext">The owner context.</param>
        /// <param name="size">Passed by reference. The size to be enlarged by the border widths.</param>
        protected void AdjustSizeForOwnerBorders( EmbeddableEditorOwnerBase owner, 
            object ownerContext, ref Size size )
        {			
			EmbeddableElementDisplayStyle ds = owner.GetDisplayStyle( ownerContext );

			// Office-style display styles use fixed border widths: 2 px per side for Office2000
			// and 1 px per side for OfficeXP and Office2003. Other styles use the owner's actual
			// border style.
			if ( EmbeddableElementDisplayStyle.Office2000 == ds )
			{
                size.Height += 4;
                size.Width += 4;
			}
			else if ( EmbeddableElementDisplayStyle.OfficeXP == ds || EmbeddableElementDisplayStyle.Office2003 == ds )
			{
                size.Height += 2;
				size.Width += 2;
			}
			else
			{
				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
				owner.GetBorderStyle( ownerContext, out borderStyle );
				UIElementBorderWidths bw = DrawUtility.CalculateBorderWidths( borderStyle, Border3DSide.All );
                size.Width += bw.Left + bw.Right;
                size.Height += bw.Top + bw.Bottom;
			}
        }

        internal void ApplyDefaultButtonAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags flags )
        {
            // A default is filled in only when the colour was requested and not already set. The
            // flag is then cleared so later resolution steps skip it.
            if ( ( ( flags & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                appearance.BackColor = SystemColors.Control;
                flags &= ~AppearancePropFlags.BackColor;
            }

            if ( ( ( flags & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor ) &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                appearance.ForeColor = SystemColors.WindowText;
                flags &= ~AppearancePropFlags.ForeColor;
            }

            if ( ( ( flags & AppearancePropFlags.BackColorDisabled ) == AppearancePropFlags.BackColorDisabled ) &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
            {
                appearance.BackColorDisabled = SystemColors.Control;
                flags &= ~AppearancePropFlags.BackColorDisabled;
            }

            if ( ( ( flags & AppearancePropFlags.ForeColorDisabled ) == AppearancePropFlags.ForeColorDisabled ) &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
            {
                appearance.ForeColorDisabled = SystemColors.ControlDark;
                flags &= ~AppearancePropFlags.ForeColorDisabled;
            }
        }

        #endregion // Protected Methods

        #region Private Methods

        internal void UpdateEditorWithMaskSpinButtonDisplayStyle( DateTimeEditorUIElement element )
        {
            // Spin button visibility is derived from GetSpinButtonDisplayStyle and
            // SpinButtonAlignment, then written to the base class's SpinButtonDisplayStyle.
            EditorWithMask wm = this;
            if ( null == wm || null == element )
                return;

            if ( this.GetSpinButtonDisplayStyle() == ButtonDisplayStyle.Never )
            {
                wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
            }
            else if ( ButtonDisplayStyle.Always == this.GetSpinButtonDisplayStyle() )
            {

                if ( ButtonAlignment.Left == this.SpinButtonAlignment )
                    wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
                else if ( ButtonAlignment.Right == this.SpinButtonAlignment )
                    wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
            }
            else if ( ButtonDisplayStyle.OnMouseEnter == this.GetSpinButtonDisplayStyle() )
            {
                // OnMouseEnter also shows the spin buttons for the element currently being edited,
                // even when the mouse is elsewhere.
                bool mouseEnter = element.IsMouseOver || element == this.ElementBeingEdited;

                if ( mouseEnter )
                {
                    if ( ButtonAlignment.Left == this.SpinButtonAlignment )
                        wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
                    else if ( ButtonAlignment.Right == this.SpinButtonAlignment )
                        wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
                }
                else
                {
                    wm.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
                }
            }
        }

        private bool ProcessKey( Keys keyData )
        {
            // Alt+Up and Alt+Down toggle the drop-down. The masks are tested separately, so
            // modifier keys combined with Alt do not stop the match.
            if ( ( Keys.Alt & keyData ) == Keys.Alt )
            {
                if ( ( ( Keys.KeyCode & keyData ) == Keys.Up || ( Keys.KeyCode & keyData ) == Keys.Down ) )
                {
                    if ( this.IsDroppedDown )
                    {
                        this.CloseUp();
                    }
                    else
                    {
                        this.DropDown();
                    }

                    return true;
                }
            }

            switch ( keyData )
            {
                case Keys.F4:
                    {
                        if ( this.IsDroppedDown )
                        {
                            this.CloseUp();
                        }
                        else
                        {
                            this.DropDown();
                        }
                        
                        return true;
                    }
                case Keys.Return:
                case Keys.Escape:
                    if ( this.IsDroppedDown )
                    {
                        this.CloseUp();

                        return true;
                    }
                    break;

                // While the calendar is open, the arrow keys move the selection by a week (up and
                // down) or by a day (left and right). When it is closed, they fall through to the
                // base handler for spinning or caret movement.
                case Keys.Up:
                    {
                        if ( this.IsDroppedDown )
                        {
                            // AddDays throws if the result leaves the DateTime range, and the
                            // calendar rejects dates outside its MinDate..MaxDate.
                            this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( -7 );

                            return true;
                        }

                        break;
                    }
                case Keys.Down:
                    {
                        if ( this.IsDroppedDown )
                        {
                            this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( 7 );

                            return true;
                        }

                        break;
                    }
                case Keys.Left:
                    {
                        if ( this.IsDroppedDown )
                        {
                            this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( -1 );

                            return true;
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        if ( this.IsDroppedDown )
                        {
                            this.monthDropDown.SelectionStart = this.monthDropDown.SelectionStart.AddDays( 1 ); 

                            return true;
                        }
                        break;
                    }
            }

            return false;
        }


        #endregion // Private Methods

        #region EmbeddableEditorBase Overrides

        /// <summary>
        /// Returns the type of the embeddable element renderer associated with this editor.
        /// </summary>
        /// <returns></returns>
        public override Type GetEmbeddableElementType()
        {
            return typeof( DateTimeEditorUIElement );
        }

        /// <summary>
        /// Returns the embeddable element that renders this editor, reusing the previous element where possible.
        /// </summary>
        public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement,
            EmbeddableEditorOwnerBase owner, object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
        {
            // The element being edited is always reused, even under a different parent, so edit
            // state is kept while in edit mode.
            if ( null != previousElement && this.ElementBeingEdited == previousElement )
            {
                previousElement.Initialize( owner, this, ownerContext, includeEditElements,
                    reserveSpaceForEditElements, drawOuterBorders, isToolTip );

                return previousElement;
            }

            // Otherwise an element is reused only if it has the same parent and is already the
            // right type. In all other cases a new element is created.
            if ( null != previousElement && previousElement.Parent == parentElement &&
                previousElement is DateTimeEditorUIElement )
            {
                previousElement.Initialize( owner, this, ownerContext,
                    includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );

                return previousElement;
            }

            return new DateTimeEditorUIElement( parentElement,
                owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
        }

        /// <summary>
        /// Returns the size based on the format information (fonts/styles).
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="valueOnly"></param>
        /// <param name="full"></param>
        /// <param name="includeBorders"></param>
        /// <returns></returns>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders )
		{
			Size size = base.GetSize( owner, ownerContext, valueOnly, full, includeBorders );

			if ( !valueOnly )
			{
				// Reserves room for the drop-down button, using the vertical scroll bar width.
				size.Width += SystemInformation.VerticalScrollBarWidth;
			}

			if ( includeBorders )
			{
                this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );
			}
			
			return size;
        }

        #endregion // EmbeddableEditorBase Overrides

        #region EditorWithMask Overrides

        /// <summary>
        /// Called after the editor has entered edit mode. 
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is called just after the editor has entered edit mode, its associated element is available and the <i>IsInEditMode</i> is true.</p>
        /// </remarks>
        protected override void OnAfterEnterEditMode()
        {
            // Child elements are rebuilt so that buttons which depend on edit mode, such as spin
            // buttons shown on mouse enter, appear at once.
            this.ElementBeingEdited.DirtyChildElements( true );            
            base.OnAfterEnterEditMode();
        }

		/// <summary>
		/// Overridden to prevent the data cell from putting the edit in edit mode.
		/// </summary>
		public override bool Focused
		{
			get { return false; }
		}

		/// <summary>
		/// Overridden to prevent the data cell from putting the edit in edit mode.
		/// </summary>
		public override bool CanFocus
		{
			get { return false; }
		}

		/// <summary>
		/// Overridden to prevent the data cell from putting the edit in edit mode.
		/// </summary>
		/// <returns></returns>
		public override bool Focus( )
		{
			return false;
		}

        #endregion // EditorWithMask Overrides

        #region Internal Methods.

        internal protected override string GetDefaultInputMask( IFormatProvider formatProvider )
		{
            EditorWithMask wm = this;
			return null != wm
				? wm.CalcDefaultDateMask( formatProvider )
				: null;
        }
        #endregion //Internal Methods.

        #region Public Properties

        internal MonthDropDown MonthDropDown
        {
            get 
            {
                // While OnDateChanged is running, the existing calendar is returned unchanged.
                // Recreating it would dispose the control that is raising the event.
                if( null != this.monthDropDown && this.monthDropDown.isInOnDateChanged )
                    return this.monthDropDown;

                // Every access outside OnDateChanged disposes the current calendar and builds a
                // new one. Callers must therefore read this property once per operation and not
                // hold on to the instance across drop-downs.
                if ( null != this.monthDropDown )
                    this.monthDropDown.Dispose();

                try
                {
                    // Asserts unmanaged-code permission so the bordered subclass can be created.
                    // If the assert or the construction throws, a plain MonthDropDown without the
                    // extra window style is used instead.
                    System.Security.Permissions.SecurityPermission permission = new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );
                    permission.Assert( );
                
                    this.CreateMonthDropDownWithUIPermissions( );
                }
                catch
                {                    
                    this.monthDropDown = new MonthDropDown( this );
                }                
                return this.monthDropDown; 
            }
        }

		/// <summary>
		/// This method creates the MonthDropDown assuming that the current code has UI permissions.
		/// </summary>
		private void CreateMonthDropDownWithUIPermissions( )
		{
			this.monthDropDown = new MonthDropDownWithUIPermissions( this );
		}

        internal void DisposeMonthDropDown()
        {
            if ( null == this.monthDropDown )
                return;

            // If the 150 ms button-state timer has not fired yet, it is stopped here and its work
            // is done at once. Without this, the button would keep its pushed look after the
            // calendar is gone.
            if (null != this.monthDropDown.dropdownButtonTimer )
            {
                this.monthDropDown.dropdownButtonTimer.Tick -= 
                    new EventHandler( this.monthDropDown.OnDropDownButtonTimerTick );
                this.monthDropDown.dropdownButtonTimer.Dispose();
                this.monthDropDown.dropdownButtonTimer = null;

                DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
                    this.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

                if ( null != dropdownButtonElement )
                {
                    dropdownButtonElement.ButtonState = UIElementButtonState.MouseOver;
                    dropdownButtonElement.Invalidate();
                }
            }

            // Inside OnDateChanged only the button timer is cleaned up. The calendar itself stays
            // alive until the event finishes.
            if ( null != this.monthDropDown && this.monthDropDown.isInOnDateChanged )
                return;

            // Detaches from the parent before disposing, so the parent's control collection no
            // longer refers to a disposed control.
            this.monthDropDown.Parent = null;
            this.monthDropDown.Dispose();
            this.monthDropDown = null;
        }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// This method should be used to determine if the editor can be used to render the given
        /// type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanEditType( Type type )
        {
            // DateTime and string are always accepted. Other types are accepted if their converter
            // can build them from a DateTime.
            if ( type == typeof( DateTime ) )
                return true;

            if ( type == typeof( string ) )
                return true;

            System.ComponentModel.TypeConverter typeConverter =
                System.ComponentModel.TypeDescriptor.GetConverter( type );

            // TypeDescriptor.GetConverter returns a converter for any type, so no null check is
            // needed here.
            return typeConverter.CanConvertFrom( typeof( DateTime ) );
        }

        /// <summary>
        /// Determines whether the editor can render values of the given type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanRenderType( Type type )
        {
            if ( type == typeof( DateTime ) )
                return true;

            if ( type == typeof( string ) )
                return true;

            System.ComponentModel.TypeConverter typeConverter =
                System.ComponentModel.TypeDescriptor.GetConverter( type );

            return typeConverter.CanConvertTo( typeof( DateTime ) );
        }

        /// <summary>
        /// Returns whether the specified key data is an input key for the control.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public override bool IsInputKey( Keys keyData )
        {
            if ( !this.IsInEditMode )
                return false;

            // If the month calendar is not open then let the dropbutton editor
            // do its thing
            if ( !this.IsDroppedDown )
            {
                // When the calendar is closed, arrows are claimed for spinning and F4 and
                // Alt+arrows for opening. When it is open, only the keys the calendar handles are
                // claimed, and every other key is refused.
                if ( keyData == ( Keys.Alt | Keys.Up ) || keyData == ( Keys.Alt | Keys.Down ) )
                    return true;

                if ( Keys.F4 == keyData )
                    return true;

                switch ( keyData )
                {
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                        return true;
                }
            }
            else
            {
                switch ( keyData )
                {
                    case Keys.F4:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Escape:
                    case Keys.Return:
                        return true;
                }

                return false;
            }

            return base.IsInputKey( keyData );
        }

        #endregion //Public Methods

        #region Public Properties

        /// <summary>
        /// Returns or sets the display style (<see cref="ButtonDisplayStyle"/>) of the drop down button embedded in the editor's user interface.
        /// Use the <see cref="DropDownButtonAlignment"/> property to control the side of the element on which the drop down button appears.
        /// </summary>
        public ButtonDisplayStyle DropDownButtonDisplayStyle
        {
            get
            {
                return this.dropDownButtonDisplayStyle;
            }
            set
            {
                if ( this.dropDownButtonDisplayStyle != value )
                {
                    this.dropDownButtonDisplayStyle = value;

                    if ( null != this.ElementBeingEdited )
                        this.ElementBeingEdited.DirtyChildElements( true );
                }
            }
        }


        /// <summary>
        /// Returns the display style (<see cref="ButtonDisplayStyle"/>) of the increment and decrement arrows when they are displayed 
        /// in the editor's user interface.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the <see cref="SpinButtonAlignment"/> property to control the side of the element
        /// on which the spin buttons appear.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ButtonDisplayStyle GetSpinButtonDisplayStyle()
        {
            return this.spinButtonDisplayStyle;
        }

        /// <summary>
        /// Sets the display style of the increment and decrement arrows.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void SetSpinButtonDisplayStyle( ButtonDisplayStyle newVal )
        {
            this.spinButtonDisplayStyle = newVal;

            if ( null != this.ElementBeingEdited )
                this.ElementBeingEdited.DirtyChildElements(true);
        }

        /// <summary>
        /// Returns or sets the alignment of the drop down button in the user interface.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property only applies when the <see cref="DateTimeEditor"/> displays a drop down button.
        /// </p>
        /// </remarks>
        public ButtonAlignment DropDownButtonAlignment
        {
            get 
            {
                return this.dropDownButtonAlignment;
            }
            set
            {
                if ( this.dropDownButtonAlignment != value )
                {
                    this.dropDownButtonAlignment = value;

                    if ( null != this.ElementBeingEdited )
                        this.ElementBeingEdited.DirtyChildElements(true);
                }
            }
        }

        /// <summary>
        /// Returns or sets the alignment of the spin button in the user interface.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="SpinButtonAlignment"/> determines whether the spin buttons are on the right or the left.</p>
        /// </remarks>
        public ButtonAlignment SpinButtonAlignment
        {
            get
            {
                return this.spinButtonAlignment;
            }
            set
            {
                if ( this.spinButtonAlignment != value )
                {
                    this.spinButtonAlignment = value;

                    if ( null != this.ElementBeingEdited )
                        this.ElementBeingEdited.DirtyChildElements(true);
                }
            }
        }

		internal object EditorWithMaskValue 
		{
			get
			{
				return this.Value;
			}
			set
			{
				this.Value = value;
			}
        }



		/// <summary>
		/// Gets/sets the alignment of the drop down window.
		/// </summary>
        public DropDownListAlignment DropDownListAlignment
		{
			get { return this.dropdownListAlignment; }
			set
			{
				if ( this.dropdownListAlignment != value )
				{
					// Close the dropdown if it's open before changing the alignment.
					// 
					if ( this.IsInEditMode && this.IsDroppedDown )
						this.CloseUp( );

					this.dropdownListAlignment = value;
				}
			}
		}
        #endregion //Public Properties

		#region Internal Methods
		
		/// <summary>
		/// Called when the month drop down loses focus; closes the drop down.
		/// </summary>
		protected internal void OnMonthDropDownLeave()
		{
			this.DoCloseUp();
		}
		
		#endregion // Internal Methods

        #region Event Handlers

        #region OnKeyDown

        /// <summary>
        /// Indicates if the editor wants to get key events. If true, then the editor
        /// will wire up to the key events of the owner control.
        /// </summary>
        protected override bool WantsOwnerKeyEvents
        {
            get { return true; }
        }

        /// <summary>
        /// Called when a keydown event in the owner's control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
        {
            if ( this.ProcessKey( e.KeyData ) )
                return;

            base.OnOwnerKeyDown( sender, e );
        }

        #endregion // OnKeyDown

        #region SupportsDropDown

        /// <summary>
        /// Indicates whether the editor supports displaying a dropdown window.
        /// If true, then the editor will display drop down buttons when rendered
        /// and a drop down can be invoked when the editor is in edit mode.		
        /// </summary>
        public override bool SupportsDropDown { get { return true; } }

        #endregion // SupportsDropDown

        #region OnBeforeExitEditMode

        /// <summary>
        /// Called before the editor exits edit mode.
        /// </summary>
        /// <param name="cancel">Set to true to cancel exiting edit mode.</param>
        /// <param name="applyChanges">Indciates if the changes should be applied to the ElementBeingEdited.Value</param>
        /// <param name="forceExit"></param>
        protected override void OnBeforeExitEditMode( ref bool cancel, bool forceExit, bool applyChanges )
        {
            // The base class may cancel. In that case the drop-down stays open and the button
            // state is left unchanged.
            base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

            if ( cancel )
                return;

			if( null != this.ElementBeingEdited )
			{				
				DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
					this.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

				if ( null != dropdownButtonElement && dropdownButtonElement.ButtonState != UIElementButtonState.MouseOver )
				{
					dropdownButtonElement.ButtonState = UIElementButtonState.MouseOver;

					dropdownButtonElement.Invalidate();
				}								
			}

            // Any open calendar is closed whenever edit mode is actually being left.
            this.CloseUp();
        }

        #endregion // OnBeforeExitEditMode

        #endregion // Event Handlers




        #region CopyFrom

        object ICloneable.Clone( )
        {
			DateTimeEditor newEditor = new DateTimeEditor( );

			newEditor.InitializeFrom( this );

			return newEditor;
        }

		/// <summary>
		/// Copies the button and alignment settings of the specified editor to this editor.
		/// </summary>
		/// <param name="source">Must be a DateTimeEditor</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
        {
            base.InitializeFrom( source );

            DateTimeEditor dteSource = source as DateTimeEditor;

			this.dropDownButtonAlignment = dteSource.dropDownButtonAlignment;
			this.dropDownButtonDisplayStyle = dteSource.dropDownButtonDisplayStyle;
			this.spinButtonDisplayStyle = dteSource.spinButtonDisplayStyle;
			this.spinButtonAlignment = dteSource.spinButtonAlignment;

			this.dropdownListAlignment = dteSource.dropdownListAlignment;
            
        }

        #endregion //CopyFrom

        #region Member Variables

        private const int idealWidth = 121;

        private MonthDropDown monthDropDown;
        private ButtonDisplayStyle dropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
        private ButtonDisplayStyle spinButtonDisplayStyle;
        private ButtonAlignment dropDownButtonAlignment;
        private ButtonAlignment spinButtonAlignment;

		/// <summary>
		/// Alignment of the drop win.
		/// </summary>
		private DropDownListAlignment dropdownListAlignment = DropDownListAlignment.Right;

        #endregion //Member Variables

        #region SuppressValueChangedEventPrivate

        internal bool suppressValueChangedEvent = true;

        #endregion //SuppressValueChangedEventPrivate

        #region CloseUp related stuff

        #region DoCloseUp

        /// <summary>
        /// Closes up the drop down control.
        /// </summary>
        protected override void DoCloseUp( )
		{						
			// Closes the drop-down manager without calling back into the editor's CloseUp, because
			// that call is already under way.
			this.MonthDropDown.DoCloseUp( true, false );

			// Release the pushed state of the drop down button.
			//
			DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
				this.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

			if ( null != dropdownButtonElement )
			{
				dropdownButtonElement.Pushed = false;

				dropdownButtonElement.Invalidate();
			}								
		}

        #endregion // DoCloseUp

        #region DoDropDown

        /// <summary>
        /// Opens up the drop down control.
        /// </summary>
        protected override bool DoDropDown( )
        {            
			try
			{
                // Value-changed notification is suppressed while the calendar is set up, and is
                // always restored in the finally block, including on the early return.
                this.suppressValueChangedEvent = true;

				// Check if the control is enabled or not.
				//
				if ( !this.ElementBeingEdited.Owner.IsEnabled( this.ElementBeingEdited.OwnerContext ) ||
					this.ElementBeingEdited.Owner.IsReadOnly ( this.ElementBeingEdited.OwnerContext ) )
					return false;

				DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
					this.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

				if ( null != dropdownButtonElement )
				{
					dropdownButtonElement.Pushed = true;

					dropdownButtonElement.ButtonState = UIElementButtonState.MouseDownAndOver;

					dropdownButtonElement.Invalidate( );
				}																

				this.MonthDropDown.DoDropDown( this.ElementBeingEdited );				

				return true;
			}
			finally
			{
                this.suppressValueChangedEvent = false;
			}
        }
        
        #endregion // DoDropDown

        #endregion // CloseUp related stuff
    }




    #region MonthDropDownWithUIPermissions

	/// <summary>
	/// MonthDropDown class that is created when the current security context has been granted UI
	/// permissions.
	/// </summary>
	[ToolboxItem( false )]
	[System.Runtime.InteropServices.ComVisible( false )]
	public class MonthDropDownWithUIPermissions : MonthDropDown
	{
		const int WS_BORDER = 0x00800000;

		/// <summary>
		/// Creates a new month drop down for the specified editor.
		/// </summary>
		/// <param name="editor"></param>
		public MonthDropDownWithUIPermissions( DateTimeEditor editor )
            : base( editor ) 
        {
        }

        /// <summary>
        /// Overrides the <see cref="Control.CreateParams"/>
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cpNew = base.CreateParams;
                // Adds a window border to the popup on top of the base create parameters.
                cpNew.Style |= WS_BORDER;

                return cpNew;
            }
        }
	}

    #endregion // MonthDropDownWithUIPermissions

    #region MonthDropDown Class

    /// <summary>
    /// DateTime drop down class.
    /// </summary>
    [ToolboxItem( false )]
    public class MonthDropDown : MonthCalendar
    {
        private DateTimeEditor editor;

        #region Constructor/Disposer

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="editor"></param>
        public MonthDropDown( DateTimeEditor editor )
        {
            this.editor = editor;

            // Limits the selection to one day, so SelectionStart and SelectionEnd always match.
            this.MaxSelectionCount = 1;

            // Accessing the handle forces its creation; the local itself is unused.
            #pragma warning disable 219
            IntPtr forceAutomaticCreationOfHandle = this.Handle;
            #pragma warning restore 219
        }

        #endregion // Constructor/Disposer

        #region DoDropDown

        internal void DoDropDown( EmbeddableUIElementBase element )
        {
            // Rebinds to the editor of the element being dropped down. The instance may serve a
            // different element than the one it was constructed for.
            this.editor = element.Editor as DateTimeEditor;
            this.ownerControl = element.Owner.GetControl(element.OwnerContext);

            // Figure out the size
            //
            AppearanceData appearance = new AppearanceData();

			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor |
				AppearancePropFlags.FontName | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
			
			editor.ElementBeingEdited.Owner.ResolveAppearance( editor.ElementBeingEdited.OwnerContext,
				ref appearance, ref requestedProps );

			// Use the owner control's font as the starting point for the font of this dropdown's.
			//
			Control ownerCtrl = this.ownerControl;
			// The owner control's font is set before SingleMonthSize is read below.
			// SingleMonthSize depends on the current font, so reading it earlier would size the
			// popup for the wrong font.
			this.Font = null != ownerCtrl ? ownerCtrl.Font : this.Font; 

            // Setting the backcolor to Windows.Forms.MonthCalendar, will redraw it
            // and cause it to precalculate its size. It's important that the fonts
            // are set before we call this.SingleMonthSize because this triggers the 
            // month control to evaluate its size and store it in the single month
            // size member. 
			if ( this.GetStyle( ControlStyles.SupportsTransparentBackColor ) )
            {
				this.BackColor = appearance.BackColor;
            }
            else
            {
				// The control does not accept a transparent back colour, so alpha is forced to
				// 255. Example: ARGB(0,255,0,0) becomes opaque red.
				this.BackColor = Color.FromArgb(255, appearance.BackColor);
            }

            this.ForeColor = appearance.ForeColor;

			// The resolved font data is applied on top of the current font. A clone is assigned so
			// that the temporary font can be disposed right away.
			Font tmpFont = appearance.FontData.CreateFont( this.Font );
            if ( null != tmpFont )
                this.Font = (Font)tmpFont.Clone();

            if ( null != tmpFont ) tmpFont.Dispose();

            // Adds 2 pixels in each direction, one per side, to leave room for the border.
            Size size = new Size(this.SingleMonthSize.Width + 2, 
                this.SingleMonthSize.Height + 2 );

            // size to fit list
            //
            Rectangle rect = element.Rect;
            Point pt = new Point(rect.Left, 
                rect.Bottom);

            // convert to screen coordinates

            pt = element.Owner.GetControl(element.OwnerContext).PointToScreen( pt );

            // offset by size of element
                
            Size offset = element.Owner.GetDropDownListOffset( element.OwnerContext );
            pt.X += offset.Width;
            pt.Y += offset.Height;

			// Take into account the popup list alignment.
			// 
            if ( this.editor.DropDownListAlignment == DropDownListAlignment.Right )
            {
                // Right alignment: shifts left by the difference so the right edges line up.
                // Example: a 180 px calendar under a 121 px element moves 59 px left.
                int w = ( this.SingleMonthSize.Width ) - element.Rect.Width;

                pt.X -= w;
            }
            else if ( this.editor.DropDownListAlignment == DropDownListAlignment.Center )
            {
                // Centre alignment: both centres line up. Example: element 120, calendar 180, so x
                // moves by 60 - 90 = -30.
                pt.X += element.Rect.Width / 2;
                pt.X -= this.SingleMonthSize.Width / 2;
            }

            DateTime date = DateTime.Today;

            // Set whenever the current value cannot be turned into a date. In those cases today is
            // shown, and the close-up logic needs to know that today was a fallback rather than
            // the user's choice.
            this.valueWasInvalidOnDropDown = false;

			if ( editor.IsValid && this.editor.Value != null && this.editor.Value != DBNull.Value )
			{
                if ( this.editor.Value is string )
                {
                    string text = ( this.editor.Value as string );

                    string fmt = null;
                    IFormatProvider provider = null;
                    this.editor.ElementBeingEdited.Owner.GetFormatInfo( this.editor.ElementBeingEdited.OwnerContext,
                        out fmt, out provider );

                    try
                    {
						if ( null != editor.ElementBeingEdited )
						{
							UltraWinMaskedEdit.MaskMode displayMaskMode, 
								promptchar, includeLiteralsMode;
							string localeIdName;

							editor.ElementBeingEdited.Owner.GetMaskInfo( editor.ElementBeingEdited.OwnerContext,
								out localeIdName, out displayMaskMode, out promptchar, out includeLiteralsMode );

							// When the owner supplies a locale, the text is re-read in the owner's
							// display mask mode, so DateTime.Parse sees the text as formatted for
							// display.
							if ( null != localeIdName )
							{
								string s = this.editor.GetText( displayMaskMode );
								if ( null != s )
									text = s;
							}
						}

						// A parse failure falls through to today and marks the value as invalid.
						// The exception is not rethrown.
						date = DateTime.Parse( text, provider );
                    }
                    catch
                    {
                        date = DateTime.Today;
                        this.valueWasInvalidOnDropDown = true;
                    }
                }
                else
                {
                    try
                    {
                        date = (DateTime)this.editor.Value;
                    }
                    catch
                    {
                        date = DateTime.Today;
                        this.valueWasInvalidOnDropDown = true;
                    }
                }
            }
			else
			{
				this.valueWasInvalidOnDropDown = true;
			}

			// The range is applied before the selection is set. Out-of-range dates fall back to
			// MaxDate rather than MinDate.
			MinDate = editor.MinDate;
			MaxDate = editor.MaxDate;

            if ( this.editor.IsDateInRange( date ) )
                this.SelectionStart = this.SelectionEnd = date;
            else
                this.SelectionStart = this.SelectionEnd = this.editor.MaxDate;

			Rectangle parentRect = element.Control.RectangleToScreen( element.Rect );

            // Cleared for every drop-down, so a selection made in an earlier drop-down cannot
            // cause today to be committed on this close.
            this.dateWasSelectedByUser = false;

            // Show the monthpicker as a dropdown
            //
            DropDownManager.DropDown( 
                element.Owner.GetControl( element.OwnerContext ),
                this,
                null,
                new EventHandler( this.OnDropDownManagerCloseUp ),
                parentRect, size, pt, false );


            DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
                element.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

            if ( null != dropdownButtonElement )
            {
                // Shortly after the drop-down opens, the timer resets the button from
                // MouseDownAndOver to MouseOver. It fires once: the tick handler unhooks and
                // disposes the timer.
                this.dropdownButtonTimer = Utilities.CreateTimer();

                this.dropdownButtonTimer.Tick += new EventHandler( this.OnDropDownButtonTimerTick );
                this.dropdownButtonTimer.Interval = 150;
                this.dropdownButtonTimer.Enabled = true;
            }
        }

        internal void OnDropDownButtonTimerTick( object sender, EventArgs e )
        {
            if ( null != this.editor.ElementBeingEdited )
            {
                DateTimeEditorDropDownButtonUIElement dropdownButtonElement =
                    this.editor.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;

                if ( null != dropdownButtonElement )
                {
                    dropdownButtonElement.ButtonState = UIElementButtonState.MouseOver;
                    dropdownButtonElement.Invalidate();
                }
            }

            // One-shot timer. This must match the subscription in DoDropDown, otherwise the
            // disposed timer would still hold this handler.
            this.dropdownButtonTimer.Tick -= new EventHandler( this.OnDropDownButtonTimerTick );
            this.dropdownButtonTimer.Dispose();
            this.dropdownButtonTimer = null;
        }

        #endregion // DoDropDown

        #region OnDropDownManagerCloseUp

        /// <summary>
        /// Runs when the drop-down manager closes the calendar by itself, for example on
        /// deactivation. If the value could not be read when the calendar opened, the selection was
        /// set to today. Picking today then changes nothing, so MonthCalendar raises no
        /// DateChanged. OnDateChanged is raised here so that the editor still receives today's
        /// date.
        /// </summary>
        internal void OnDropDownManagerCloseUp( object sender, EventArgs e )
        {
            // All three conditions are needed. Without dateWasSelectedByUser, closing the calendar
            // untouched would write today into an empty or invalid value.
            if ( this.valueWasInvalidOnDropDown && this.SelectionStart == DateTime.Today 
                && dateWasSelectedByUser)
            {
                this.OnDateChanged( new DateRangeEventArgs( this.SelectionStart, this.SelectionEnd ) );
            }

            // Passes false for closeDropDownManager because the manager is already closing. Passes
            // true for callEditorCloseUp so the editor leaves its dropped-down state.
            this.DoCloseUp( false, true );
        }

        #endregion // OnDropDownManagerCloseUp

        #region DoCloseUp

        internal void DoCloseUp( bool closeDropDownManager, bool callEditorCloseUp )
        {
            // Uses the live edit element's control when one exists, otherwise the control captured
            // in DoDropDown. This lets close-up still find the drop-down owner after edit mode has
            // ended.
            EmbeddableUIElementBase editElement = this.editor.ElementBeingEdited;

            Control ownerCtrl = null != editElement ? 
                editElement.Owner.GetControl( editElement.OwnerContext ) : this.ownerControl;

            if ( closeDropDownManager )
            {
                DropDownManager.CloseDropDown( ownerCtrl );
            }

            if ( callEditorCloseUp && null != this.editor )
            {
                this.editor.CloseUp( );
            }
            
            // Every close-up path ends by releasing this calendar through the editor. A new one is
            // built on the next access of the editor's MonthDropDown property.
            if ( null != this.editor )
                this.editor.DisposeMonthDropDown();
        }

        #endregion // DoCloseUp

        #region OnKeyDown

        /// <summary>
        /// Called to process a key down.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
			// The key is raised on the editor first. If a handler marks it Handled, the calendar
			// does no processing of its own.
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyDownEvent( e );

			if ( e.Handled )
				return;

            // If the editor has left edit mode while the calendar is still open, any key simply
            // closes the calendar.
            if( null == this.editor.ElementBeingEdited || 
                !this.editor.ElementBeingEdited.Editor.IsInEditMode )
            {
                this.DoCloseUp( true, true );
                e.Handled = true;
                return;
            }

            if ( ( Keys.Alt & e.KeyData ) == Keys.Alt )
            {
                if ( ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ) )
                {
                    this.DoCloseUp(true,true);

                    e.Handled = true;
                    return;
                }
            }

            switch ( e.KeyData )
            {
                case Keys.F4:
                    {
                        this.DoCloseUp( true, true );
                        e.Handled = true;
                        return;
                    }
                case Keys.Return:
                case Keys.Escape:
                    {
                        this.DoCloseUp( true, true );
                        e.Handled = true;
                        // Unlike F4, Return and Escape still reach the base handler after closing,
                        // with Handled already true.
                        break;
                    }
                default:
                    break;
            }

            base.OnKeyDown(e);
        }

        #endregion // OnKeyDown

        #region OnKeyUp

        /// <summary>
        /// Called to process a key up event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyUpEvent( e );

			if ( e.Handled )
				return;

			base.OnKeyUp( e );
        }

        #endregion // OnKeyUp

        #region OnKeyPress

        /// <summary>
        /// Called to process OnKeyPress events.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
			if ( null != this.editor.ElementBeingEdited )
				this.editor.ElementBeingEdited.Editor.RaiseKeyPressEvent( e );

			if ( e.Handled )
				return;

			base.OnKeyPress( e );
		}

        #endregion // OnKeyPress

        #region OnMouseUp
        
        /// <summary>
        /// Closes the drop down when a date or the today link is clicked.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            System.Windows.Forms.MonthCalendar.HitTestInfo hitInfo = this.HitTest(e.X, e.Y);

            if( hitInfo.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date || 
                hitInfo.HitArea == System.Windows.Forms.MonthCalendar.HitArea.NextMonthDate || 
                hitInfo.HitArea == System.Windows.Forms.MonthCalendar.HitArea.PrevMonthDate || 
                hitInfo.HitArea == System.Windows.Forms.MonthCalendar.HitArea.TodayLink )
            {
                // Marks a click on today's date after an invalid starting value.
                // OnDropDownManagerCloseUp uses the flag to push today into the editor even though
                // the selection did not change.
                if ( this.valueWasInvalidOnDropDown && hitInfo.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date
                    && this.SelectionStart == DateTime.Today )
                {
                    this.dateWasSelectedByUser = true;                    
                }

                // Closes on the same mouse up that picked the date, so one click both selects and
                // dismisses the calendar.
                this.DoCloseUp( true, true );
            }

            base.OnMouseUp(e);
        }

        #endregion // OnMouseUp

        #region OnDateChanged
        internal bool isInOnDateChanged = false;
        /// <summary>
        /// Called when date changed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDateChanged(DateRangeEventArgs e)
        {			
            try
            {
                // While this flag is set, the MonthDropDown getter returns this instance instead
                // of recreating it. DisposeMonthDropDown also keeps it alive. This prevents the
                // calendar raising this event from being disposed in the middle of the event.
                this.isInOnDateChanged = true;

                // Writing the value below can move activation. Suspending close-on-deactivate
                // keeps the calendar open until this handler finishes. The finally block always
                // resumes it.
                DropDownManager.SuspendCloseOnDeactivate();
                this.dateWasSelectedByUser = true;

                // The finally block still runs after this early return, so the flag is cleared and
                // close-on-deactivate is resumed.
                if ( null == this.editor.ElementBeingEdited )
                    return;

                if ( this.editor.IsDroppedDown )
                    this.editor.RaiseSelectionChangedEvent();

                DateTime newDate = e.Start;

				// Preserve the time of the existing date.
				// 
				try
				{
					// The cast throws when the current value is not a DateTime, for example null,
					// DBNull or a string. In that case the picked date is kept at midnight and the
					// exception is only traced.
					DateTime oldValue = (DateTime) this.editor.Value;

					// The time is copied only when it is non-zero. Example: the old value is 3 Mar
					// 14:30:00 and the user picks 10 Mar, so the result is 10 Mar 14:30:00.
					// Milliseconds are not carried over.
					if ( oldValue.Hour != 0 || oldValue.Minute != 0 || oldValue.Second != 0 )
						newDate = new DateTime( 
							newDate.Year, newDate.Month, newDate.Day, oldValue.Hour, oldValue.Minute, oldValue.Second );
				}
				catch ( Exception ex )
				{
					Trace.WriteLine( ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
				}

                // Goes through EditorWithMaskValue so that the editor's Value setter applies the
                // new date.
                this.editor.EditorWithMaskValue = newDate;

                this.editor.ElementBeingEdited.DirtyChildElements();

            }
            finally
            {
                // Runs in the finally block so that DateChanged listeners on the calendar are
                // notified even when the method returns early.
                base.OnDateChanged(e);
                this.isInOnDateChanged = false;
                DropDownManager.ResumeCloseOnDeactivate();
            }
        }

        #endregion //OnDateChanged

        #region IsInputKey

        /// <summary>
        /// Returns whether the specified key data is an input key for the control.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey( Keys keyData )
        {
            if ( null == this.editor || !this.editor.IsInEditMode )
                return false;

            if ( base.IsInputKey( keyData ) )
				return true;

			// Keys that the owner maps to actions count as input keys, so they reach the calendar
			// instead of being consumed as dialog keys.
			if ( this.editor.ElementBeingEdited.Owner.IsKeyMapped( keyData, 
				this.editor.ElementBeingEdited ) )
				return true;

            bool b = this.editor.IsInputKey( keyData );

            return b;
        }

        #endregion //IsInputKey

        #region Private/Internal Member Variables
              
        internal System.Windows.Forms.Timer dropdownButtonTimer;
        internal bool valueWasInvalidOnDropDown;
        internal bool dateWasSelectedByUser = false;
        private Control ownerControl;

        #endregion // Private/Internal Member Variables
    }
	#endregion // MonthDropDown Class
}
