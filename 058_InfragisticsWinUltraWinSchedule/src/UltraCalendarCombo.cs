using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Reflection;
using System.Security.Permissions;
using System.Collections;
using System.Globalization;

using Act.Shared.Diagnostics;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.EmbeddableEditors;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	///		The UltraCalendarCombo control.  This control works like a Combobox to provide a combined
	///		textbox/dropdown calendar.
	///	</summary>
	[ToolboxBitmapAttribute(typeof(UltraCalendarCombo))]
	[Designer(typeof(UltraCalendarComboDesigner))]
	[DefaultProperty("Value")]
	[DefaultEvent("BeforeDropDown")]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraCalendarCombo : UltraMonthViewMultiBase, IUltraLicensedComponent, ISupportInitialize, IProvidesEmbeddableEditor
	{
		#region Constants

		private const int minHeight = 21;

		private const TraceCategory traceCategory = (TraceCategory)92;

		#endregion

		#region Private Members

		// Private control member for licensing
		private Infragistics.Shared.UltraLicense				 license							= null;

		private UltraCalendarComboUIElement		 controlUIElement					= null;
		private UltraCalendarDropDownUIElement	 calendarDropDownUIElement			= null;
		private UltraCalendarDropDownControl		 calendarDropDownControl			= null;
		private EventHandler										 calendarCloseUpHandler				= null;
		private Day													 oldActiveDay						= null;
		/// <summary>
		/// Starts one above int.MinValue because a new ComboMetricsClass starts at int.MinValue.
		/// The two never match at first, so the metrics object computes its cache on first use.
		/// </summary>
		private int													 dropDownMetricsVersion				= int.MinValue + 1;
		private object												 preDropDownValue					= null;
		private SelectedDateRanges									 preDropDownSelection				= null;		
		private AppearanceHolder									 appearance							= null;
		private const UIElementBorderStyle					  borderStyleDefault				= UIElementBorderStyle.Raised;
		private UIElementBorderStyle								 borderStyle						= UIElementBorderStyle.Default;
		private const UIElementBorderStyle					  borderStyleDropDownDefault		= UIElementBorderStyle.Picture;
		private UIElementBorderStyle								 borderStyleDropDown				= UIElementBorderStyle.Default;
		
		private AppearanceHolder									 dropDownAppearance					= null;
		private AppearanceHolder									 dateButtonAppearance				= null;
		private AppearanceHolder									 dateButtonAreaAppearance			= null;
		
		
		/// <summary>
		/// A static initializer runs once, so this holds the date of the day the type was first
		/// used. ShouldSerializeValue compares against the live DateTime.Today instead.
		/// </summary>
		private static object										 dateValueDefault					= DateTime.Today;
		private const bool											 allowNullDefault					= true;
		private bool												 allowNull							= allowNullDefault;		
		private const bool											 autoCloseUpDefault					= true;
		private bool												 autoCloseUp						= autoCloseUpDefault;
		private const bool											 autoSizeDefault					= true;
		private bool												 autoSize							= autoSizeDefault;				
		private const string										 formatDefault						= "d";
		private string												 format								= formatDefault;		
		private const bool											 alignRightDefault					= true;
		private bool												 alignRight							= alignRightDefault;		
		private const DateSelectionType								 dateSelectionTypeDefault			= DateSelectionType.EarliestSelectedDay;
		private DateSelectionType									 dateSelectionType					= dateSelectionTypeDefault;		
		private const string										 nullDateLabelDefault				= "";
		private string												 nullDateLabel						= nullDateLabelDefault;		
		/// <summary>
		/// (-1, -1) marks "not set" and resolves through TextPaddingResolved.
		/// </summary>
		private static Size											 textPaddingDefault					= new Size(-1,-1);
		private Size												 textPadding						= textPaddingDefault;		
		private object												 dateValue							= dateValueDefault;		
		private DateButtonsCollection								 dateButtons						= null;
		private const bool											 dateButtonAreaVisibleDefault		= true;
		private bool												 dateButtonAreaVisible				= dateButtonAreaVisibleDefault;		
		private const bool											 autoSelectDefault					= true;
		private bool												 autoSelect							= autoSelectDefault;		
		private const bool											 autoSelectionUpdateDefault			= false;
		private bool												 autoSelectionUpdate				= autoSelectionUpdateDefault;		
		private const bool											 readOnlyDefault					= false;
		private bool												 readOnly							= readOnlyDefault;
		/// <summary>
		/// 0 means no manual height has been captured yet. OnCreateControl records the designer
		/// height then.
		/// </summary>
		private int													 nonAutoSizeHeight					= 0;
		private CalendarComboEventManager							 eventManager						= null;
		private CalendarCombo.KeyActionMappings						 keyActionMappings					= null;
		private const bool											 spinButtonsVisibleDefault			= false;
		private bool												 spinButtonsVisible					= spinButtonsVisibleDefault;
		private const SpinIncrementUnit							 spinButtonIncrementDefault			= SpinIncrementUnit.Days;
		private SpinIncrementUnit									 spinButtonIncrement				= spinButtonIncrementDefault;
		private const int											 spinButtonIncrementValueDefault	= 1;
		private int													 spinButtonIncrementValue			= spinButtonIncrementValueDefault;
		private const bool											 useEditContextMenuDefault			= false;
		private bool												 useEditContextMenu					= useEditContextMenuDefault;
		private bool												 isTextDirty						= false;
		private System.Globalization.DateTimeFormatInfo			 dateTimeFormatInfo;
		private EmbeddableEditorBase								 editor										= null;
		private EmbeddableEditorBase								 editorCopy									= null;
		private EmbeddableEditorOwnerBase			 embeddableOwner							= null;
		private EventHandler												 editorValueChangedEventHandler				= null;
		private KeyEventHandler												 editorKeyDownEventHandler					= null;
		private KeyPressEventHandler										 editorKeyPressEventHandler					= null;
		private KeyEventHandler												 editorKeyUpEventHandler					= null;
		private bool									 dontEnterEditModeOnFocus					= false;
		private bool									 dateButtonsInitialized						= true;
		private bool												 addedGeneralDateTimeFormats					= false;
		private string[]										 exactDateFormats;
		private string[]												 exactDateFormatsNoSymbols;
        public bool														 SelectDayOnRightClick						= false;
		private bool													 dateParseExactWasSuccessful					= false;
		private string													 rawText;
		/// <summary>
		/// The upper limit for MaxDateTimeAllowed. The setter lowers larger values to it.
		/// </summary>
		private DateTime											 absoluteMaxAllowed = new DateTime(9999,11,30);
		private DateTime											 maxDateAllowed = new DateTime(9999,11,30);
		internal bool   autoCloseUpSuspened   = false;

		// Messages that are forwarded from the textbox to the calendar combo
		internal enum ForwardableMessages
		{
			KeyDown,
			KeyPress,
			KeyUp,
			Click,
			DoubleClick,
			TextChanged,
			MouseDown,
			MouseMove,
			MouseUp,
			MouseHover,
			MouseWheel
		}
		#endregion //Private Members
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="UltraCalendarCombo"/>
		/// </summary>
		public UltraCalendarCombo() :
			base( )
		{
			this.CreateEmbeddableOwner();

			// A missing license file is traced and ignored, which leaves license null. Other
			// licensing exceptions propagate out of the constructor.
			try 
			{
				this.license = LicenseManager.Validate(typeof(UltraCalendarCombo), this) as Infragistics.Shared.UltraLicense;
			}
			catch (System.IO.FileNotFoundException ex) 
			{
				Trace.WriteLine(ex, traceCategory, System.Diagnostics.TraceLevel.Info);
			}

			this.SetStyle(ControlStyles.StandardDoubleClick, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// The combo's metrics class must be in place before any size is computed below, so
			// that the date button area is included.
			this.MonthSizeInfo = new ComboMetricsClass(this);

			// The base calendar logic lays out and draws into the dropdown control, not into the
			// combo itself.
			this.MonthCalendarControl = this.CalendarDropDownControl;

			this.Value = UltraCalendarCombo.dateValueDefault;

			this.MetricsChanged();
			// SizeToShowAllMonths measures the date buttons. dateButtonsInitialized is still true
			// at this point, so this access does not add the default Today button.
			this.CalendarDropDownControl.Size = this.MonthSizeInfo.SizeToShowAllMonths;						
			this.Editor.ValueChanged += this.EditorValueChangedEventHandler;
			this.Editor.KeyDown		+= this.EditorKeyDownEventHandler;
			this.Editor.KeyPress	+= this.EditorKeyPressEventHandler;
			this.Editor.KeyUp		+= this.EditorKeyUpEventHandler;

			// start the dateButtonsInstantitiated as false.  This is set to true when begin init is called
			this.dateButtonsInitialized = false;

			// The short date pattern is read once here. A culture change after construction does
			// not rebuild exactDateFormats.
			String sShortDatePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

			// We will add special date formats later
			switch(sShortDatePattern)
			{			
				// For the three patterns listed, every padded and unpadded mix of day and month is
				// accepted. Example: a culture using "M/d/yyyy" also accepts "MM/dd/yyyy". Any
				// other pattern is accepted only as written.
				case "MM/dd/yyyy":
				case "M/d/yyyy":
				case "MM/d/yyyy":
				case "M/dd/yyyy":
					this.exactDateFormats = new string[] {"MM/dd/yyyy", "MM/d/yyyy", "M/dd/yyyy", "M/d/yyyy" };
					break;

				case "dd/MM/yyyy":
				case "d/M/yyyy":
				case "dd/M/yyyy":
				case "d/MM/yyyy":
					this.exactDateFormats = new string[] {"dd/MM/yyyy", "dd/M/yyyy", "d/MM/yyyy", "d/M/yyyy"};
					break;

				case "dd-MM-yyyy":
				case "d-M-yyyy":
				case "dd-M-yyyy":
				case "d-MM-yyyy":
					this.exactDateFormats = new string[] {"dd-MM-yyyy", "dd-M-yyyy", "d-MM-yyyy", "d-M-yyyy"};
					break;

				default:
					this.exactDateFormats = new string[] {sShortDatePattern};
					break;
			}
			
			// Call BuildExactFormatNoSymbols to create exact format strings that do 
			// strip symbols (so "4/4/4" can be translated to "04/04/2004"
			this.BuildExactFormatsNoSymbols();
		}
		#endregion Constructor
		#region Public Methods
		/// <summary>
		/// Adds the general date/time formats to the exact date formats used for parsing.
		/// </summary>
		public void AllowGeneralDateTimeFormats()
		{
			// Does nothing while exactDateFormats is null, and leaves the flag clear, so a later
			// call can still add the formats.
			if (this.exactDateFormats != null)
			{
				// now add special formats that may be used to parse the text
				if ( !this.addedGeneralDateTimeFormats)
				{
					ArrayList formats = new ArrayList();
					foreach(string format in this.exactDateFormats)
					{
						formats.Add( format);
					}

					formats.Add( "g");
					formats.Add( "G");

					this.exactDateFormats = (string[])formats.ToArray(typeof(string));

					// "g" and "G" are added at most once per instance. SetExactDateFormats does
					// not clear this flag, so they are not added to a replacement array.
					this.addedGeneralDateTimeFormats = true;
				}
			}
		}

		private void BuildExactFormatsNoSymbols()
		{					
			// Example, month first: the formats become "MMd", "MMdy", "MMdyy", "MMdyyyy", "MMdd",
			// "MMddy", "MMddyy" and "MMddyyyy". Day first uses "dMM" and "ddMM" with the same year
			// suffixes. These formats have no separators and read digits only.
			ArrayList list1 = new ArrayList();

			if (this.DateFormatIsMonthFirst == true)
			{
				list1.Add("MMd");
				list1.Add("MMdd");
			}
			else
			{
				list1.Add("dMM");
				list1.Add("ddMM");
			}

			ArrayList list2 = new ArrayList();

			foreach(string str in list1)
			{
				list2.Add(str);
				list2.Add(str + "y");
				list2.Add(str + "yy");
				list2.Add(str + "yyyy");
			}

			this.exactDateFormatsNoSymbols = (string[])list2.ToArray(typeof(string));
		}
		#endregion Public Methods
		#region Private Methods
		#region BeginInit/EndInit
		void ISupportInitialize.BeginInit()
		{
			this.dateButtonsInitialized = true;
			this.OnBeginInit();
		}
		void ISupportInitialize.EndInit()
		{			
			this.OnEndInit();
		}
		#endregion //BeginInit/EndInit
		#region About
		/// <summary>
		/// Retrieves the current version.
		/// </summary>
		[DesignOnly(true)]
		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescriptionAttribute("LD_UltraCalendarCombo_P_About") ]
		[LocalizedCategoryAttribute("LC_Design")]
		[ParenthesizePropertyName(true), Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion About
		#region IUltraLicensedComponent.License
		/// <summary>
		/// Returns the license object.  This method should not be called directly from user code.
		/// </summary>
		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}  
		#endregion IUltraLicensedComponent.License
		#region ControlUIElement
		// Overridden since the UI of the calendar combo is different from that of the calendar.
		// 
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlUIElement )
					this.controlUIElement = new UltraCalendarComboUIElement( this );

				return this.controlUIElement;
			}
		} 
		#endregion // controlUIElement
		#region SubObjectPropChanged
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			base.OnSubObjectPropChanged(propChangeInfo);

			// A DateButton change means a caption or visibility change. Those resize the button
			// area, so the dropdown is re-measured and rebuilt.
			if (propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.DateButton) 
			{
				// Only dirty the metrics and the UI elements if the caption of the date
				// button changes. Dirtying them could otherwise cause the UI to be refreshed
				// from within a MouseDown and interfere with toggling the day selection.
				// 
				if ( null != propChangeInfo.Trigger && propChangeInfo.Trigger.PropId is PropertyIds )
				{
					switch ( (PropertyIds)propChangeInfo.Trigger.PropId )
					{
						case PropertyIds.Date:
						case PropertyIds.DateButtonAction:
						case PropertyIds.ToolTip:
						case PropertyIds.DateButtonType:
							// These do not affect the metrics nor the child elements.
							return;
					}
				}

				this.DropDownMetricsChanged();
				this.CalendarDropDownControl.Size = this.RequiredDropDownSize;
				this.CalendarDropDownUIElement.DirtyChildElements( );
			}
			else
			{
				// No trigger means the whole appearance was replaced or reset. That, or a font
				// change, can change sizes. Any other appearance change only needs a repaint.
				bool dirtyElements = null == propChangeInfo.Trigger 
					|| null != propChangeInfo.FindPropId( AppearancePropIds.FontData );

				if ( this.HasDateButtonAppearance && propChangeInfo.Source == this.DateButtonAppearance
					|| this.HasDateButtonAreaAppearance && propChangeInfo.Source == this.DateButtonAreaAppearance )
				{
					// Only dirty the metrics and the UI elements if the font changes.
					// 
					if ( dirtyElements )
					{
						this.DropDownMetricsChanged();
						this.CalendarDropDownControl.Size = this.RequiredDropDownSize;
						this.CalendarDropDownUIElement.DirtyChildElements( );
					}
					else
					{
						// Just invalidate the UI element.
						if ( this.DroppedDown )
							this.CalendarDropDownUIElement.Invalidate( );
					}
				}
				else
				{
					if ( dirtyElements )
					{
						this.MetricsChanged();
						this.AdjustSizeIfPossible();
					}
					else
					{
						// Just invalidate the UI element.
						if ( this.DroppedDown )
							this.CalendarDropDownUIElement.Invalidate( );
					}

					if (this.HasAppearance && propChangeInfo.Source == this.appearance.RootAppearance)
					{
						// when the appearance is changed, dirty and redraw the control ui element
						this.ControlUIElement.Invalidate( );
					}
				}
			
			}

			// Each change of a sub-object is raised again under this control's own property id.
			// The early return in the date button switch above skips this too.
			object source = propChangeInfo.Source;

			if (source == this.dateButtons)
			{
				base.NotifyPropChange(PropertyIds.DateButton, propChangeInfo);
				return;
			}
			else if (this.HasAppearance && source == this.appearance.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.Appearance, propChangeInfo);
				return;
			}
			else if (this.HasDateButtonAppearance && source == this.dateButtonAppearance.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.DateButtonAppearance, propChangeInfo);
				return;
			}
			else if (this.HasDateButtonAreaAppearance && source == this.dateButtonAreaAppearance.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.DateButtonAreaAppearance, propChangeInfo);
				return;
			}
			else if (this.HasDropDownAppearance && source == this.dropDownAppearance.RootAppearance)
			{
				base.NotifyPropChange(PropertyIds.DropDownAppearance, propChangeInfo);
				return;
			}
			else if (this.HasMonthPopupAppearance && 
					source == this.GetRootAppearance(this.MonthPopupAppearance))
			{
				base.NotifyPropChange(PropertyIds.MonthPopupAppearance, propChangeInfo);
				return;
			}
			else if (this.HasScrollButtonAppearance && 
					source == this.GetRootAppearance(this.ScrollButtonAppearance))
			{
				base.NotifyPropChange(PropertyIds.ScrollButtonAppearance, propChangeInfo);
				return;
			}
			else if (source == this.Appearances)
			{
				base.NotifyPropChange(PropertyIds.Appearances, propChangeInfo);
			}
		}
		private AppearanceBase GetRootAppearance(AppearanceBase appearance)
		{
			// A LinkedAppearance is compared by its root, because the change notification names
			// the root as its source. Any other type gives null and matches nothing.
			if (appearance is Appearance)
			{
				return appearance;
			}
			else if (appearance is LinkedAppearance)
			{
				LinkedAppearance linkedAppearance = (LinkedAppearance)appearance;
				return linkedAppearance.RootAppearance;
			}	
			return null;
		}
		#endregion
		#region OnCalendarInfoAttach
		/// <summary>
		/// Called when the CalendarInfo object is changed.
		/// </summary>
		/// <param name="newInfo">The new CalendarInfo object.</param>
		/// <param name="oldInfo">The old CalendarInfo object.</param>
		protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
		{
			base.OnCalendarInfoAttach(newInfo, oldInfo);
			if (newInfo != null)
			{
				this.oldActiveDay = this.CalendarInfo.ActiveDay;
			}
			else
			{
				this.oldActiveDay = null;
			}

			this.MetricsChanged();
			this.VisibleMonths.Reset();
			this.AdjustSizeIfPossible();

			// Enabled states depend on the calendar limits, so they are only checked when there is
			// calendar info.
			if (newInfo != null)
			{
				this.VerifyDateButtonsEnabled();
				this.VerifyScrollButtonsEnabled();
				this.VerifySpinButtonsEnabled();
			}
		}
		#endregion
		#region OnCalendarLookAttach
		/// <summary>
		/// Called when the CalendarLook object is changed.
		/// </summary>
		/// <param name="newLook">The new CalendarLook object.</param>
		/// <param name="oldLook">The old CalendarLook object.</param>
		protected override void OnCalendarLookAttach(UltraCalendarLook newLook, UltraCalendarLook oldLook)
		{
			base.OnCalendarLookAttach(newLook, oldLook);

			this.MetricsChanged();
			this.AdjustSizeIfPossible();			
			// The dropdown's child elements are rebuilt on a look change. The argument is true
			// when the dropdown is showing.
			this.CalendarDropDownUIElement.DirtyChildElements( this.DroppedDown );
		}
		#endregion
		#region CalendarInfoChanged
		/// <summary>
		/// Called when a notification is made in the associated CalendarInfo object.
		/// </summary>
		/// <param name="sender">The originator of the event.</param>
		/// <param name="e">A CalendarInfoChangedEventArgs that contains the event data.</param>
		protected override void CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e)
		{
			if (this.IsDisposed)
			{
				return;
			}

			// Enabling or disabling a date only changes which date buttons are enabled and how
			// days are painted. It returns before the general handling, so no relayout happens.
			PropChangeInfo propEnabled = e.PropChangeInfo.FindPropId(PropertyIds.Enabled);
			if (propEnabled != null)
			{
				Type sourceType = propEnabled.Source.GetType();
				if (sourceType == typeof(Day) || sourceType == typeof(Month) ||
					sourceType == typeof(Week) || sourceType == typeof(Year) ||
					sourceType == typeof(MonthOfYear) || sourceType == typeof(WeekOfYear) ||
					sourceType == typeof(DayOfYear) || sourceType == typeof(DayOfMonth) ||
					sourceType == typeof(DayOfWeek)
					)
				{
					if (this.DroppedDown)
					{
						this.VerifyDateButtonsEnabled();
						this.CalendarDropDownUIElement.Invalidate();
					}
					return;
				}
			}

			if (e.PropChangeInfo.PropId is PropertyIds)
			{
				// Only changes raised at most one level below the property are handled here.
				// Deeper nested changes go to the switch below.
				if (e.PropChangeInfo.Trigger == null || e.PropChangeInfo.Trigger.Trigger == null)
				{
					switch ((PropertyIds)e.PropChangeInfo.PropId)
					{
						case PropertyIds.DaysOfWeek:
							this.MetricsChanged();
							this.AdjustSizeIfPossible();
							if (this.DroppedDown)
							{
								this.CalendarDropDownUIElement.Invalidate();
							}
							return;
						case PropertyIds.DaysOfMonth:
						case PropertyIds.DaysOfYear:
						case PropertyIds.MonthsOfYear:
						case PropertyIds.WeeksOfYear:
							this.CalendarDropDownUIElement.Invalidate();
							return;
					}
				}

			}

  if (e.PropChangeInfo.PropId is PropertyIds)
  {

   switch ((PropertyIds)e.PropChangeInfo.PropId)
   {
    case PropertyIds.MinDate:
    case PropertyIds.MaxDate:
     this.VerifyDateButtonsEnabled();
     this.VerifyScrollButtonsEnabled();
     this.VerifySpinButtonsEnabled();
     this.CalendarDropDownUIElement.Invalidate();
     break;

    case PropertyIds.FirstDayOfWeek:
     this.MetricsChanged();
     this.VisibleMonths.Reset();
     this.CalendarDropDownUIElement.DirtyChildElements();
     break;

    case PropertyIds.DaysOfWeek:
     // Day-of-week visibility changes the number of columns. That resizes the months and may
     // disable date buttons.
     if (e.PropChangeInfo.FindPropId(PropertyIds.Visible) != null)
     {
      this.VerifyDateButtonsEnabled();
      this.MetricsChanged();
      this.AdjustSizeIfPossible();
     }
     else if (e.PropChangeInfo.FindPropId(PropertyIds.LongDescription) != null)
     {
      // The long description is shown unless the caption style is ShortDescription. Only the
      // description actually displayed affects the layout.
      if (this.DayOfWeekCaptionStyle != DayOfWeekCaptionStyle.ShortDescription)
      {
       this.MetricsChanged();
       this.AdjustSizeIfPossible();
      }
     }
     else if (e.PropChangeInfo.FindPropId(PropertyIds.ShortDescription) != null)
     {
      if (this.DayOfWeekCaptionStyle == DayOfWeekCaptionStyle.ShortDescription)
      {
       this.MetricsChanged();
       this.AdjustSizeIfPossible();
      }
     }
     else if (e.PropChangeInfo.Source == null)
     {
      this.MetricsChanged();
      this.AdjustSizeIfPossible();
     }
     break;
    case PropertyIds.SelectedDays:
     // The value follows the calendar selection only while the dropdown is open or
     // AutoSelectionUpdate is on. Otherwise selection changes leave Value alone.
     if (this.AutoSelectionUpdate || this.DroppedDown)
     {
      // Clearing the selection clears the value. When AllowNull is false, the Value setter turns
      // this into a ValidationError instead.
      if (this.CalendarInfo.SelectedDateRanges.SelectedDaysCount == 0)
      {
       this.SetAppropriateValue(DBNull.Value);
      }
      else
      {
       // Initial value should be different from the current value. 
       //
       DateTime newVal = DateTime.Today.AddSeconds(1);
       if (this.CalendarInfo.SelectedDateRanges != null && this.CalendarInfo.SelectedDateRanges.Count > 0)
        newVal = this.CalendarInfo.SelectedDateRanges[0].StartDate.AddSeconds(1);

       // newVal carries an extra second, so it never equals a date with no time part. valueChanged
       // is therefore true whenever dateValue holds a plain date. Outside edit mode, the Value
       // setter's own comparison then keeps ValueChanged from repeating.
       bool valueChanged = false;

       if (this.dateValue != DBNull.Value && this.dateValue != null)
        valueChanged = (((DateTime)this.dateValue) != newVal);

       // We also want to force the value changed event if the copy editor
       // is in edit mode.
       if ( this.EditorCopy.IsInEditMode )
        valueChanged = true;

       // Replaces newVal with the earliest or latest selected day, depending on DateSelectionType.
       // Returns false only when no day is selected.
       if (this.GetCalculatedDateValue(ref newVal))
       {
        if ((this.dateValue == DBNull.Value) || ((this.dateValue != DBNull.Value) && valueChanged))
         this.SetAppropriateValue(newVal);
       }
      }


     }

     if (this.DroppedDown)
      this.CalendarDropDownUIElement.Invalidate();

     break;
    case PropertyIds.MaxSelectedDays:
    case PropertyIds.YearsList:
    case PropertyIds.Appearance:
    case PropertyIds.Appearances:
     this.MetricsChanged();
     this.CalendarDropDownUIElement.DirtyChildElements();
     break;
    case PropertyIds.Appointments:
    case PropertyIds.Holidays:
    case PropertyIds.Notes:
     if (this.CalendarLook.HasDayWithActivityAppearance)
      this.CalendarDropDownUIElement.Invalidate();
     break;
    case PropertyIds.LongDescription:
    case PropertyIds.ShortDescription:
     this.MetricsChanged();
     this.AdjustSizeIfPossible();
     break;
    case PropertyIds.WeekRule:
     this.MetricsChanged();
     this.VisibleMonths.Reset();
     this.CalendarDropDownUIElement.DirtyChildElements();
     break;
    case PropertyIds.CalendarInfoStreamer:
     // Loading new calendar data makes cached Day references stale. The pivot item and the
     // previous active day are dropped before the layout is rebuilt.
     this.PivotItem = null;
     this.oldActiveDay = null;
     this.MetricsChanged();
     this.VisibleMonths.Reset();
     this.AdjustSizeIfPossible();
     this.CalendarDropDownUIElement.DirtyChildElements( true );
     break;
    case PropertyIds.ActiveDay:
     // Only the cells of the old and new active day are repainted. If the new active day is not in
     // a visible month, its month is scrolled into view instead.
     if (DropDownManager.IsDroppedDown(this))
     {
      if (this.oldActiveDay != null)
      {
       UIElement uiElement = this.CalendarDropDownUIElement.GetDescendant(
        typeof(MonthViewMulti.DayUIElement), this.oldActiveDay);
       if (uiElement != null)
       {
        uiElement.Invalidate();
       }
      }
      if (this.CalendarInfo.ActiveDay != null)
      {
       UIElement uiElement = this.CalendarDropDownUIElement.GetDescendant(
        typeof(MonthViewMulti.DayUIElement), this.CalendarInfo.ActiveDay);
       if (uiElement == null)
       {
        this.InternalEnsureVisible(this.CalendarInfo.ActiveDay.Month);
       }
       else
       {
        uiElement.Invalidate();
       }
      }
     }
     // Kept after every change so the next ActiveDay change can repaint the cell it leaves, even
     // when it happened while closed.
     this.oldActiveDay = this.CalendarInfo.ActiveDay;
     this.ControlUIElement.Invalidate();
     break;
    case PropertyIds.SelectTypeDay:
     // A change of the day selection type drops the cached selection strategy.
     this.SelectionStrategy = null;
     break;
    case PropertyIds.MonthsOfYear:
     if ((e.PropChangeInfo.FindPropId(PropertyIds.LongDescription) != null) ||
      (e.PropChangeInfo.FindPropId(PropertyIds.ShortDescription) != null))
     {
      this.MetricsChanged();
      this.AdjustSizeIfPossible();
     }
     break;

    default:
     this.MetricsChanged();
     this.CalendarDropDownUIElement.DirtyChildElements();
     break;
   }
  }
  else
  {
   this.MetricsChanged();
   this.CalendarDropDownUIElement.DirtyChildElements();
  }
		}
		#endregion
		#region CalendarLookChanged

		/// <summary>
		/// Called when a notification is made in the associated CalendarLook object.
		/// </summary>
		/// <param name="sender">The originator of the event</param>
		/// <param name="e">A CalendarLookChangedEventArgs that contains the event data.</param>
		protected override void CalendarLookChanged(object sender, CalendarLookChangedEventArgs e)
		{
			// Look changes only matter while the dropdown is showing. The closed combo does not
			// draw the calendar.
			if (this.DroppedDown == false)
			{
				return;
			}
			if (e.PropChangeInfo.PropId is PropertyIds == false)
			{
				return;
			}

			// VisibleMonths could be null when this is called from the 
			// constructor.
			//
			if (this.VisibleMonths == null || this.VisibleMonths.Count == 0 || this.Visible == false)
			{
				return;
			}

			PropertyIds propertyId = (PropertyIds)e.PropChangeInfo.PropId;
			switch (propertyId)
			{
				case PropertyIds.AllDayEventAppearance:
				case PropertyIds.SelectedNoteAppearance:
				case PropertyIds.AppointmentAppearance:
				case PropertyIds.HolidayAppearance:
				case PropertyIds.NoteAppearance:
				case PropertyIds.SelectedAppointmentAppearance:
				case PropertyIds.SelectedHolidayAppearance:
					// an element's UI does not use those appearances.
					return;

				case PropertyIds.TodayAppearance:
				{
					// invalidate the day rectangle(s) for today.
					Day todaysDay = this.CalendarInfo.GetDay(DateTime.Today, true);
					UIElement dayUielement = this.CalendarDropDownUIElement.GetDescendant(typeof(MonthViewMulti.DayUIElement), todaysDay);
					if (dayUielement != null)
					{
						dayUielement.Invalidate();
					}
					return;
				}

				case PropertyIds.AlternateMonthAppearance:
				case PropertyIds.AlternateMonthDayAppearance:
				case PropertyIds.AlternateMonthHeaderAppearance:
					if (this.UseAlternateMonthAppearances == false)
					{
						// this won't be used if UseAlternateMonthAppearances is false.
						return;
					}
					break;

				case PropertyIds.TrailingDayAppearance:
				{
					if (this.TrailingDaysVisible == false)
					{
						return;
					}
					// Trailing days appear only in the first and last visible months, so only
					// those two are repainted.
					UIElement element = this.VisibleMonths[0].UIElement;
					if (element != null)
					{
						element.Invalidate();
					}
					if (this.VisibleMonths.Count > 0)
					{
						element = this.VisibleMonths[this.VisibleMonths.Count - 1].UIElement;
						if (element != null)
						{
							element.Invalidate();
						}
					}
					return;
				}
			}

			// Reset the metrics only if appearance properties that affect the metrics
			// change. 
			// 
			if ( propertyId == PropertyIds.MonthHeaderAppearance 
				|| propertyId == PropertyIds.AlternateMonthHeaderAppearance
				|| propertyId == PropertyIds.YearLook
				|| propertyId == PropertyIds.MonthsOfYearLook
				)
			{
				// In the case of the YearLook and MonthsOfYearLook, there can be many
				// nested property changes. Let's just look at the MonthHeaderAppearance
				// appearance and the HeaderAppearance on the month look that may have
				// changed.
				// 
				PropChangeInfo monthHeaderChange = e.PropChangeInfo.FindPropId( PropertyIds.MonthHeaderAppearance );
				if ( null == monthHeaderChange )
				{
					if ( PropertyIds.AlternateMonthHeaderAppearance == (PropertyIds)e.PropChangeInfo.PropId )
					{
						monthHeaderChange = e.PropChangeInfo;
					}
					else
					{
						monthHeaderChange = e.PropChangeInfo.FindPropId( PropertyIds.HeaderAppearance );
						if ( null != monthHeaderChange && monthHeaderChange.Source.GetType( ) != typeof( MonthLook ) )
							monthHeaderChange = null;
					}
				}

				if ( null != monthHeaderChange ) 
				{
					monthHeaderChange = monthHeaderChange.Trigger;
					if ( null == monthHeaderChange 
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.FontData )
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.FontSizeDelta )
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.FontSizeDelta2 )
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.BorderAlpha )
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.BorderStyle )
						|| null != monthHeaderChange.FindPropId( AppearancePropIds.BorderWidth )
						)
					{
						this.MetricsChanged();
						this.CalendarDropDownUIElement.DirtyChildElements();
						return;	
					}
				}
			}

			// The metrics may have changed when the look is changed.
			this.MetricsChanged();
			this.CalendarDropDownUIElement.DirtyChildElements();
		}

		#endregion CalendarLookChanged
		#region ShouldCalendarReceiveFocus
		/// <summary>
		/// Called to determine whether the calendar should receive focus.
		/// </summary>
		/// <returns>True to shift focus to the associated calendar when necessary; otherwise false.</returns>
		protected override bool ShouldCalendarReceiveFocus()
		{
			// The dropdown calendar never takes focus, which stays with the combo's text editor.
			return false;
		}
		#endregion ShouldCalendarReceiveFocus
		#region OnSelectionMouseUp
		/// <summary>
		/// Processes mouse up events that are intended to change the selection in the associated calendar.
		/// </summary>
		/// <param name="msginfo">Holds the meaningful information for the message currently being processed.</param>
		protected override void OnSelectionMouseUp(ref MouseMessageInfo msginfo)
		{
			
			if (this.AutoCloseUp)
			{
				// A day click ends any suspension. SuspendAutoCloseUp therefore keeps the dropdown
				// open only until the next day is clicked.
				if ( autoCloseUpSuspened )
				{
					this.ResumeAutoCloseUp( );
				}
				this.CloseUp();
			}
		}
		#endregion OnSelectionMouseUp
		#region MetricsChanged

		/// <summary>
		/// Called to get the associated component to recalculate cached metrics.
		/// </summary>
		protected override void MetricsChanged()
		{
			// If the number of month columns or rows changed, the visible months and child
			// elements are rebuilt. Otherwise a repaint is enough.
			Size sizeBefore = this.MonthDimensionsResolved;
			base.MetricsChanged();
			this.DropDownMetricsChanged();

			if (sizeBefore != this.MonthDimensionsResolved)
			{
				this.VisibleMonths.Reset();
				this.CalendarDropDownUIElement.DirtyChildElements();
			}
			else
			{
				this.CalendarDropDownUIElement.Invalidate();
			}
		}
		#endregion
		#region AdjustSizeIfPossible

		/// <summary>
		/// Called to get the associated component to recalculate its size based on the new size constraints.
		/// </summary>
		protected override void AdjustSizeIfPossible()
		{
			// Resizing the dropdown can change the metrics, so they are recalculated only when the
			// size really changed.
			Size previousDropDownSize = this.CalendarDropDownControl.Size;
			this.CalendarDropDownControl.Size = this.MonthSizeInfo.SizeToShowAllMonths;
			if (previousDropDownSize != this.CalendarDropDownControl.Size)
			{
				this.MetricsChanged();
			}

			Size monthDimensionsResolved = this.MonthDimensionsResolved;
			// The visible month list must hold one month per grid cell. Example: a 2 by 1 grid
			// needs exactly 2 months.
			if (this.VisibleMonths.Count != monthDimensionsResolved.Width * monthDimensionsResolved.Height)
			{
				this.VisibleMonths.Reset();
			}
			this.CalendarDropDownUIElement.Invalidate();

		}
		#endregion

		#region CalendarControlBorderStyleResolved

		/// <summary>
		/// Returns the resolved stype of the border of the associated calendar.
		/// </summary>
		/// <returns>A UIElementBorderStyle representing the resolved border style for the calendar.</returns>
		protected override UIElementBorderStyle CalendarControlBorderStyleResolved()
		{
			return this.BorderStyleDropDownResolved;
		}
		#endregion
		#region InvalidateCalendarControlUIElement
		/// <summary>
		/// Called to invalidate the ui element for the associated calendar.
		/// </summary>
		protected override void InvalidateCalendarControlUIElement()
		{
			if (DropDownManager.IsDroppedDown(this))
			{
				this.CalendarDropDownUIElement.Invalidate();
			}
		}
		#endregion

		#region DirtyCalendarElements

		/// <summary>
		/// Called to dirty the UIElements cached for the associated calendar.
		/// </summary>
		protected override void DirtyCalendarElements()
		{
			this.CalendarDropDownUIElement.DirtyChildElements();
		}
		#endregion
		#region VerifyScrollButtonsEnabled
		/// <summary>
		/// Used to determine whether scrolling is permitted and updates the enabled state of the scroll buttons accordingly.
		/// </summary>
		protected override void VerifyScrollButtonsEnabled()
		{
			// Scroll buttons exist only in the open dropdown.
			if (this.ScrollButtonsVisible == false ||
				DropDownManager.IsDroppedDown(this) == false)
			{
				return;
			}
			foreach (UIElement element in this.CalendarDropDownUIElement.ChildElements)
			{
				if (element is MonthViewMulti.MonthScrollButtonUIElement)
				{
					MonthViewMulti.MonthScrollButtonUIElement scrollButtonUIElement = element as MonthViewMulti.MonthScrollButtonUIElement;
					// Each scroll button element carries its direction as context. CanScroll
					// decides its enabled state from that direction.
					scrollButtonUIElement.Enabled = this.CanScroll(
						(System.Windows.Forms.ScrollButton)scrollButtonUIElement.GetContext(typeof(System.Windows.Forms.ScrollButton)));
				}
			}
		}
		#endregion VerifyScrollButtonsEnabled
		#region Spin
		internal void Spin(System.Windows.Forms.ScrollButton direction)
		{
			DateTime newDate = DateTime.Today;
			if (this.CanSpin(direction, ref newDate))
			{
				BeforeSpinEventArgs beforeSpinEvent = new BeforeSpinEventArgs(this.dateValue, newDate, direction);
				this.FireEvent(CalendarComboEventIds.BeforeSpin, beforeSpinEvent);
				// A cancelled BeforeSpin stops the spin before any value changes, and AfterSpin is
				// not raised.
				if (beforeSpinEvent.Cancel)
				{
					return;
				}
				this.SetAppropriateValue(newDate);
				// In edit mode SetAppropriateValue writes only to the editor. The stored value is
				// updated here and ValueChanged raised by hand, because the Value setter did not
				// run.
				if (this.Editor.IsInEditMode)
				{					
					this.dateValue = newDate;
					this.FireEvent(CalendarComboEventIds.ValueChanged, new System.EventArgs());
				}
				this.VerifySpinButtonsEnabled();
				AfterSpinEventArgs afterSpinEvent = new AfterSpinEventArgs(direction);
				this.FireEvent(CalendarComboEventIds.AfterSpin, afterSpinEvent);
			}
		}
		internal bool CanSpin(System.Windows.Forms.ScrollButton direction)
		{
			DateTime newDate = DateTime.Today;
			return this.CanSpin(direction, ref newDate);

		}		
		internal bool CanSpin(System.Windows.Forms.ScrollButton direction, ref DateTime newDate)
		{
			// Outside edit mode only the bounds are checked. newDate keeps whatever the caller
			// passed in.
			if (this.Editor.IsInEditMode == false || this.Editor.IsEnteringEditMode)
			{
				// A null value can always be spun, whatever the direction or limits.
				if (this.Value == null)
				{
					// a null value can always be spun.
					return true;
				}

				DateTime referenceDate = DateTime.Today;
				if (this.Value is DateTime)
				{
					referenceDate = (DateTime)this.Value;
				}
				else if (this.Value is string)
				{
					// Uses the non-throwing parse, so an unreadable string is checked as if it
					// were today.
					referenceDate = this.InternalParseDate((string)this.Value, false);
				}
				// At or beyond MaxDate only downward spins are allowed, and at or beyond MinDate
				// only upward ones.
				if (referenceDate >= this.CalendarInfo.MaxDate && direction == ScrollButton.Up ||
					referenceDate <= this.CalendarInfo.MinDate && direction == ScrollButton.Down)
				{
					return false;
				}
				return true;
			}
			object editorValue = this.Editor.Value;
			bool valueAtMinMax = editorValue == DBNull.Value || editorValue == null;
			bool spinUp = direction != ScrollButton.Down;
			UltraCalendarInfo info = this.CalendarInfo;
			// An empty editor starts from the far end of the range. Spinning up from empty starts
			// at MinDate, spinning down starts at MaxDate.
			DateTime referenceDateTime = valueAtMinMax ? (spinUp ? info.MinDate : info.MaxDate) : (DateTime)this.Editor.Value;
			// The time of day is dropped. Spinning always yields midnight of the new date.
			referenceDateTime = referenceDateTime.Date;
			if (referenceDateTime >= info.MaxDate && spinUp)
			{
				return false;
			}
			if (referenceDateTime <= info.MinDate && !spinUp)
			{
				return false;
			}

			int spinValue = spinUp ? 1 : -1;
			newDate = referenceDateTime;
			try
			{				
				// Example: 31 January spun up one month gives the last day of February, because
				// AddMonths clamps to the month's length. Weeks multiply the increment by 7, so
				// increment 2 is 14 days.
				switch(this.SpinButtonIncrement)
				{
					case SpinIncrementUnit.Weeks:
						newDate = referenceDateTime.AddDays(spinValue * this.SpinButtonIncrementValue * 7);
						break;
					case SpinIncrementUnit.Months:
						newDate = referenceDateTime.AddMonths(spinValue * this.SpinButtonIncrementValue);
						break;
					case SpinIncrementUnit.Years:
						newDate = referenceDateTime.AddYears(spinValue * this.SpinButtonIncrementValue);
						break;
					default:
					case SpinIncrementUnit.Days:
						newDate = referenceDateTime.AddDays(spinValue * this.SpinButtonIncrementValue);
						break;					
				}
			}
			catch
			{
				// overflow exceptions
				if (spinValue < 0)
				{
					newDate = info.MinDate;
				}
				else
				{
					newDate = info.MaxDate;
				}
			}


			// fix the date [don't surpass max or min date]
			if (newDate > info.MaxDate)
			{
				// The result is clamped to the calendar limits. A step past MaxDate lands exactly
				// on MaxDate, not on a date short of it.
				newDate = info.MaxDate;
			}
			else if (newDate < info.MinDate)
			{
				newDate = info.MinDate;
			}

			return true;
		}
		#endregion
		#region InternalSetText
		// Centralized code to set edit text into a single method so the isTextDirty
		// flag could be set properly.
		//
		private void InternalSetText( string newText )
		{
			// Clear isTextDirty flag first
			//
			this.isTextDirty = false;

			// Writes only to the live text box in edit mode. Outside edit mode the display element
			// shows the value, but the dirty flag is still cleared.
			if ( this.Editor.IsInEditMode )
			{
				CalendarComboEditor comboEditor = this.Editor as CalendarComboEditor;
				if ( comboEditor != null )
					comboEditor.TextBox.Text = newText;
			}
		}
		#endregion //InternalSetText
		#region IsDateValid
		internal bool IsDateValid( object newValue, bool fireErrorIfInvalid, ref DateValidationError reason )
		{
			// Null, DBNull and the empty string are all treated as "no date".
			if ( newValue == null || newValue == DBNull.Value || ( newValue is string && ( (string)newValue ).Length == 0 ) )
			{
				// With nulls allowed, ValueChanged fires and true is returned even when the value
				// was already null. Only a DateTime compared with an equal stored date skips
				// ValueChanged below.
				if (this.AllowNull)
				{
					if ( !this.Editor.IsInEditMode )
						this.InternalSetText(this.nullDateLabel);
					this.dateValue = DBNull.Value;
					this.FireEvent( CalendarComboEventIds.ValueChanged, new System.EventArgs() );
					this.ControlUIElement.Invalidate( );
				}
				else
				{
					// reason is written only on failure. Callers initialise it before the call,
					// and after a true result it still holds their initial value.
					if ( fireErrorIfInvalid )
						this.FireValidationError( newValue, DateValidationError.NullValueNotAllowed );
					reason = DateValidationError.NullValueNotAllowed;
					return false;
				}
				
			}
			else
			{
				DateTime newDate = DateTime.Today;
				if ( !this.ParseDate( newValue,  ref newDate ) )
				{
					// Parsing failed, so attempt to parse the date entered by replacing all 
					// letters with empty strings.  This way the user can type blah blah 9/8/04
					// and it will still parse.						
					char[] chars = newValue.ToString().ToCharArray();
					StringBuilder digits = new StringBuilder();			
				
					for ( int x = 0; x < chars.Length; x++ )
					{
						if ( char.IsLetter( chars[x] ) == false )
							digits.Append( chars[x] );
					}					
					if ( !this.ParseDate( digits.ToString(), ref newDate ) )
					{
						if ( fireErrorIfInvalid )
							this.FireValidationError( newValue, DateValidationError.UnableToParseValue );
						reason = DateValidationError.UnableToParseValue;
						return false;
					}
				}

				// Both limits are inclusive. A date equal to MinDate or MaxDate is accepted.
				if ( newDate < this.CalendarInfo.MinDate )
				{
					if ( fireErrorIfInvalid )
						this.FireValidationError( newValue, DateValidationError.BeforeMinDate );
					reason = DateValidationError.BeforeMinDate;
					return false;
				}
				if ( newDate > this.CalendarInfo.MaxDate )
				{
					if ( fireErrorIfInvalid )
						this.FireValidationError( newValue, DateValidationError.AfterMaxDate );
					reason = DateValidationError.AfterMaxDate;
					return false;
				}

				{
					bool fireChangedEvent = true;

					// An equal date sets no value and raises no event. The dropdown is still
					// scrolled to it below.
					if ( this.dateValue is DateTime && ( (DateTime)this.dateValue ) == newDate )
					{
						fireChangedEvent = false;
					}

					if ( fireChangedEvent )
					{
						this.dateValue = newDate;
						System.EventArgs args = new System.EventArgs();
						this.FireEvent( CalendarComboEventIds.ValueChanged, args );
					}

					if ( DropDownManager.IsDroppedDown( this ) )
						this.InternalEnsureVisible( newDate );
				}
			}
			return true;
		}
		#endregion
		#region InternalParseDate
		private DateTime InternalParseDate(string dateString, bool canThrowException)
		{
			DateTime date;
			try
			{
				// The first attempt is an exact parse with Format. With the default "d" that is
				// the culture's short date pattern. Free-form parsing follows only if that fails.
				DateTime d2 = System.DateTime.ParseExact(dateString, this.Format, this.DateTimeFormatInfoResolved, 
																System.Globalization.DateTimeStyles.AllowWhiteSpaces);
				return d2;
			}
			catch (Exception)
			{
				try
				{
					DateTime d2 = System.DateTime.Parse(dateString,this.DateTimeFormatInfoResolved,DateTimeStyles.AllowWhiteSpaces);
					return d2;
				}
				catch (Exception exception)
				{
					// Callers that must detect failure pass true and get a FormatException
					// wrapping the parser's error. With false, an unreadable string quietly
					// becomes today's date.
					if (canThrowException)
					{
						throw new FormatException(SR.GetString("LE_Exception_28"), exception);
					}
					date = System.DateTime.Today;
				}

			}
			return date;
		}
		#endregion
		#region UpdateComboTextFromValue
		private void UpdateComboTextFromValue( )
		{
			object val = this.dateValue;
			// Null values show NullDateLabel.
			if (val == null || val == DBNull.Value)
			{
				this.InternalSetText(this.nullDateLabel);
			}
			else
			{
				try
				{
					DateTime dtVal = (DateTime)val;
					try
					{
						// Formatting falls back in steps. First Format with the resolved format
						// info, then the format info's general pattern, then Format with the
						// current culture, then the default "d".
						this.InternalSetText(dtVal.ToString(this.format, this.DateTimeFormatInfoResolved)); 
					}
					catch (Exception)
					{
						try
						{
							this.InternalSetText(dtVal.ToString(this.DateTimeFormatInfoResolved));
						}
						catch (Exception)
						{
							try
							{
								this.InternalSetText(dtVal.ToString(this.format));
							}
							catch (Exception)
							{
								this.InternalSetText(dtVal.ToString(UltraCalendarCombo.formatDefault));
							}
						}
					}
				}
				catch (Exception exception)
				{
					// A stored value that is not a DateTime, for example a string, fails the cast.
					// The text is left unchanged and the failure is only traced.
					Trace.WriteLine(exception, traceCategory, System.Diagnostics.TraceLevel.Info);
				}
			}
			this.ControlUIElement.Invalidate();
		}
		#endregion UpdateComboTextFromValue
		#region ForwardMessage
		internal void ForwardMessage( ForwardableMessages message, System.EventArgs e )
		{
			// Text box events are raised as this control's own events, so subscribers of the combo
			// see them. TextChanged goes through FireEvent and can be suspended.
			switch ( message )
			{
				case ForwardableMessages.Click:
					OnClick(e);
					break;
				case ForwardableMessages.DoubleClick:
					OnDoubleClick(e);
					break;
				case ForwardableMessages.KeyDown:
					this.OnKeyDown( e as KeyEventArgs );
					break;
				case ForwardableMessages.KeyPress:
					this.OnKeyPress( e as KeyPressEventArgs );
					break;
				case ForwardableMessages.KeyUp:
					OnKeyUp( e as KeyEventArgs );
					break;
				case ForwardableMessages.TextChanged:
					this.FireEvent( CalendarComboEventIds.TextChanged, e );
					break;
				case ForwardableMessages.MouseDown:
					OnMouseDown( e as MouseEventArgs );
					break;
				case ForwardableMessages.MouseHover:
					OnMouseHover( e );
					break;
				case ForwardableMessages.MouseMove:
					OnMouseMove( e as MouseEventArgs );
					break;
				case ForwardableMessages.MouseUp:
					OnMouseUp( e as MouseEventArgs );
					break;
				case ForwardableMessages.MouseWheel:
					this.OnMouseWheel( e as MouseEventArgs );
					break;
			}
		}
		#endregion
		#region IsDateButtonEnabled
		internal bool IsDateButtonEnabled( DateButton db )
		{
			if (db == null)
				return false;

			// The Visible property determines whether the button
			// should be visible or not.
			//
			if ( !db.Visible )
				return false;

			// Buttons with the ActivateDay action stay enabled even for a date that cannot be
			// selected, because they only move the active day. Today is not exempt this way.
			switch ( db.Type )
			{
				case DateButtonType.ActiveDay:
					if ( db.Action == DateButtonAction.ActivateDay )
						return true;
					// Clicking the active date button should still activate
					// the day regardless of whether it's within the range.
					//
					return this.CalendarInfo.IsDateSelectable( this.CalendarInfo.ActiveDay.Date );
				
				case DateButtonType.MaxDate:
					if ( db.Action == DateButtonAction.ActivateDay )
						return true;
					return this.CalendarInfo.IsDateSelectable( this.CalendarInfo.MaxDate);
				
				case DateButtonType.MinDate:
					if ( db.Action == DateButtonAction.ActivateDay )
						return true;
					return this.CalendarInfo.IsDateSelectable( this.CalendarInfo.MinDate );
				
				// The null button is only usable when null values are allowed.
				case DateButtonType.NullDate:
					return this.AllowNull;
				
				case DateButtonType.Today:
					return this.CalendarInfo.IsDateSelectable( DateTime.Today );
				
				case DateButtonType.Custom:
				default:
					return this.CalendarInfo.IsDateSelectable( db.Date );
			}
		}
		#endregion IsDateButtonEnabled
		#region CalendarControlUIElement
		protected internal override ControlUIElementBase CalendarControlUIElement()
		{
			return this.CalendarDropDownUIElement;
		}
		#endregion CalendarControlUIElement
		#region ResolveCalendarAppearance
		protected internal override void ResolveCalendarAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// DropDownAppearance takes precedence over the control's Appearance for the calendar
			// part.
			if ( this.HasDropDownAppearance )
			{
				this.DropDownAppearance.MergeData( ref appearance, ref requestedProps );
				if ( requestedProps == 0 )
					return;
			}
			this.ResolveAppearance( ref appearance, ref requestedProps );
			// A font size or name not set by any appearance comes from the control's Font. The
			// dropdown text then matches the edit area.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.FontSizeDelta ) 
				&& ( ( AppearancePropFlags.FontSizeDelta & requestedProps ) != 0 ) )
			{
				appearance.FontData.SizeInPoints = this.Font.SizeInPoints;
				requestedProps &= ~AppearancePropFlags.FontSizeDelta;
			}
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) 
				&& ( ( AppearancePropFlags.FontName & requestedProps ) != 0 ) )
			{
				appearance.FontData.Name = this.Font.Name;
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			// Rendering flags that are still requested are cleared, so no later resolution step
			// fills them for the calendar.
			requestedProps &= ~AppearancePropFlags.AllRenderingFlags;
		}
		#endregion ResolveCalendarAppearance
		#region ToggleDropDown
		internal void ToggleDropDown()
		{
			if ( DropDownManager.IsDroppedDown( this ) )
				this.CloseUp();
			else
				this.DropDown();
		}
		#endregion
		#region RequiredDropDownSize
		internal Size RequiredDropDownSize
		{
			get
			{
				return this.MonthSizeInfo.SizeToShowAllMonths;
			}
		}
		#endregion RequiredDropDownSize
		#region DisplayButtonToolTip
		internal void DisplayButtonToolTip(DateButton db)
		{
			if (db == null)
				return;
			this.ToolTip.SetToolTip(this.CalendarDropDownControl, db.ToolTip);
		}
		#endregion

		#region HideButtonToolTip
		internal void HideButtonToolTip()
		{			
			this.ToolTip.RemoveAll();
		}
		#endregion HideButtonToolTip
		#region HandleDateButtonAction
		internal void HandleDateButtonAction(DateButton db)
		{
			// Disabled and hidden buttons do nothing, even when clicked through the keyboard or
			// code.
			if ( db == null || !this.IsDateButtonEnabled( db ) )
				return;

			DateTime dt = DateTime.Today;
			bool isNullDate = false;
			switch ( db.Type )
			{
				case DateButtonType.ActiveDay:
					dt = this.CalendarInfo.ActiveDay.Date;
					break;
				case DateButtonType.Custom:
					dt = db.Date;
					break;
				case DateButtonType.MaxDate:
					dt = this.CalendarInfo.MaxDate;
					break;
				case DateButtonType.MinDate:
					dt = this.CalendarInfo.MinDate;
					break;
				case DateButtonType.NullDate:
					isNullDate = true;
					break;
				case DateButtonType.Today:
					dt = DateTime.Today;
					break;
			}

			if (isNullDate)
			{
				// Even the null button needs an active day, so today becomes active. The selection
				// is cleared only for the SelectDay action.
				this.CalendarInfo.ActiveDay = this.CalendarInfo.GetDay(DateTime.Today, true);

				if ( db.Action == DateButtonAction.SelectDay )
					this.CalendarInfo.SelectedDateRanges.Clear();
			}
			else
			{
				this.CalendarInfo.ActiveDay = this.CalendarInfo.GetDay(dt, true);

				// These selection changes also update the value through the SelectedDays handling
				// while the dropdown is open. The explicit assignment below covers AutoCloseUp.
				switch ( db.Action )
				{
					case DateButtonAction.SelectDay:
					{
						bool validRangesExist = false;
						this.CalendarInfo.SelectedDateRanges.ApplySelectionChange( (SelectedDateRanges)null, dt, dt, true, true, ref validRangesExist );
						break;
					}
					case DateButtonAction.AddToSelection:
						this.CalendarInfo.SelectedDateRanges.Add( dt );
						break;
				}
			}
			
			// always close up after setting the text if the AutoCloseUp property is true.
			if ( this.AutoCloseUp && db.Action != DateButtonAction.ActivateDay )
			{
				// With AutoCloseUp off, or for ActivateDay, the dropdown stays open and the value
				// changes only through the selection.
				object newValue = dt;
				if (isNullDate)
				{
					newValue = DBNull.Value;
				}
				this.SetAppropriateValue(newValue);
				this.CloseUp();
			}
		}
		#endregion HandleDateButtonAction
		#region ValidateAndExitEditMode
		internal void ValidateAndExitEditMode( )
		{
			if ( this.Editor.IsInEditMode )
			{
				// The value of reason is never read. Errors surface through the ValidationError
				// event.
				DateValidationError reason = DateValidationError.NullValueNotAllowed;

				this.IsDateValid(this.Editor.CurrentEditText, true, ref reason );
				// Edit mode is left whether or not the text validated. Invalid text is then
				// reported and dropped.
				this.Editor.ExitEditMode( true, true );
			}
		}
		#endregion ValidateAndExitEditMode
		#region InitializeFontOverride
		protected internal override void InitializeFontOverride(ref AppearanceData appearance)
		{
			// Font name and size are taken from DropDownAppearance first and then from Appearance.
			// The control's font fills whatever is still missing, but only when the incoming
			// appearance already had one of the two set.
			AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.FontSizeDelta;
			bool fontNameSet = appearance.HasPropertyBeenSet(AppearancePropFlags.FontName);
			bool fontSizeSet = appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeDelta);

			// check our merged appearance (including DropDownAppearance)
			if (this.HasDropDownAppearance &&
				this.DropDownAppearance.HasFontData)
			{
				if ((requestedProps & AppearancePropFlags.FontName) != 0 &&
					this.DropDownAppearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
				{
					requestedProps &= ~AppearancePropFlags.FontName;
					appearance.FontData.Name = this.DropDownAppearance.FontData.Name;
				}

				if ((requestedProps & AppearancePropFlags.FontSizeDelta) != 0 &&
					this.DropDownAppearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeDelta))
				{
					requestedProps &= ~AppearancePropFlags.FontSizeDelta;
					appearance.FontData.SizeInPoints = DropDownAppearance.FontData.SizeInPoints;
				}
			}

			if (requestedProps != 0 &&
				this.HasAppearance && this.Appearance.HasFontData)
			{
				if ((requestedProps & AppearancePropFlags.FontName) != 0 &&
					this.Appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
				{
					requestedProps &= ~AppearancePropFlags.FontName;
					appearance.FontData.Name = this.Appearance.FontData.Name;
				}

				if ((requestedProps & AppearancePropFlags.FontSizeDelta) != 0 &&
					this.Appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeDelta))
				{
					requestedProps &= ~AppearancePropFlags.FontSizeDelta;
					appearance.FontData.SizeInPoints = Appearance.FontData.SizeInPoints;
				}
			}

			// if either font data element was set then fill in the
			// remainder from the control's font.
			if (!fontNameSet && !fontSizeSet)
				return;

			if (requestedProps != 0)
			{
				if ((requestedProps & AppearancePropFlags.FontName) != 0)
				{
					requestedProps &= ~AppearancePropFlags.FontName;
					appearance.FontData.Name = this.Font.Name;
				}

				if ((requestedProps & AppearancePropFlags.FontSizeDelta) != 0)
				{
					requestedProps &= ~AppearancePropFlags.FontSizeDelta;
					appearance.FontData.SizeInPoints = this.Font.SizeInPoints;
				}
			}
		}
		#endregion InitializeFontOverride
		#region RaiseTextChangedEvent
		internal void RaiseTextChangedEvent()
		{
			this.OnTextChanged(new System.EventArgs());
		}
		#endregion RaiseTextChangedEvent
		#region SetAppropriateValue
		/// <summary>
		/// Writes to whichever party owns the value right now: the primary editor in edit mode,
		/// then the copy editor, then Value. Only the last path validates and raises ValueChanged
		/// directly.
		/// </summary>
		internal void SetAppropriateValue( object newVal )
		{
			// we don't want to change the value while the editor is in edit mode.
			if ( this.Editor.IsInEditMode )
			{
				this.Editor.Value = newVal;
			}
			// This happens occasionally
			else if ( this.EditorCopy.IsInEditMode )
			{
				this.EditorCopy.Value = newVal;
				
			}
			else
			{
				this.Value = newVal;
			}
		}
		#endregion SetAppropriateValue
		// Overrode IsInputKey so the control receives mapped keys (such as F4) when in edit mode
		// and being hosted in another calendar combo.
		// 
		#region IsInputKey
		protected override bool IsInputKey( System.Windows.Forms.Keys keyData )
		{
			// Key mappings apply only while focus is inside this control.
			if ( !this.ContainsFocus )
				return false;

			// Keys mapped for the current state, such as the one that opens the dropdown, are kept
			// from being treated as dialog keys by the form.
			if ( this.KeyActionMappings.IsKeyMapped( keyData, (int)this.CurrentState ) )
				return true;

			return base.IsInputKey( keyData );
		}

		internal bool InternalIsInputKey( System.Windows.Forms.Keys keyData )
		{
			return this.IsInputKey( keyData );
		} 
		#endregion // IsInputKey
		#region ExactDateFormats

		[ EditorBrowsable( EditorBrowsableState.Never ) ]    
		public string[] ExactDateFormats
		{
			get { return this.exactDateFormats; }
		}
		public void SetExactDateFormats( string[] formats )
		{
			// Replaces the whole list, including any general formats added by
			// AllowGeneralDateTimeFormats.
			this.exactDateFormats = formats;
		}
		public void AppendExactDateFormats( string[] formats )
		{
			// With no formats yet, the caller's array is kept as it is, not copied. Duplicates are
			// not removed when appending.
			if (this.exactDateFormats == null)
			{
				this.exactDateFormats = formats;
			}
			else 
			{
				ArrayList oldVals = new ArrayList();
				foreach (string str in this.exactDateFormats)
				{
					oldVals.Add(str);
				}
				foreach (string str in formats)
				{
					oldVals.Add(str);
				}
				this.exactDateFormats = (string[])oldVals.ToArray(typeof(string));
			}
		}
		#endregion // ExactDateFormats
		#region DateParseExactWasSuccessful
		public bool DateParseExactWasSuccessful 
		{
			get { return this.dateParseExactWasSuccessful; }
			set { this.dateParseExactWasSuccessful = value; }
		}

		#endregion // DateParseExactWasSuccessful
		#region RawText
		public string RawText
		{
			get { return rawText; }
			set { rawText = value; }
		}
		#endregion // RawText
		#region MaxDateTimeAllowed
		public DateTime MaxDateTimeAllowed
		{
			get { return this.maxDateAllowed; }
			set { 
				// Values above the cap are lowered to it. Example: 31 December 9999 is stored as
				// 30 November 9999.
				if (value > this.absoluteMaxAllowed){
					value = this.absoluteMaxAllowed;
				}
				this.maxDateAllowed = value; 
			}
		}
		#endregion // MaxDateTimeAllowed
		#region DateFormatIsMonthFirst
		private bool DateFormatIsMonthFirst
		{
			get
			{
				// Example: "M/d/yyyy" gives month first. "dd/MM/yyyy" gives day first, because 'd'
				// comes before 'M'. The current culture is read on every call.
				String shortDatePattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
				return (shortDatePattern.IndexOf("M") < shortDatePattern.IndexOf("d"));
			}
		}
		#endregion // DateFormatIsMonthFirst
		#region UseCalendarBorderStyle
		
		/// <summary>
		/// Indicates whether the component uses the border related properties from the calendar. For a calendar combo this happens to be the DropDown prefixed properties.
		/// </summary>
		protected internal override bool UseCalendarBorderStyle
		{
			get
			{
				return true;
			}
		}
		#endregion 
		#region ComboMonthSizeInfo
		internal ComboMetricsClass ComboMonthSizeInfo 
		{
			get
			{
				return this.MonthSizeInfo as ComboMetricsClass;
			}
		}
		#endregion // ComboMonthSizeInfo
		#region AllowWeekSelectionDefault
		protected override bool AllowWeekSelectionDefault
		{
			get
			{
				return false;
			}
		}
		#endregion AllowWeekSelectionDefault
		#region AllowMonthSelectionDefault
		protected override bool AllowMonthSelectionDefault
		{
			get
			{
				return false;
			}
		}
		#endregion AllowMonthSelectionDefault
		#region CalendarCloseUpHandler
		private EventHandler CalendarCloseUpHandler
		{
			get
			{
				if (this.calendarCloseUpHandler == null)
				{
					this.calendarCloseUpHandler = new EventHandler(this.OnCalendarCloseUp);
				}
				return this.calendarCloseUpHandler;
			}
		}
		#endregion CalendarCloseUpHandler
		#region CalendarDropDownControl
		private UltraCalendarDropDownControl CalendarDropDownControl
		{
			get
			{
				if (this.calendarDropDownControl == null)
				{
					this.calendarDropDownControl = new UltraCalendarDropDownControl(this);
				}
				return this.calendarDropDownControl;
			}
		}
		#endregion CalendarDropDownControl
		#region CalendarDropDownUIElement
		internal UltraCalendarDropDownUIElement CalendarDropDownUIElement
		{
			get
			{
				if ( this.calendarDropDownUIElement == null )
					this.calendarDropDownUIElement = new UltraCalendarDropDownUIElement(
						this.CalendarDropDownControl, this );
				return this.calendarDropDownUIElement;
			}
		}
		#endregion CalendarDropDownUIElement
		#region EditorValueChangedEventHandler
		protected EventHandler EditorValueChangedEventHandler
		{
			get
			{
				if (this.editorValueChangedEventHandler == null)
				{
					this.editorValueChangedEventHandler = new EventHandler(this.OnEditorValueChanged);
				}
				return this.editorValueChangedEventHandler;
			}
		}
		private void OnEditorValueChanged( object sender, System.EventArgs args )
		{
			bool valid = this.Editor.IsValid;
		}
		#endregion EditorValueChangedEventHandler
		#region ContextMenu
		/// <summary>
		/// Gets or sets the context menu associated with this control.
		/// </summary>
		public override System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu;
			}
			set
			{
				base.ContextMenu = value;
				
				// The edit area is a separate text box, so it needs the same context menu as the
				// control.
				EditorWithText editor = this.EditorWithText;
				editor.TextBox.ContextMenu = value;
			}
		}
		#endregion ContextMenu
		#region EventManager
		/// <summary>
		/// Returns the manager object for the events of this control. Can be used to suspend events.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public CalendarComboEventManager EventManager
		{
			get
			{
				if ( null == this.eventManager )
					this.eventManager = new CalendarComboEventManager( this );

				return this.eventManager;
			}
		}
		#endregion EventManager
		#region AllowNull
		/// <summary>
		/// Indicates whether null values are allowed.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_AllowNull")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowNull
		{
			get
			{
				return this.allowNull;
			}

			set
			{
				if (value != this.allowNull)
				{
					// Nulls cannot be disallowed while the value is null. A date must be set
					// first.
					if (value == false &&
						this.Value == DBNull.Value)
					{
						throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_29"));
					}
					this.allowNull = value;
					this.NotifyPropChange(PropertyIds.AllowNull);
				}
			}
		}
		/// <summary>
		/// Returns whether not the property needs to be serialized
		/// </summary>
		protected bool ShouldSerializeAllowNull()
		{
			return this.allowNull != allowNullDefault;
		}
		/// <summary>
		/// Restores the property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowNull()
		{
			this.AllowNull = allowNullDefault;
		}
		#endregion AllowNull
		#region AutoCloseUp
		/// <summary>
		/// When set to True, the calendar dropdown is automatically closed when a day is clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_AutoCloseUp")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoCloseUp
		{
			get
			{
				return this.autoCloseUp;
			}

			set
			{
				if (value != this.autoCloseUp)
				{
					this.autoCloseUp = value;
					this.NotifyPropChange(PropertyIds.AutoCloseUp);
				}
			}
		}
		protected bool ShouldSerializeAutoCloseUp()
		{
			return this.autoCloseUp != autoCloseUpDefault;
		}
		/// <summary>
		/// Resets the <see cref="UltraCalendarCombo.AutoCloseUp"/> property to its default value of True.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoCloseUp()
		{
			this.AutoCloseUp = autoCloseUpDefault;
		}
		#endregion AutoCloseUp
		#region AutoSelect
		/// <summary>
		/// When a date is typed in manually or the up/down buttons are clicked, the
		/// active day will be updated if AutoSelect is true.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_AutoSelect")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoSelect
		{
			get
			{
				return this.autoSelect;
			}

			set
			{
				if (value != this.autoSelect)
				{
					this.autoSelect = value;
					this.NotifyPropChange(PropertyIds.AutoSelect);
				}
			}
		}
		protected bool ShouldSerializeAutoSelect()
		{
			return this.autoSelect != autoSelectDefault;
		}
		/// <summary>
		/// Resets AutoSelect to True.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoSelect()
		{
			this.AutoSelect = autoSelectDefault;
		}
		#endregion AutoSelect
		#region AutoSelectionUpdate
		/// <summary>
		/// If set to True, the Value is automatically updated when the calendar selection is made.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_AutoSelectionUpdate")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoSelectionUpdate
		{
			get
			{
				return this.autoSelectionUpdate;
			}

			set
			{
				if (value != this.autoSelectionUpdate)
				{
					this.autoSelectionUpdate = value;
					this.NotifyPropChange(PropertyIds.AutoSelectionUpdate);
				}
			}
		}
		protected bool ShouldSerializeAutoSelectionUpdate()
		{
			return this.autoSelectionUpdate != autoSelectionUpdateDefault;
		}
		/// <summary>
		/// Resets AutoSelectionUpdate to False.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoSelectionUpdate()
		{
			this.AutoSelectionUpdate = autoSelectionUpdateDefault;
		}
		#endregion AutoSelectionUpdate
		#region AutoSize
		/// <summary>
		/// Indicates whether the control automatically sizes itself based on the text lenght and font size. Up/down buttons also add to the vertical size.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_AutoSize")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoSize
		{
			get
			{
				return this.autoSize;
			}

			set
			{
				if (value != this.autoSize)
				{
					this.autoSize = value;
					if (value)
					{
						// The manual height is saved before autosizing, so turning AutoSize off
						// restores it.
						this.SetStyle(ControlStyles.FixedHeight, true);
						this.NonAutoSizeHeight = this.Height;
						this.Height = this.CalculateAutoSizeHeight();
					}
					else
					{
						this.SetStyle(ControlStyles.FixedHeight, false);
						this.Height = this.NonAutoSizeHeight;
					}
					this.NotifyPropChange(PropertyIds.AutoSize);
				}
			}
		}
		protected bool ShouldSerializeAutoSize()
		{
			return this.autoSize != autoSizeDefault;
		}
		/// <summary>
		/// Restores the property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoSize()
		{
			this.AutoSize = autoSizeDefault;
		}
		#endregion AutoSize
		#region Appearance
		/// <summary>
		/// Returns or sets the appearance object that determines the appearance of the date text edit area.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
				{
					this.appearance = new AppearanceHolder();
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearance.Collection = this.Appearances;
				return this.appearance.Appearance;
			}
			set
			{
				if (this.appearance == null ||
					!this.appearance.HasAppearance ||
					value != this.appearance.Appearance)
				{
					if (this.appearance == null)
					{
						this.appearance = new AppearanceHolder();
						this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.appearance.Collection = this.Appearances;
					this.appearance.Appearance = value;
					this.MetricsChanged();
					this.AdjustSizeIfPossible();
					this.ControlUIElement.Invalidate();
					this.NotifyPropChange(PropertyIds.Appearance);
				}
			}
		}
		/// <summary>
		/// Indicates whether an <see cref="UltraCalendarCombo.Appearance"/> has been allocated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasAppearance
		{
			get
			{
				return this.appearance != null &&
					this.appearance.HasAppearance;
			}
		}
		/// <summary>
		/// Used by IDE code to persist the appearance properties.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearance.ShouldSerialize();
		}
		/// <summary>
		/// Resets Appearance to default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if (this.HasAppearance)
			{
				this.appearance.Reset();
				this.MetricsChanged();
				this.AdjustSizeIfPossible();
				this.ControlUIElement.Invalidate();
			}
		}
		#endregion Appearance
		#region BorderStyle
		/// <summary>
		/// The UIElementBorderStyle used to draw the control's border. This property is to be used when the BorderStyle property is set to default.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}

			set
			{
				if (value != this.borderStyle)
				{
					if (false == Enum.IsDefined(typeof(UIElementBorderStyle), value))
					{
						throw new ArgumentException();
					}
					this.borderStyle = value;
					this.MetricsChanged();
					// Border widths are part of the autosize height, so a border change recomputes
					// it.
					if (this.AutoSize)
					{
						this.Height = this.CalculateAutoSizeHeight();
					}
					this.ControlUIElement.DirtyChildElements(true);
					this.NotifyPropChange(PropertyIds.BorderStyle);
				}
			}
		}
		protected bool ShouldSerializeBorderStyle()
		{
			return this.borderStyle != UIElementBorderStyle.Default;
		}
		/// <summary>
		/// Restores the property to its default value. By default, the border style resolves to the Raised style.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
		}
		/// <summary>
		/// For internal use only. Borderstyle resolved for the edit area of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		EditorBrowsable(EditorBrowsableState.Advanced),
		LocalizedDescription("LD_UltraCalendarCombo_P_BorderStyleResolved")]
		[Browsable(false)]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// now check the border property
				if (this.SupportThemes &&
					Infragistics.Win.XPThemes.IsThemeActive &&
					Infragistics.Win.XPThemes.IsAppThemed &&
					Infragistics.Win.XPThemes.IsThemeActive &&
					Infragistics.Win.XPThemes.AppControlsThemeThemed)
				{
					// With visual themes active, Raised and Default draw as the themed control
					// border. Any other explicit style is kept.
					if (this.borderStyle == UIElementBorderStyle.Raised ||
						this.borderStyle == UIElementBorderStyle.Default)
					{
						return UIElementBorderStyle.ThemedControl;
					}
				}

				if (this.borderStyle == UIElementBorderStyle.Default)
				{
					return UIElementBorderStyle.Raised;
				}

				return this.borderStyle;
			}
		}
		#endregion BorderStyle
		#region BorderStyleDropDown
		/// <summary>
		/// The UIElementBorderStyle used to draw the dropdown portion of the control. This property is to be used when the BorderStyleDropDown property is set to default.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_BorderStyleDropDown")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyleDropDown
		{
			get
			{
				return this.borderStyleDropDown;
			}

			set
			{
				if (value != this.borderStyleDropDown)
				{
					if (false == Enum.IsDefined( typeof( UIElementBorderStyle ), value ))
					{
						throw new ArgumentException();
					}
                    this.borderStyleDropDown = value;
					this.MetricsChanged();
					this.CalendarDropDownControl.Size = this.RequiredDropDownSize;
					this.NotifyPropChange(PropertyIds.BorderStyleDropDown);
				}
			}
		}
		protected bool ShouldSerializeBorderStyleDropDown()
		{
			return this.borderStyleDropDown != UIElementBorderStyle.Default;
		}
		/// <summary>
		/// Restores the property to its default value. By default, the border style resolves to the UIElementBorderStyle.Picture style.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyleDropDown()
		{
			this.BorderStyleDropDown = UIElementBorderStyle.Default;
		}
		/// <summary>
		/// For internal use only. Borderstyle resolved for the dropdown remainder of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ EditorBrowsable(EditorBrowsableState.Advanced)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_BorderStyleDropDownResolved")]
		[Browsable(false)]
		public UIElementBorderStyle BorderStyleDropDownResolved
		{
			get
			{
				if (this.borderStyleDropDown == UIElementBorderStyle.Default)
				{
					return UIElementBorderStyle.Picture;
				}

				return this.borderStyleDropDown;
			}
		}
		#endregion BorderStyleDropDown
		#region DateButtonAppearance
		/// <summary>
		/// Returns or sets the appearance object used for the date buttons.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_DateButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase DateButtonAppearance
		{
			get
			{
				if (this.dateButtonAppearance == null)
				{
					this.dateButtonAppearance = new AppearanceHolder();
					this.dateButtonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.dateButtonAppearance.Collection = this.Appearances;
				return this.dateButtonAppearance.Appearance;
			}
			set
			{
				if (this.dateButtonAppearance == null ||
					!this.dateButtonAppearance.HasAppearance ||
					value != this.dateButtonAppearance.Appearance)
				{
					if (this.dateButtonAppearance == null)
					{
						this.dateButtonAppearance = new AppearanceHolder();
						this.dateButtonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.dateButtonAppearance.Collection = this.Appearances;
					this.dateButtonAppearance.Appearance = value;
					if (DropDownManager.IsDroppedDown(this))
						this.CalendarDropDownUIElement.Invalidate();
					this.NotifyPropChange(PropertyIds.DateButtonAppearance);
				}
			}
		}
		/// <summary>
		/// Indicates whether a unique <see cref="UltraCalendarCombo.DateButtonAppearance"/> has been allocated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasDateButtonAppearance
		{
			get
			{
				return this.dateButtonAppearance != null &&
					this.dateButtonAppearance.HasAppearance;
			}
		}
		/// <summary>
		/// Used by IDE code to persist the appearance properties for DateButton Appearance.
		/// </summary>
		protected bool ShouldSerializeDateButtonAppearance()
		{
			return this.HasDateButtonAppearance && this.dateButtonAppearance.ShouldSerialize();
		}
		/// <summary>
		/// Resets DateButtonAppearance to default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateButtonAppearance()
		{
			if (this.HasDateButtonAppearance)
			{
				this.dateButtonAppearance.Reset();
				if (DropDownManager.IsDroppedDown(this))
					this.CalendarDropDownUIElement.Invalidate();
			}
		}
		#endregion DateButtonAppearance
		#region DateButtonAreaAppearance
		/// <summary>
		/// Returns or sets the appearance object used by the date button area.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_DateButtonAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase DateButtonAreaAppearance
		{
			get
			{
				if (this.dateButtonAreaAppearance == null)
				{
					this.dateButtonAreaAppearance = new AppearanceHolder();
					this.dateButtonAreaAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.dateButtonAreaAppearance.Collection = this.Appearances;
				return this.dateButtonAreaAppearance.Appearance;
			}
			set
			{
				if (this.dateButtonAreaAppearance == null ||
					!this.dateButtonAreaAppearance.HasAppearance ||
					value != this.dateButtonAreaAppearance.Appearance)
				{
					if (this.dateButtonAreaAppearance == null)
					{
						this.dateButtonAreaAppearance = new AppearanceHolder();
						this.dateButtonAreaAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.dateButtonAreaAppearance.Collection = this.Appearances;
					this.dateButtonAreaAppearance.Appearance = value;
					if (DropDownManager.IsDroppedDown(this))
						this.CalendarDropDownUIElement.Invalidate();
					this.NotifyPropChange(PropertyIds.DateButtonAreaAppearance);
				}
			}
		}
		/// <summary>
		/// Indicates whether a unique <see cref="UltraCalendarCombo.DateButtonAreaAppearance"/> has been allocated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasDateButtonAreaAppearance
		{
			get
			{
				return this.dateButtonAreaAppearance != null &&
					this.dateButtonAreaAppearance.HasAppearance;
			}
		}
		/// <summary>
		/// Used by IDE code to persist the appearance properties for DateButtonArea Appearance.
		/// </summary>
		protected bool ShouldSerializeDateButtonAreaAppearance()
		{
			return this.HasDateButtonAreaAppearance && this.dateButtonAreaAppearance.ShouldSerialize();
		}
		/// <summary>
		/// Resets DateButtonArea Appearance to default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateButtonAreaAppearance()
		{
			if (this.HasDateButtonAreaAppearance)
			{
				this.dateButtonAreaAppearance.Reset();
				if (DropDownManager.IsDroppedDown(this))
					this.CalendarDropDownUIElement.Invalidate();
			}
		}
		#endregion DateButtonAreaAppearance
		#region DateButtons
		/// <summary>
		/// Returns or sets the collection of date buttons that are displayed at the bottom of the calendar control part of the associated calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_DateButtons")]
		[LocalizedCategory("LC_Data")]
		protected DateButtonsCollection DateButtons
		{
			get
			{
				if (this.dateButtons == null)
				{
					this.dateButtons = new DateButtonsCollection(this);
					this.dateButtons.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The first access outside BeginInit adds a Today button. BeginInit sets the flag
				// first, so collections loaded by the designer do not gain an extra button.
				if ( !this.dateButtonsInitialized )
				{
					this.dateButtonsInitialized = true;
					this.dateButtons.Add( DateButtonType.Today );
				}
				return this.dateButtons;
			}
		}
		internal DateButtonsCollection GetDateButtons()
		{
			return this.DateButtons;
		}
		/// <summary>
		/// Used by IDE code to persist the DateButtonCollection properties.
		/// </summary>
		protected bool ShouldSerializeDateButtons()
		{
			return this.dateButtons != null && this.dateButtons.ShouldSerialize();
		}
		/// <summary>
		/// Resets DateButton Collection to default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateButtons()
		{
			this.dateButtons.Reset();
		}
		/// <summary>
		/// Sets the caption for the first date button.  This is a shortcut method.
		/// </summary>
		public void setDateButtonCaption(string newCaption)
		{
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton = this.dateButtons[0];
			dateButton.setCaption(newCaption);
		}
		#endregion DateButtons
		#region DateButtonAreaVisible
		/// <summary>
		/// Gets/Sets a value indicating whether to display the date button area located at the bottom of the control.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_DateButtonAreaVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool DateButtonAreaVisible
		{
			get
			{
				return this.dateButtonAreaVisible;
			}

			set
			{
				if (value != this.dateButtonAreaVisible)
				{
					this.dateButtonAreaVisible = value;
					this.DropDownMetricsChanged();
					this.CalendarDropDownControl.Size = this.RequiredDropDownSize;
					// The button area's height changes the room left for months, so the visible
					// month list is rebuilt.
					this.VisibleMonths.Reset();
					this.NotifyPropChange(PropertyIds.DateButtonAreaVisible);

				}
			}
		}
		protected bool ShouldSerializeDateButtonAreaVisible()
		{
			return this.dateButtonAreaVisible != dateButtonAreaVisibleDefault;
		}
		/// <summary>
		/// Restores DateButtonAreaVisible to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateButtonAreaVisible()
		{
			this.DateButtonAreaVisible = dateButtonAreaVisibleDefault;
		}
		#endregion DateButtonAreaVisible
		#region DateSelectionType
		/// <summary>
		/// Determines which date is used to set the Value when a date range is selected.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_DateSelectionType")]
		[LocalizedCategory("LC_Behavior")]
		public DateSelectionType DateSelectionType
		{
			get
			{
				return this.dateSelectionType;
			}

			set
			{
				if (value != this.dateSelectionType)
				{
					if (false == Enum.IsDefined(typeof(DateSelectionType), value))
					{
						throw new ArgumentException();
					}
					this.dateSelectionType = value;
					this.NotifyPropChange(PropertyIds.DateSelectionType);
				}
			}
		}
		/// <summary>
		/// Restores the property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateSelectionType()
		{
			this.DateSelectionType = dateSelectionTypeDefault;
		}
		protected bool ShouldSerializeDateSelectionType()
		{
			return this.dateSelectionType != dateSelectionTypeDefault;
		}
		#endregion DateSelectionType				
		#region DropDownAppearance
		/// <summary>
		/// Returns or sets the appearance object used by the control's dropdown monthview control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_DropDownAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase DropDownAppearance
		{
			get
			{
				if (this.dropDownAppearance == null)
				{
					this.dropDownAppearance = new AppearanceHolder();
					this.dropDownAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.dropDownAppearance.Collection = this.Appearances;
				return this.dropDownAppearance.Appearance;
			}
			set
			{
				if (this.dropDownAppearance == null ||
					!this.dropDownAppearance.HasAppearance ||
					value != this.dropDownAppearance.Appearance)
				{
					if (this.dropDownAppearance == null)
					{
						this.dropDownAppearance = new AppearanceHolder();
						this.dropDownAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.dropDownAppearance.Collection = this.Appearances;
					this.dropDownAppearance.Appearance = value;
					this.MetricsChanged();
					this.AdjustSizeIfPossible();
					this.NotifyPropChange(PropertyIds.DropDownAppearance);
				}
			}
		}
		/// <summary>
		/// Indicates whether a unique <see cref="UltraCalendarCombo.DropDownAppearance"/> has been allocated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasDropDownAppearance
		{
			get
			{
				return this.dropDownAppearance != null &&
					this.dropDownAppearance.HasAppearance;
			}
		}
		/// <summary>
		/// Used by IDE code to persist the dropdown appearance properties.
		/// </summary>
		protected bool ShouldSerializeDropDownAppearance()
		{
			return this.HasDropDownAppearance && this.dropDownAppearance.ShouldSerialize();
		}
		/// <summary>
		/// Resets <see cref="UltraCalendarCombo.DropDownAppearance"/> to default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownAppearance()
		{
			if (this.HasDropDownAppearance)
			{
				this.dropDownAppearance.Reset();
				this.MetricsChanged();
				this.AdjustSizeIfPossible();
			}
		}
		#endregion DropDownAppearance
		#region DropDownAlignRight
		/// <summary>
		/// Indicates whether the calendardropdown will align to the right of the widget. Otherwise it is aligned to the left.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_DropDownAlignRight")]
		[LocalizedCategory("LC_Appearance")]
		public bool DropDownAlignRight
		{
			get
			{
				return this.alignRight;
			}

			set
			{
				if (value != this.alignRight)
				{
					this.alignRight = value;
					this.NotifyPropChange(PropertyIds.DropDownAlignRight);
				}
			}
		}
		protected bool ShouldSerializeDropDownAlignRight()
		{
			return this.alignRight != alignRightDefault;
		}
		/// <summary>
		/// Restores the property to its default value.  True.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownAlignRight()
		{
			this.DropDownAlignRight = alignRightDefault;
		}
		#endregion DropDownAlignRight
		#region DroppedDown
		/// <summary>
		///  dropped downState
		/// </summary>		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool DroppedDown
		{
			get
			{
				return DropDownManager.IsDroppedDown(this);
			}

			set
			{
				if (value)
				{
					this.DropDown();
				}
				else
				{
					this.CloseUp();
				}
				this.NotifyPropChange(PropertyIds.DroppedDown);
			}
		}
		#endregion DroppedDown
		#region Format
		/// <summary>
		/// The format to use with the DateTimeFormatInfo class to format the appearance of the date text.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_Format")]
		[LocalizedCategory("LC_Appearance")]
		public string Format
		{
			get
			{
				return this.format;
			}

			set
			{
				if (value != this.format)
				{
					this.format = value;
					this.UpdateComboTextFromValue();
					this.NotifyPropChange(PropertyIds.Format);
				}
			}
		}
		protected bool ShouldSerializeFormat()
		{
			return this.format != formatDefault;
		}
		/// <summary>
		/// Restores the property to its default value.  "d".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFormat()
		{
			this.Format = formatDefault;
		}
		#endregion Format
		#region ReadOnly
		/// <summary>
		/// When set to True, text cannot be input directly into the dropdown control via the keyboard.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_ReadOnly")]
		[LocalizedCategory("LC_Behavior")]
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}

			set
			{
				if (value != this.readOnly)
				{
					this.readOnly = value;
					this.NotifyPropChange(PropertyIds.ReadOnly);
				}
			}
		}
		protected bool ShouldSerializeReadOnly()
		{
			return this.readOnly != readOnlyDefault;
		}
		/// <summary>
		/// Restores the property to its default value.  False.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetReadOnly()
		{
			this.ReadOnly = readOnlyDefault;
		}
		#endregion ReadOnly
		#region NullDateLabel
		/// <summary>
		/// Enables you to specify text to display rather than a null date.  Default is an empty string.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_NullDateLabel")]
		[LocalizedCategory("LC_Appearance")]
		public string NullDateLabel
		{
			get
			{
				return this.nullDateLabel;
			}

			set
			{
				if (this.nullDateLabel != value)
				{
					this.nullDateLabel = value;
					// The label is written and repainted only while the value is null. Otherwise
					// it is just stored for later.
					if (this.dateValue == DBNull.Value)
					{						
						this.InternalSetText(this.nullDateLabel);
						this.ControlUIElement.Invalidate();
						this.NotifyPropChange(PropertyIds.NullDateLabel);
					}
				}
			}
		}
		protected bool ShouldSerializeNullDateLabel()
		{
			return this.nullDateLabel != nullDateLabelDefault;
		}
		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNullDateLabel()
		{
			this.NullDateLabel = nullDateLabelDefault;
		}
		#endregion NullDateLabel
		#region UseEditContextMenu
		/// <summary>
		/// When set to True, the context menu of the edit area is associated with the control.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_UseEditContextMenu")]
		[LocalizedCategory("LC_Behavior")]
		public bool UseEditContextMenu
		{
			get
			{
				return this.useEditContextMenu;
			}

			set
			{
				if (value != this.useEditContextMenu)
				{
					this.useEditContextMenu = value;
					this.NotifyPropChange(PropertyIds.UseEditContextMenu);
				}
			}
		}
		protected bool ShouldSerializeUseEditContextMenu()
		{
			return this.useEditContextMenu != useEditContextMenuDefault;
		}
		/// <summary>
		/// Restores the property to its default value.  False.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUseEditContextMenu()
		{
			this.UseEditContextMenu = useEditContextMenuDefault;
		}
		#endregion UseEditContextMenu
		#region Value
		/// <summary>
		/// The date value.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_Value")]
		[LocalizedCategory("LC_Data")]
		// A regular string type converter is used since the format info of the control
		// is not valid at design time.
		[TypeConverter(typeof(System.ComponentModel.StringConverter))]
		// The NullableDateTimeEditor type editor provides the Today and None buttons.
		[Editor( typeof( NullableDateTimeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[Bindable(true)]
		public object Value
		{
			get
			{
				return this.dateValue;
			}

			set
			{
				// The operands are typed object, so this compares references. It stops a repeat of
				// DBNull.Value or the very same boxed instance. Two separately boxed equal dates
				// get past it, and IsDateValid then compares the dates and skips ValueChanged.
				if (value == this.dateValue)
				{
					return;
				}
				// Setting Value from inside a ValidationError handler is refused. A handler
				// changes NewValue on the event arguments instead, and FireValidationError
				// revalidates that.
				if ( this.EventManager.InProgress( CalendarComboEventIds.ValidationError ) )
					throw new System.NotSupportedException( SR.GetString( "LE_NotSupportedException_30" ) );
				DateValidationError error = DateValidationError.NullValueNotAllowed;
				// IsDateValid stores the value and raises ValueChanged when the value passes. When
				// it fails it raises ValidationError and leaves the stored value as it was. The
				// text and spin buttons below are refreshed either way.
				this.IsDateValid(value, true, ref error );

				// when the editor is enabled, it updates the text to the correct value.
				// if the component is in design mode, we need to do the same.
				if ( base.DesignMode )
				{
					this.UIElement.DirtyChildElements( true );
				}
				else
				{
					this.UpdateComboTextFromValue();
				}

				// Spin buttons are disabled at MinDate or MaxDate, so they need rechecking after
				// every value change.
				this.VerifySpinButtonsEnabled();
				this.NotifyPropChange(PropertyIds.Value);
			}
		}
		/// <summary>
		/// Returns whether not the property needs to be serialized
		/// </summary>
		public bool ShouldSerializeValue()
		{
			// Null is always serialized. A date is serialized unless it equals today, the default,
			// which changes daily.
			if (this.Value == null)
			{
				return true;
			}

			try
			{
				DateTime tempDate = (DateTime)this.Value;
				return tempDate != DateTime.Today;
			}
			catch 
			{ 
			}
			// always return true because we couldn't cast it.
			return true;

		}
		/// <summary>
		/// Restores the property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValue()
		{
			// The default is clamped into the calendar limits. Example: with MinDate next year,
			// Reset sets Value to MinDate.
			if (this.CalendarInfo.MinDate > (DateTime)UltraCalendarCombo.dateValueDefault)
			{
				this.Value = this.CalendarInfo.MinDate;
			}
			else if (this.CalendarInfo.MaxDate < (DateTime)UltraCalendarCombo.dateValueDefault)
			{
				this.Value = this.CalendarInfo.MaxDate;
			}
			else
			{
				this.Value = dateValueDefault;
			}
		}
		#endregion Value
		#region SpinButtonsVisible
		/// <summary>
		/// Show up/down spin buttons to the right of the text box.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_SpinButtonsVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool SpinButtonsVisible
		{
			get
			{
				return this.spinButtonsVisible;
			}

			set
			{
				if (value != this.spinButtonsVisible)
				{
					this.spinButtonsVisible = value;
					this.ControlUIElement.DirtyChildElements();
					this.NotifyPropChange(PropertyIds.SpinButtonsVisible);
				}
			}
		}
		protected bool ShouldSerializeSpinButtonsVisible()
		{
			return this.spinButtonsVisible;
		}
		/// <summary>
		/// Resets the property to its default value, which is false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonsVisible()
		{
			this.SpinButtonsVisible = spinButtonsVisibleDefault;
		}
		#endregion SpinButtonsVisible
		#region SpinButtonIncrement
		/// <summary>
		/// Gets/Sets the value indicating the increment used by the spin buttons when spinning through values.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_SpinButtonIncrement")]
		[LocalizedCategory("LC_Behavior")]
		public SpinIncrementUnit SpinButtonIncrement
		{
			get
			{
				return this.spinButtonIncrement;
			}
			set
			{
				if (this.spinButtonIncrement != value)
				{
					this.spinButtonIncrement = value;
					if (this.SpinButtonsVisible)
					{
						this.VerifySpinButtonsEnabled();
					}
					this.NotifyPropChange(PropertyIds.SpinButtonIncrement);
				}
			}
		}
		protected bool ShouldSerializeSpinButtonIncrement()
		{
			return this.spinButtonIncrement != spinButtonIncrementDefault;
		}
		/// <summary>
		/// Resets the property to its default value, which is Days.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonIncrement()
		{
			this.SpinButtonIncrement = spinButtonIncrementDefault;
		}
		#endregion SpinButtonIncrement
		#region SpinButtonIncrementValue
		/// <summary>
		/// Gets/Sets the value to use when calculating a new date when pressing the spin buttons.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_SpinButtonIncrementValue")]
		[LocalizedCategory("LC_Behavior")]
		public int SpinButtonIncrementValue
		{
			get
			{
				return this.spinButtonIncrementValue;
			}
			set
			{
				if (this.spinButtonIncrementValue != value)
				{
					if (value < 0)
					{
						throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_31"),value, SR.GetString("LE_V2_Exception_134"));
					}
					this.spinButtonIncrementValue = value;
					this.NotifyPropChange(PropertyIds.SpinButtonIncrementValue);
				}
			}
		}
		protected bool ShouldSerializeSpinButtonIncrementValue()
		{
			return this.spinButtonIncrementValue != spinButtonIncrementValueDefault;
		}
		/// <summary>
		/// Resets the property to its default value, which is 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpinButtonIncrementValue()
		{
			this.SpinButtonIncrementValue = spinButtonIncrementValueDefault;
		}
		#endregion SpinButtonIncrementValue
		#region Text
		/// <summary>
		/// Returns the string value of Value.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override string Text
		{
			get
			{
				if ( this.EditorWithText.IsInEditMode )
				{
					return this.EditorWithText.TextBox.Text;
				}
				// return the text in the edit text element
				EditorWithTextDisplayTextUIElement editTextElement = this.UIElement.GetDescendant( typeof(EditorWithTextDisplayTextUIElement) ) as EditorWithTextDisplayTextUIElement;
				if ( null != editTextElement )
					return editTextElement.Text;
				
				// Falls back to formatting the value itself only when no display element exists
				// yet, for example before the layout runs.
				if ( this.Value == null )
				{
					return this.NullDateLabel;
				}
				if ( this.Value is string )
				{
					return ( this.Value as string );
				}
				if ( this.Value is DateTime )
				{
					return ((DateTime)this.Value).ToString( this.Format, this.DateTimeFormatInfoResolved );
				}
				return string.Empty;
			}

			set
			{
				if ( value != this.Text )
				{
					// The string goes through the Value setter, so it is parsed and validated like
					// typed text. Text that cannot be parsed raises ValidationError.
					this.Value = value;
					this.NotifyPropChange( PropertyIds.Text );
					this.OnTextChanged( new System.EventArgs() );
				}
			}
		}
		#endregion Text
		#region TextPadding
		/// <summary>
		///		Padding for the text inside the edit area of the control
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_TextPadding")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size TextPadding
		{
			get
			{
				return this.textPadding;
			}

			set
			{
				if (value != this.textPadding)
				{
					// -1 is the lowest accepted value, because it marks the default.
					if ((value.Width < -1) || (value.Height < -1))
					{
						throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_33"),value, SR.GetString("LE_V2_Exception_135"));
					}
					this.textPadding = value;
					this.NotifyPropChange(PropertyIds.TextPadding);
				}
			}
		}
		protected bool ShouldSerializeTextPadding()
		{
			return this.textPadding != textPaddingDefault;
		}
		/// <summary>
		/// Restores the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextPadding()
		{
			this.TextPadding = textPaddingDefault;
		}
		/// <summary>
		/// For internal use only. Padding resolved for the text inside the edit area of the control
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_TextPaddingResolved")]
		public System.Drawing.Size TextPaddingResolved
		{
			get
			{
				// -1 means "use the default", which is 1 pixel wide and 2 high. Example: (-1, 5)
				// resolves to (1, 5).
				int height = textPadding.Height == -1 ? 2 : this.TextPadding.Height;
				int width = this.TextPadding.Width == -1 ? 1 : this.TextPadding.Width;
				return new Size(width, height);
			}
		}
		#endregion TextPadding
		#region NonAutoSizeHeight
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_NonAutoSizeHeight")]
		public int NonAutoSizeHeight
		{
			get
			{
				return this.nonAutoSizeHeight;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException( );
				}
				this.nonAutoSizeHeight = value;
				this.NotifyPropChange(PropertyIds.NonAutoSizeHeight);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeNonAutoSizeHeight()
		{
			// ALWAYS serialize if called.  The Load will not call this, so if it is called we need to persist.
			return true;
		}
		#endregion NonAutoSizeHeight
		#region UIElement
		/// <summary>
		/// Returns a reference to the root UIElement used to draw the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[LocalizedDescription("LD_UltraCalendarCombo_P_UIElement")]
		[LocalizedCategory("LC_Data")]
		public UltraCalendarComboUIElement UIElement
		{
			get
			{
				return (UltraCalendarComboUIElement)this.ControlUIElement;
			}
		}
		#endregion UIElement
		#region CurrentState
		/// <summary>
		/// Returns the current state of the calendarcombo object, as influenced by the 
		/// dropped down, and other properties.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CalendarComboState CurrentState
		{
			get
			{
				// These flags are matched against KeyActionMappings to decide which keyboard
				// actions are available.
				CalendarComboState returnState = (CalendarComboState)0;
				if (this.ReadOnly)
				{
					returnState |= CalendarComboState.EditReadOnly;
				}
				if (DropDownManager.IsDroppedDown(this))
				{
					returnState |= CalendarComboState.DroppedDown;
				}
				if (this.autoCloseUp)
				{
					returnState |= CalendarComboState.AutoCloseUp;
				}
				// The month popup is opened from the dropdown control, so it shows as that control
				// being dropped down.
				if (DropDownManager.IsDroppedDown(this.CalendarDropDownControl))
				{
					returnState |= CalendarComboState.MonthPopupDisplayed;
				}

				bool visibleMonthsExist = this.VisibleMonths.Count > 0;
				if (visibleMonthsExist)
				{
					returnState |= CalendarComboState.VisibleMonths;
				}

				UltraCalendarInfo calendarInfo = this.CalendarInfo;
				if (calendarInfo.ActiveDay != null)
				{
					returnState |= CalendarComboState.ActiveDay;
				}

				// if the calendar contains an active day then we should set
				// whether the active day is in a boundary date
				if (calendarInfo.ActiveDay != null)
				{
					// Use the month of the ActiveDay rather than the current month.
					DateTime firstOfMonth = new DateTime(calendarInfo.ActiveDay.Date.Year, calendarInfo.ActiveDay.Date.Month, 1);
					DateTime lastOfMonth = new DateTime(calendarInfo.ActiveDay.Date.Year, calendarInfo.ActiveDay.Date.Month, calendarInfo.ActiveDay.Month.DaysInMonth);
					
					DateTime testDate = calendarInfo.ActiveDay.Date.Date;
					// The boundary flags ignore dates that cannot be selected. Example: with the
					// 1st and 2nd of the month disabled, an active day on the 3rd counts as the
					// first visible day.
					calendarInfo.GetClosestSelectableDate(firstOfMonth, ClosestDayToReturn.OnOrAfter, ref testDate);
					if (testDate.Date == calendarInfo.ActiveDay.Date.Date)
					{
						returnState |= CalendarComboState.ActiveDayIsFirstVisibleDayInMonth;
					}
					calendarInfo.GetClosestSelectableDate(lastOfMonth, ClosestDayToReturn.OnOrBefore, ref testDate);
					if (testDate.Date == calendarInfo.ActiveDay.Date.Date)
					{
						returnState |= CalendarComboState.ActiveDayIsLastVisibleDayInMonth;
					}

				}

				return returnState;
			}
		}
		#endregion CurrentState
		#region KeyActionMappings
		/// <summary>
		/// Exposes a list of key mappings which will result in activating an action when
		/// the current state of the object matches the state required for the action mapping.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CalendarCombo.KeyActionMappings KeyActionMappings
		{
			get
			{
				if (this.keyActionMappings == null)
				{
					this.keyActionMappings = new CalendarCombo.KeyActionMappings();
				}
				return this.keyActionMappings;
			}
		}
		#endregion KeyActionMappings
		#region DateTimeFormatInfo
		/// <summary>
		/// Gets/Sets the value indicating the format information used when this control has focus(defaults to UltraCalendarInfo.DateTimeFormat).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return this.dateTimeFormatInfo;
			}
			set
			{
				if (value != this.dateTimeFormatInfo)
				{
					this.dateTimeFormatInfo = value;
					this.UpdateComboTextFromValue();
					this.NotifyPropChange(PropertyIds.DateTimeFormatInfo);
				}
			}
		}
		#endregion DateTimeFormatInfo
		#region DateTimeFormatInfoResolved
		/// <summary>
		/// Gets the value indicating the format information used when this control has focus(defaults to UltraCalendarInfo.DateTimeFormat).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Globalization.DateTimeFormatInfo DateTimeFormatInfoResolved
		{
			get
			{
				// With no format info set, the current culture is read on every use, so a culture
				// change applies at once.
				if (this.dateTimeFormatInfo == null)
				{
					return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
				}
				return this.dateTimeFormatInfo;
			}
		}
		#endregion DateTimeFormatInfoResolved
		#region Editor
		internal EmbeddableEditorBase Editor
		{
			get
			{
				if (this.editor == null)
				{
					this.editor = new CalendarComboEditor(this, true, this.embeddableOwner);					
				}
				
				return this.editor;
			}
		}

		/// <summary>
		/// Exposes the actual editor for those folks who really need it
		/// </summary>
		public EmbeddableEditorBase JustGiveMeTheActualEditorAlready_Sheesh
		{
			get
			{
				return this.Editor;
			}
		}

		// A convenience property to return the editor cast as an EditorWithText
		//
		internal EditorWithText EditorWithText
		{
			get
			{
				return this.Editor as EditorWithText;
			}
		}

		internal EmbeddableEditorBase EditorCopy
		{
			get
			{
				if (this.editorCopy == null)
				{
					// The copy is built without the embeddable owner. Hosts asking through
					// IProvidesEmbeddableEditor get this copy, never the primary editor.
					this.editorCopy = new CalendarComboEditor(this, false);
				}
				return this.editorCopy;
			}
		}
		#endregion Editor
		#region EmbeddableOwner

		// <summary>
		// Used to provide information to embeddable UIElements
		// </summary>
		internal EmbeddableEditorOwnerBase EmbeddableOwner
		{
			get
			{
				if ( null == this.embeddableOwner )
				{
					this.embeddableOwner = new CalendarComboEmbeddableOwner( this );
				}
				return this.embeddableOwner;
			}
		}

		private void CreateEmbeddableOwner()
		{
			if ( null != this.embeddableOwner )
				return;

			this.embeddableOwner = new CalendarComboEmbeddableOwner( this );
		}
		#endregion EmbeddableOwner
		#region Eventhandler methods
		#region Events
		/// <summary>
		/// Invoked after the calendar dropdown has closed and all close up processing has finished.
		/// </summary>
		public event System.EventHandler AfterCloseUpCompletelyFinished;

		/// <summary>
		/// Invoked before the calendar dropdown is closed because of a click outside of it.
		/// </summary>
		public event System.EventHandler BeforeCloseDueToClickOutsideClient;

		/// <summary>
		/// Invoked before a tooltip for a day is displayed.
		/// </summary>
		/// <seealso cref="BeforeDisplayDayToolTipEventHandler"/>
		/// <seealso cref="DayToolTipEventArgs"/>
		/// <seealso cref="ToolTipProvider.ToolTipText"/>
		/// <seealso cref="MouseOverInfo"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_BeforeDisplayDayToolTip")]
		public event BeforeDisplayDayToolTipEventHandler BeforeDisplayDayToolTip;
		
		/// <summary>
		/// Invoked before the current Month is changed.
		/// </summary>
		/// <seealso cref="BeforeMonthScrollEventHandler"/>
		/// <seealso cref="BeforeMonthScrollEventArgs"/>
		/// <seealso cref="AfterMonthScroll"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_BeforeMonthScroll")]
		public event BeforeMonthScrollEventHandler BeforeMonthScroll;
		
		/// <summary>
		/// Invoked after the current Month is changed.
		/// </summary>
		/// <seealso cref="BeforeMonthScroll"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_AfterMonthScroll")]
		public event System.EventHandler AfterMonthScroll;

		/// <summary>
		/// Invoked after the child elements of the control UIElement were verified 
		/// and those updated because the cached list of the visible months changed.
		/// </summary>
		/// <seealso cref="VisibleMonths"/>
		/// <seealso cref="Month"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_VisibleMonthsChanged")]
		public event System.EventHandler VisibleMonthsChanged;

		/// <summary>
		/// Invoked before a new CalendarMonthPopup is created.
		/// </summary>
		/// <seealso cref="BeforeDisplayMonthPopupEventHandler"/>
		/// <seealso cref="BeforeDisplayMonthPopupEventArgs"/>
		/// <seealso cref="UltraCalendarLook.MonthPopupStyle"/>
		/// <seealso cref="AfterDisplayMonthPopup"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_BeforeDisplayMonthPopup")]
		public event BeforeDisplayMonthPopupEventHandler BeforeDisplayMonthPopup;

		/// <summary>
		/// Invoked after a new CalendarMonthPopup is created.
		/// </summary>
		/// <seealso cref="AfterDisplayMonthPopupEventHandler"/>
		/// <seealso cref="AfterDisplayMonthPopupEventArgs"/>
		/// <seealso cref="MonthPopupMonths"/>
		/// <seealso cref="BeforeDisplayMonthPopup"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_AfterDisplayMonthPopup")]
		public event AfterDisplayMonthPopupEventHandler AfterDisplayMonthPopup;

		/// <summary>
		/// Invoked before the calendar dropdown is dropped down.
		/// </summary>
		/// <seealso cref="DropDown"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_BeforeDropDown")]
		public event System.ComponentModel.CancelEventHandler BeforeDropDown;

		/// <summary>
		/// Invoked after the calendar dropdown is dropped down.
		/// </summary>
		/// <seealso cref="DropDown"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_AfterDropDown")]
		public event System.EventHandler AfterDropDown;

		/// <summary>
		/// Invoked after the calendar dropdown is closed.
		/// </summary>
		/// <seealso cref="CloseUp"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_AfterCloseUp")]
		public event System.EventHandler AfterCloseUp;
		
		/// <summary>
		/// Invoked when the date is validated and invalid.
		/// </summary>
		/// <seealso cref="IsDateValid"/>
		[LocalizedDescription("LD_UltraCalendarCombo_E_ValidationError")]
		public event ValidationErrorEventHandler ValidationError;
		
		/// <summary>
		/// Invoked before using the spin buttons to set a new calculated date
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_E_BeforeSpin")]
		public event BeforeSpinEventHandler BeforeSpin;
		
		/// <summary>
		/// Invoked after using the spin buttons to set a new calculated date
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_E_AfterSpin")]
		public event AfterSpinEventHandler AfterSpin;
		
		/// <summary>
		///  Fires whenever the value of the control changes.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_E_ValueChanged")]
		public event System.EventHandler ValueChanged;
		#endregion Events
		#region FireEvent

		internal void FireEvent( CalendarComboEventIds id, System.EventArgs e )
		{
			// EventManager can suspend single events. A suspended event is neither raised nor
			// counted as in progress.
			if (!this.EventManager.CanFireEvent(id))
			{
				return;
			}
			
			// The in-progress count is what InProgress reports, for example to the Value setter.
			// Decrementing in the finally block keeps the count right when a handler throws.
			this.EventManager.IncrementInProgress(id);

			try
			{
				switch ( id )
				{
					case CalendarComboEventIds.AfterCloseUp:
						this.OnAfterCloseUp(e);		
						break;
				
					case CalendarComboEventIds.AfterDisplayMonthPopup:
						this.OnAfterDisplayMonthPopup( e as AfterDisplayMonthPopupEventArgs );		
						break;
				
					case CalendarComboEventIds.AfterDropDown:
						this.OnAfterDropDown(e);		
						break;
				
					case CalendarComboEventIds.AfterMonthScroll:
						this.OnAfterMonthScroll(e);		
						break;
				
					case CalendarComboEventIds.BeforeDisplayDayToolTip:
						this.OnBeforeDisplayDayToolTip( e as DayToolTipEventArgs );		
						break;
				
					case CalendarComboEventIds.BeforeDisplayMonthPopup:
						this.OnBeforeDisplayMonthPopup( e as BeforeDisplayMonthPopupEventArgs );		
						break;
					case CalendarComboEventIds.BeforeDropDown:
						this.OnBeforeDropDown( e as System.ComponentModel.CancelEventArgs );		
						break;
				
					case CalendarComboEventIds.BeforeMonthScroll:
						this.OnBeforeMonthScroll( e as BeforeMonthScrollEventArgs );		
						break;
				
					case CalendarComboEventIds.ValidationError:
						this.OnValidationError( e as DateValidationErrorEventArgs );		
						break;
				
					case CalendarComboEventIds.VisibleMonthsChanged:
						this.OnVisibleMonthsChanged(e);		
						break;
					case CalendarComboEventIds.BeforeSpin:
						this.OnBeforeSpin( e as BeforeSpinEventArgs );		
						break;
					case CalendarComboEventIds.AfterSpin:
						this.OnAfterSpin( e as AfterSpinEventArgs );		
						break;
					case CalendarComboEventIds.ValueChanged:
						this.OnValueChanged(e);		
						break;
					case CalendarComboEventIds.TextChanged:
						this.OnTextChanged(e);		
						break;
				}
			}
			finally
			{
				this.EventManager.DecrementInProgress(id);
			}
		}
		#endregion FireEvent
		#region Overridden On<Event> Methods

		#region OnBeforeDisplayDayToolTip
		/// <summary>
		/// Called prior to displaying a tooltip for a day.  Raises the <see cref="BeforeDisplayDayToolTip"/> event.
		/// </summary>
		/// <param name="e">An instance of the <see cref="DayToolTipEventArgs"/> class providing information about the tooltip being displayed.</param>
		protected override void OnBeforeDisplayDayToolTip(DayToolTipEventArgs e)
		{
			if (this.BeforeDisplayDayToolTip == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.BeforeDisplayDayToolTip))
			{
				return;
			}

			this.BeforeDisplayDayToolTip( this, e );
		}
		#endregion

		#region OnBeforeMonthScroll
		/// <summary>
		/// Called when prior to changing the current Month by scrolling.  Raises the <see cref="BeforeMonthScroll"/> event.
		/// </summary>
		/// <param name="e">The event parameters.</param>
		protected override void OnBeforeMonthScroll(BeforeMonthScrollEventArgs e)
		{
			if (this.BeforeMonthScroll == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.BeforeMonthScroll))
			{
				return;
			}

			this.BeforeMonthScroll(this, e);
		}
		#endregion OnBeforeMonthScroll
		#region OnAfterMonthScroll
		/// <summary>
		/// Called when after changing the current Month by scrolling.  Raises the <see cref="AfterMonthScroll"/> event.
		/// </summary>
		/// <param name="e">The event parameters.</param>
		protected override void OnAfterMonthScroll(EventArgs e)
		{
			if (this.AfterMonthScroll == null)
			{
				return;
			}

			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.AfterMonthScroll))
			{
				return;
			}

			this.AfterMonthScroll(this, e);
		}
		#endregion OnAfterMonthScroll
		#region OnVisibleMonthsChanged
		/// <summary>
		/// Called when after the cached list of visible months changed. Raises the <see cref="VisibleMonthsChanged"/> event.
		/// </summary>
		/// <param name="e">The event parameters.</param>
		protected override void OnVisibleMonthsChanged(EventArgs e)
		{
			// No VisibleMonthsChanged before the handle exists. Layout done in the constructor
			// therefore raises nothing.
			if (!this.Created)
			{
				return;
			}


			if (this.VisibleMonthsChanged == null)
			{
				return;
			}

			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.VisibleMonthsChanged))
			{
				return;
			}


			this.VisibleMonthsChanged(this, e);
		}
		#endregion OnVisibleMonthsChanged
		#region OnBeforeDisplayMonthPopup
		/// <summary>
		/// Called when prior to displaying a MonthPopup.  Raises the <see cref="BeforeDisplayMonthPopup"/> event.
		/// </summary>
		/// <param name="e">A BeforeDisplayMonthPopupEventArgs that contains the event data.</param>
		/// <seealso cref="BeforeDisplayMonthPopup"/>
		protected override void OnBeforeDisplayMonthPopup(BeforeDisplayMonthPopupEventArgs e)
		{
			if (this.BeforeDisplayMonthPopup == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.BeforeDisplayMonthPopup))
			{
				return;
			}

			this.BeforeDisplayMonthPopup(this, e);
		}
		#endregion OnBeforeDisplayMonthPopup
		#region OnAfterDisplayMonthPopup
		/// <summary>
		/// Called when after displaying a MonthPopup.  Raises the <see cref="AfterDisplayMonthPopup"/> event.
		/// </summary>
		/// <param name="e">A AfterDisplayMonthPopupEventArgs that contains the event data.</param>
		/// <seealso cref="AfterDisplayMonthPopup"/>
		protected override void OnAfterDisplayMonthPopup(AfterDisplayMonthPopupEventArgs e)
		{
			if (this.AfterDisplayMonthPopup == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.AfterDisplayMonthPopup))
			{
				return;
			}

			this.AfterDisplayMonthPopup(this, e);
		}
		#endregion OnAfterDisplayMonthPopup
		#region OnBeforeDropDown
		/// <summary>
		/// Called prior to the dropdown of the associated calendar.  Raises the <see cref="BeforeDropDown"/> event.
		/// </summary>
		/// <param name="e">An instance of the CancelEventArgs class that contains event data.</param>
		protected virtual void OnBeforeDropDown(System.ComponentModel.CancelEventArgs e)
		{
			if (this.BeforeDropDown == null)
			{
				return;
			}

			this.BeforeDropDown(this, e);
		}
		#endregion OnBeforeDropDown
		#region OnAfterDropDown
		/// <summary>
		/// Called immediately after the dropdown of the associated calendar.  Raises the <see cref="AfterDropDown"/> event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected virtual void OnAfterDropDown(System.EventArgs e)
		{
			if (this.AfterDropDown == null)
			{
				return;
			}

			this.AfterDropDown(this, e);
		}
		#endregion OnAfterDropDown
		#region OnAfterCloseUp
		/// <summary>
		/// Called immediately after the calendar dropdown closes. Raises the <see cref="AfterCloseUp"/> event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected virtual void OnAfterCloseUp(System.EventArgs e)
		{
			if (this.AfterCloseUp == null)
			{
				return;
			}

			this.AfterCloseUp(this, e);
		}
		#endregion OnAfterCloseUp
		#region OnValidationError
		/// <summary>
		/// Called when validation of the date results in an error.  Raises the <see cref="ValidationError"/> event.
		/// </summary>
		/// <param name="e">A DateValidationErrorEventArgs that contains the event data.</param>
		/// <seealso cref="ValidationError"/>
		/// <seealso cref="DateValidationErrorEventArgs"/>
		protected virtual void OnValidationError(DateValidationErrorEventArgs e)
		{
			if (this.ValidationError == null)
			{
				return;
			}

			this.ValidationError(this, e);
		}
		#endregion OnValidationError
		#region OnBeforeSpin
		/// <summary>
		/// Called prior to calculating a new spin value.  Raises the <see cref="BeforeSpin"/> event.
		/// </summary>
		/// <param name="e">An instance of the<see cref="BeforeSpinEventArgs"/>class that contains event data.</param>
		protected virtual void OnBeforeSpin(BeforeSpinEventArgs e)
		{
			if (this.BeforeSpin == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.BeforeSpin))
			{
				return;
			}

			this.BeforeSpin(this, e);
		}
		#endregion OnBeforeSpin
		#region OnAfterSpin
		/// <summary>
		/// Called after the spin buttons use a calculated date.  Raises the <see cref="AfterSpin"/> event.
		/// </summary>
		/// <param name="e">An instance of the<see cref="AfterSpinEventArgs"/>class that contains event data.</param>
		protected virtual void OnAfterSpin(AfterSpinEventArgs e)
		{
			if (this.AfterSpin == null)
			{
				return;
			}
			if (!this.EventManager.CanFireEvent(CalendarComboEventIds.AfterSpin))
			{
				return;
			}

			this.AfterSpin(this, e);
		}
		#endregion OnAfterSpin
		#region OnValueChanged
		/// <summary>
		/// Called when a new value is set to the Value property.  Raises the <see cref="ValueChanged"/> event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected virtual void OnValueChanged(System.EventArgs e)
		{
			if (this.ValueChanged == null)
			{
				return;
			}

			this.ValueChanged(this, e);
		}
		#endregion OnValueChanged		
		#region OnTextChanged
		/// <summary>
		/// Called when default validation occurs due to the text of the edit portion of the control being modified.  Raises the <see cref="Control.TextChanged"/> event.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		protected override void OnTextChanged(System.EventArgs e)
		{
			// Any text change marks the text dirty. InternalSetText clears it when the text is set
			// from the value.
			this.isTextDirty = true;
			base.OnTextChanged(e);
		}
		#endregion OnTextChanged
		#region OnAfterCloseUpCompletelyFinished
		internal void OnAfterCloseUpCompletelyFinished()
		{
			if (this.AfterCloseUpCompletelyFinished != null)
				this.AfterCloseUpCompletelyFinished(this, new EventArgs());
		}

		#endregion OnAfterCloseUpCompletelyFinished

		#region OnBeforeCloseDueToClickOutsideClient

		/// <summary>
		/// Raises the <see cref="BeforeCloseDueToClickOutsideClient"/> event.
		/// </summary>
		public void OnBeforeCloseDueToClickOutsideClient()
		{
			if (this.BeforeCloseDueToClickOutsideClient != null)
				this.BeforeCloseDueToClickOutsideClient(this, new EventArgs());
		}
		#endregion
		#endregion Overridden On<Event> Methods

		#region PerformAction
		
		/// <summary>
		/// Performs the action associated with the specified action code.
		/// </summary>
		/// <param name="actionCode">The action you wish to take.</param>
		/// <returns>true if the action was handled; otherwise false.</returns>
		/// <seealso cref="UltraCalendarCombo.CalendarComboAction"/>
		/// <seealso cref="UltraMonthViewMultiBase.MonthCalendarAction"/>
		public virtual bool PerformAction(CalendarComboAction actionCode)
		{
			return this.PerformAction(actionCode, false, false);
		}
		
		/// <summary>
		/// Performs the action associated with the specified action code.
		/// </summary>
		/// <param name="actionCode">The action you wish to take.</param>
		/// <param name="shift">Indicates whether the shift key should be considered to be pressed to handle the action.</param>
		/// <param name="control">Indicates whether the control key should be considered to be pressed to handle the action.</param>
		/// <returns>true if the action was handled; otherwise false.</returns>
		/// <seealso cref="UltraCalendarCombo.CalendarComboAction"/>
		/// <seealso cref="UltraMonthViewMultiBase.MonthCalendarAction"/>
		public virtual bool PerformAction(CalendarComboAction actionCode, bool shift, bool control)
		{
			// Every action is checked against the current state first. An action not allowed in
			// that state returns false and does nothing.
			if (!this.KeyActionMappings.IsActionAllowed(actionCode, this.CurrentState))
			{
				return false;
			}

			switch (actionCode)
			{
				// expand/contract the dropdown
				case CalendarComboAction.CloseUp:

					this.CloseUp();
					return true;

				case CalendarComboAction.DropDown:
					{
						// The dropdown is opened through the editor, so edit mode must be entered
						// first. If it cannot be entered, false is returned.
						if (!this.Editor.IsInEditMode)
						{
							CalendarComboEditorUIElement editElement = this.UIElement.GetDescendant(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;
							if (editElement != null)
							{
								this.Editor.EnterEditMode(editElement);
							}
						}

						return this.Editor.IsInEditMode && this.Editor.DropDown();
					}
				// spin value down
				case CalendarComboAction.SpinDown:

					this.Spin(ScrollButton.Down);
					return true;

				// spin value up
				case CalendarComboAction.SpinUp:

					this.Spin(ScrollButton.Up);
					return true;

				case CalendarComboAction.ToggleDropDown:
					this.ToggleDropDown();
					return true;

				case CalendarComboAction.UpdateValue:

					// Commits the typed text by parsing it through the Value setter.
					this.Value = this.Text;
					
					return true;
				
				// restore original values before opening the dropdown.(Escape key)
				case CalendarComboAction.CancelCloseUp:

					// Puts back the selection and value captured before the dropdown opened, then
					// closes. This depends on InternalPreDropDownSelection having been set at
					// drop-down time.
					this.RestorePreDropDownSettings();
					this.CloseUp();					
					return true;

				case CalendarComboAction.PreviousControl:
					// Validates and leaves edit mode before focus moves, so the typed text is
					// committed or reported first.
					this.ValidateAndExitEditMode();
					bool prevControl = this.PerformCalendarAction(MonthCalendarAction.PreviousControl, shift, control);
					return prevControl;

				case CalendarComboAction.NextControl:
					this.ValidateAndExitEditMode();
					bool nextControl = this.PerformCalendarAction(MonthCalendarAction.NextControl, shift, control);
					return nextControl;

				default:
				{

					// the following commands are ignored if the dropdown isn't showing.
					if (!this.DroppedDown)
					{
						return false;
					}

					switch (actionCode)
					{
						// first visible day get/set without changing the current selection or 
						// current month.
						case CalendarComboAction.FirstVisibleDayKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.FirstVisibleDayKeepSelection, shift, control);

						// first visible day get/set without changing the current month.
						case CalendarComboAction.FirstVisibleDay:

							return this.PerformCalendarAction(MonthCalendarAction.FirstVisibleDay, shift, control);

						// last visible day get/set without changing the current selection or 
						// current month.
						case CalendarComboAction.LastVisibleDayKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.LastVisibleDayKeepSelection, shift, control);

						// last visible day get/set without changing the current month.
						case CalendarComboAction.LastVisibleDay:

							return this.PerformCalendarAction(MonthCalendarAction.LastVisibleDay, shift, control);

						// first day in the current month without changing the current selection or 
						// current month.
						case CalendarComboAction.FirstDayOfMonth:

							return this.PerformCalendarAction(MonthCalendarAction.FirstDayOfMonth, shift, control);

						// first day in the current month without changing the current selection or 
						// current month.
						case CalendarComboAction.FirstDayOfMonthKeepSelection:

							return this.PerformCalendarAction(MonthCalendarAction.FirstDayOfMonthKeepSelection, shift, control);

						// last day in the current month keeping the current month and selection the same.
						case CalendarComboAction.LastDayOfMonth:
							return this.PerformCalendarAction(MonthCalendarAction.LastDayOfMonth, shift, control);

						// last day in the current month keeping the current month and selection the same.
						case CalendarComboAction.LastDayOfMonthKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.LastDayOfMonthKeepSelection, shift, control);

						// first day in the current week showing keeping the current week/month and selection the same.
						case CalendarComboAction.FirstVisibleDayOfWeekKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.FirstVisibleDayOfWeekKeepSelection, shift, control);

						// first day in the current week showing keeping the current week/month and selection the same.
						case CalendarComboAction.FirstVisibleDayOfWeek:
							return this.PerformCalendarAction(MonthCalendarAction.FirstVisibleDayOfWeek, shift, control);


						// last day in the current week showing keeping the current week/month and selection the same.
						case CalendarComboAction.LastVisibleDayOfWeek:
							return this.PerformCalendarAction(MonthCalendarAction.LastVisibleDayOfWeek, shift, control);

						// last day in the current week showing keeping the current week/month and selection the same.
						case CalendarComboAction.LastVisibleDayOfWeekKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.LastVisibleDayOfWeekKeepSelection, shift, control);

						// previous day
						case CalendarComboAction.PreviousDayKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.PreviousDayKeepSelection, shift, control);

						// next day
						case CalendarComboAction.NextDayKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.NextDayKeepSelection, shift, control);

						// previous day
						case CalendarComboAction.PreviousDay:
							return this.PerformCalendarAction(MonthCalendarAction.PreviousDay, shift, control);

						// next day
						case CalendarComboAction.NextDay:
							return this.PerformCalendarAction(MonthCalendarAction.NextDay, shift, control);

						// same day in previous week keeping the current month the same.
						case CalendarComboAction.SameDayInPreviousWeekKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInPreviousWeekKeepSelection, shift, control);

						// same day in previous week including changing the current month to whichever one
						// the newly determined active day is in.
						case CalendarComboAction.SameDayInPreviousWeek:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInPreviousWeek, shift, control);

						case CalendarComboAction.SameDayInNextWeek:

							return this.PerformCalendarAction(MonthCalendarAction.SameDayInNextWeek, shift, control);

						case CalendarComboAction.SameDayInNextWeekKeepSelection:

							return this.PerformCalendarAction(MonthCalendarAction.SameDayInNextWeekKeepSelection, shift, control);

						case CalendarComboAction.ScrollPrevious:

							return this.PerformCalendarAction(MonthCalendarAction.ScrollPrevious, shift, control);

						case CalendarComboAction.ScrollNext:

							return this.PerformCalendarAction(MonthCalendarAction.ScrollNext, shift, control);

						case CalendarComboAction.SameDayInPreviousMonth:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInPreviousMonth, shift, control);
						
						case CalendarComboAction.SameDayInPreviousMonthKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInPreviousMonthKeepSelection, shift, control);
						
						case CalendarComboAction.SameDayInNextMonth:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInNextMonth, shift, control);
						
						case CalendarComboAction.SameDayInNextMonthKeepSelection:
							return this.PerformCalendarAction(MonthCalendarAction.SameDayInNextMonthKeepSelection, shift, control);
						
						case CalendarComboAction.CloseMonthPopup:
							return this.PerformCalendarAction(MonthCalendarAction.CloseMonthPopup, shift, control);

						case CalendarComboAction.ToggleDaySelection:
						{
							// Keyboard toggling of a day closes the dropdown like a mouse click
							// does when AutoCloseUp is on.
							bool toReturn = this.PerformCalendarAction(MonthCalendarAction.ToggleDaySelection, shift, control);
							// always close up after setting the text if the AutoCloseUp property is true.
							if (this.AutoCloseUp)
							{
								this.CloseUp();
							}
							return toReturn;
						}
						
						default:
							return false;
					}
				}
			}
		}
		#endregion PerformAction
		#region ResolveAppearance
		/// <summary>
		/// Overloaded internal version of ResolveAppearance. Returns all the resolve appearance
		/// properties that are specified in the requestedProps.
		/// </summary>
		/// <param name="appearance">AppearanceData object that is to be resolved.</param>
		/// <param name="requestedProps">AppearancePropFlags indicating the requested AppearanceData properties.</param>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Nothing is resolved before the control's handle exists. Callers then get their
			// appearance data unchanged.
			if (!this.Created)
			{
				return;
			}

			// Explicit Appearance settings win. Only properties still unset get the system color
			// and alignment defaults below.
			if (this.HasAppearance)
			{
				this.Appearance.MergeData(ref appearance, ref requestedProps);
				if (requestedProps == 0)
				{
					return;
				}
			}

			if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				// set our default back color
				appearance.BackColor = System.Drawing.SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				// set our default fore color
				appearance.ForeColor = System.Drawing.SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				// set our default border color
				appearance.BorderColor = System.Drawing.SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ((requestedProps & AppearancePropFlags.ImageBackground) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
			{
				appearance.ImageBackground = this.BackgroundImage;
				requestedProps &= ~AppearancePropFlags.ImageBackground;
			}

			if ((requestedProps & AppearancePropFlags.ImageHAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				// set our default ImageHAlign
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				// set our default ImageVAlign
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
			{
				// set our default Border3DColor
				appearance.BorderColor3DBase = System.Drawing.SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				// set our default HAlign
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				// set our default VAlign
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
		#endregion ResolveAppearance
		#region ResolveDateButtonAppearace
		/// <summary>
		/// Returns only the specified appearance properties for the DateButtons.
		/// </summary>
		/// <param name="appearance">AppearanceData object that is to be resolved.</param>
		/// <param name="requestedProps">AppearancePropFlags indicating the requested AppearacnData properties.</param>
		public void ResolveDateButtonAppearace(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Date buttons resolve in this order: their own appearance, their own defaults, the
			// button area, then the calendar. Only rendering flags are passed down the chain.
			if (this.HasDateButtonAppearance)
			{
				this.DateButtonAppearance.MergeData(ref appearance, ref requestedProps);
			}
			if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				// set our default back color
				appearance.BackColor = System.Drawing.SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				// set our default fore color
				appearance.ForeColor = System.Drawing.SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				// set our default HAlign
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			// get rid of the app data that is not applicable.
			AppearancePropFlags renderFlags	= requestedProps & AppearancePropFlags.AllRenderingFlags;

			this.ResolveDateButtonAreaAppearance(ref appearance, ref renderFlags);

			// All rendering flags count as resolved after the area pass, even ones it left unset.
			requestedProps &= ~AppearancePropFlags.AllRenderingFlags;
		}

		#endregion ResolveDateButtonAppearace
		#region ResolveDateButtonAreaAppearance
		/// <summary>
		/// Returns only the specified appearance properties for the the date button area of the calendar.
		/// </summary>
		/// <param name="appearance">AppearanceData object that is to be resolved.</param>
		/// <param name="requestedProps">AppearancePropFlags indicating the requested AppearacnData properties.</param>
		public void ResolveDateButtonAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The date button area falls back to the dropdown calendar's appearance for anything
			// it does not set itself.
			if (this.HasDateButtonAreaAppearance)
			{
				this.DateButtonAreaAppearance.MergeData(ref appearance, ref requestedProps);
				if (requestedProps == 0)
				{
					return;
				}
			}

			// now check to see if the rest of the appearance properties should be merged.
			this.ResolveCalendarAppearance(ref appearance, ref requestedProps);
		}
		#endregion ResolveDateButtonAreaAppearance

		#region VerifySpinButtonsEnabled
		private void VerifySpinButtonsEnabled()
		{
			// Dirtying the spin button element makes it re-evaluate its enabled state when
			// rebuilt. With spin buttons hidden there is no element, and nothing happens.
			CalendarCombo.SpinButtonUIElement spinButton = this.UIElement.GetDescendant(typeof(CalendarCombo.SpinButtonUIElement)) as CalendarCombo.SpinButtonUIElement;
			if (spinButton != null)
			{
				spinButton.DirtyChildElements();
			}
		}

		#endregion VerifySpinButtonsEnabled
		#region FireValidationError

		// we will also enter this method in the event what we are trying to return is invalid
		// because the event firing failed.  
		private void FireValidationError( object newValue, DateValidationError reason )
		{
			// PreviousValue is the value still stored, because a rejected value is never written
			// to dateValue.
			DateValidationErrorEventArgs verrorArgs = new DateValidationErrorEventArgs( this, this.dateValue, newValue, reason );
			this.FireEvent( CalendarComboEventIds.ValidationError, verrorArgs );

			// A handler may dispose the control, for example by closing its form. Nothing more is
			// done then.
			if (this.Disposing)
			{
				return;
			}

			// A handler that leaves NewValue as it was accepts the rejection. The comparison is by
			// reference, like the Value setter.
			if (verrorArgs.NewValue == verrorArgs.PreviousValue)
				return;

			// Revalidates the substitute value from the handler with error events turned off. A
			// substitute that also fails is dropped silently and does not loop back here.
			this.IsDateValid(verrorArgs.NewValue, false, ref reason );
		}
		#endregion FireValidationError
		#region ParseDate
		private bool ParseDate( object valueToParse, ref DateTime parsedDate )
		{
			try
			{
				// A DateTime is accepted as it is. Strings must parse, and any exception becomes a
				// false result.
				if ( valueToParse is DateTime )
				{					
					parsedDate = (DateTime)valueToParse;
				}
				else if ( valueToParse is string )
				{
					parsedDate = this.InternalParseDate( (string)valueToParse, true );
				}
				else
				{
					// attempt to parse the date as a string
					parsedDate = this.InternalParseDate( (string)valueToParse, true );
				}
				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}
		#endregion ParseDate
		#region VerifyDateButtonsEnabled
		private void VerifyDateButtonsEnabled()
		{
			// Go through the date buttons and check to see if any are enabled and disable/enable them accordingly.
			foreach(DateButton db in this.DateButtons)
			{
				// Only visible buttons whose element has been created are updated. Buttons built
				// later get their enabled state when created.
				if (db.Visible)
				{
					bool shouldEnable = this.IsDateButtonEnabled(db);
					Infragistics.Win.UIElement uiElement = 
						this.CalendarDropDownUIElement.GetDescendant(typeof(CalendarCombo.DateButtonUIElement), db) 
						as CalendarCombo.DateButtonUIElement;
					if (uiElement != null)
					{
						uiElement.Enabled = shouldEnable;
						uiElement.Invalidate();
					}
				}
			}
		}
		#endregion VerifyDateButtonsEnabled


		#region IsDateStringValid
		private bool IsDateStringValid( string strDate )
		{
			try 
			{
				DateTime newDate = this.InternalParseDate( strDate, true );
			}
			catch ( Exception )
			{
				return false;
			}
			return true;
		}
		#endregion IsDateStringValid
		#region DropDownMetricsChanged
		private void DropDownMetricsChanged()
		{
			// The counter wraps from int.MaxValue back to int.MinValue instead of overflowing.
			// ComboMetricsClass compares its own comboMetricsVersion with this value and rebuilds
			// its cache when they differ, so every call here invalidates the dropdown metrics.
			if ( this.dropDownMetricsVersion == int.MaxValue )
				this.dropDownMetricsVersion = int.MinValue;
			else
				this.dropDownMetricsVersion ++;
		}
		#endregion DropDownMetricsChanged
		#region DropDown
		private void DropDown()
		{
			// setting focus in win-forms security context
			try
			{
				// The UI permission is asserted only for types sharing the library's public key,
				// and reverted right after focusing. Focus errors are traced and do not stop the
				// dropdown.
				System.Security.Permissions.UIPermission p = null;
				if (Infragistics.Shared.DisposableObject.HasSamePublicKey(this.GetType()))
				{
					p = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
					p.Assert();
				}

				this.Focus();

				if (p != null)
					System.Security.CodeAccessPermission.RevertAssert();
			}
			catch (Exception e)
			{
				Trace.WriteLine(e, traceCategory, System.Diagnostics.TraceLevel.Info);
			}
			// The editor opens the dropdown only while in edit mode, so edit mode is entered
			// first.
			EnterEditMode();
			this.Editor.DropDown();
		}
		#endregion DropDown
		#region CloseUp
		private void CloseUp()
		{
			this.Editor.CloseUp();
			// Always include the copy editor if the primary editor is in dropdown.
			if ( this.EditorCopy.IsDroppedDown )
				this.EditorCopy.CloseUp( );
		}
		#endregion CloseUp
		#region RestorePreDropDownSelection
		private void RestorePreDropDownSettings()
		{
			// fix the date range			
			bool validRangesExist = true;
			// An empty saved selection clears the selection. Otherwise the saved ranges are
			// reapplied, anchored on the first range's start.
			if (this.preDropDownSelection.SelectedDaysCount == 0)
			{
				this.CalendarInfo.SelectedDateRanges.Clear();
			}
			else
			{
				this.CalendarInfo.SelectedDateRanges.ApplySelectionChange(
					this.preDropDownSelection, 
					this.preDropDownSelection[0].StartDate,
					this.preDropDownSelection[0].StartDate,
					true,
					false,
					ref validRangesExist
					);
			}

			// fix the previous date
			this.Value = this.preDropDownValue;
			this.UpdateComboTextFromValue();
		}
		#endregion RestorePreDropDownSelection
		#region OnCalendarCloseUp
		private void OnCalendarCloseUp(object sender, EventArgs e)
		{
			// The tooltip is disposed so no day or button tooltip outlives the dropdown.
			this.ToolTip.Dispose();
			if ( this.Editor.IsInEditMode )
			{
				// update the value upon closing if the user has entered edit mode.
				this.Value = this.Editor.Value;
			}
			// The editor's value is committed before AfterCloseUp, so handlers see the chosen
			// date.
			this.FireEvent(CalendarComboEventIds.AfterCloseUp, e);
		}
		#endregion OnCalendarCloseUp
		#region CalculateAutoSizeHeight
		private int CalculateAutoSizeHeight()
		{
			// Example: an editor 15 high with 2-pixel top and bottom borders gives 19. That is
			// raised to minHeight 21, or to the scroll bar width if that is larger.
			int height = this.Editor.GetSize( 
				this.EmbeddableOwner, 
				null, false, true, false ).Height;

			// Also factor in the borders
			//
			Size bordersSize = new Size();
			UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(
					this.BorderStyleResolved, 
					System.Windows.Forms.Border3DSide.All
				);
			bordersSize.Height = borderWidths.Top + borderWidths.Bottom;

			height += bordersSize.Height;

			height = Math.Max(SystemInformation.VerticalScrollBarWidth, height);
			height = Math.Max(minHeight, height);

			return height;
		}
		#endregion CalculateAutoSizeHeight
		#region GetCalculatedDateValue
		private bool GetCalculatedDateValue( ref DateTime date )
		{
			// set value to appropriate value here.
			bool emptySelection = false;
			switch ( this.DateSelectionType )
			{
				case DateSelectionType.EarliestSelectedDay:
					// Takes the first day of the first range.
					if ( this.CalendarInfo.SelectedDateRanges.SelectedDaysCount == 0 )
					{
						emptySelection = true;
					}
					else
					{
						date = this.CalendarInfo.SelectedDateRanges[ 0 ].Days[ 0 ].Date;
					}
					break;
				
					// This should return the latest date in the last date range in the Calendar object.
				case DateSelectionType.LatestSelectedDay:
				default:
					{
						UltraCalendarInfo info = this.CalendarInfo;
						SelectedDateRanges ranges = info.SelectedDateRanges;
						if (ranges.SelectedDaysCount == 0)
						{
							emptySelection = true;
						}
						else
						{
							// make sure the last range has a day in it.
							int lastCollectionIndex = ranges.Count - 1;
							// Trailing ranges with no days are skipped to reach the last real day.
							while (ranges[lastCollectionIndex].Days.Count == 0)
							{
								lastCollectionIndex--;
							}
							Day lastDay = ranges[lastCollectionIndex].Days[ranges[lastCollectionIndex].Days.Count - 1];
							if (lastDay == null)
							{
								emptySelection = true;
							}
							else
							{
								date = lastDay.Date;
							}
						}
						break;
					}
			}

			return !emptySelection;
		}
		#endregion GetCalculatedDateValue
		#region DefaultSize
		protected override Size DefaultSize
		{
			get
			{
				// The height is kept as it is because AutoSize controls it. Only the default width
				// is fixed.
				return new Size(121, this.Height);
			}
		}
		#endregion DefaultSize
		#region OnFontChanged
		protected override void OnFontChanged(System.EventArgs e)
		{
			base.OnFontChanged(e);
			this.CalendarDropDownControl.Font = this.Font;

			this.ControlUIElement.DirtyChildElements();

			// layout the elements in the drop down
			this.MetricsChanged();

			// Resize to show all Months.
			this.AdjustSizeIfPossible();
			if (this.AutoSize) 
			{
				this.Height = this.CalculateAutoSizeHeight();
			}
		}
		#endregion OnFontChanged
		#region OnResize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (DropDownManager.IsDroppedDown(this))
			{
				// if the control is resized, we must close up, or we get an ugly mess
				// that only a paint event can fix.
				this.CloseUp();
			}
		}
		#endregion OnResize
		#region OnRightToLeftChanged
		protected override void OnRightToLeftChanged(EventArgs e)
		{
			this.ControlUIElement.Invalidate();
			if (DropDownManager.IsDroppedDown(this))
			{
				this.CalendarDropDownUIElement.Invalidate();
			}
			base.OnRightToLeftChanged(e);
		}
		#endregion OnRightToLeftChanged

		#region OnCreateControl
		protected override void OnCreateControl()
		{
			if (this.AutoSize)
			{
				// A zero NonAutoSizeHeight means it was never captured. The designer height is
				// saved before autosizing replaces it.
				if (0 == this.NonAutoSizeHeight)
				{
					this.NonAutoSizeHeight = this.Height;
				}
				this.Height = this.CalculateAutoSizeHeight();
			}
			base.OnCreateControl();
		}
		#endregion OnCreateControl
		#region OnEnter
		protected override void OnEnter(EventArgs e)
		{
			// call the base first since it may cause focus to change to this control.
			// previously we would enter into edit mode even if we lose focus.
			base.OnEnter(e);

			if (this.dontEnterEditModeOnFocus)
				return;

			this.EnterEditMode();

			// Needed in case controls on the form don't support WM_GETDLGCODE
			// and the user hovers over things (and sets focus explicitly),
			// as the dropdown will not know when to close otherwise.
			this.UIElement.DirtyChildElements( true );

			if ( !this.DroppedDown && this.Focused )
				this.Editor.Focus();
		}
		#endregion OnEnter
		#region OnLeave
		protected override void OnLeave(EventArgs e)
		{
			// Apply the raw text when the user leaves the control if it wasn't
			// already parsed exactly.
			// 
			if ( ! this.dateParseExactWasSuccessful )
			{
				bool parseSucceeded = false;
				// Any exception from the Value setter is traced and swallowed, so leaving the
				// control never throws.
				try
				{
					DateTime dt = this.ParseDateTimeString(this.rawText, out parseSucceeded);
					if (parseSucceeded)
					{
						this.Value = dt;
					}
				}
				catch ( Exception exc )
				{
					Trace.WriteLine( exc, traceCategory, System.Diagnostics.TraceLevel.Info );
				}
			}
			// The above date parse code runs first so a date parsed in edit mode
			// is committed before the edit mode is exited.
			// 
			this.ValidateAndExitEditMode();

			// Dirty the child elements here and let it 
			// figure out what needs to be redrawn and when
			// so that when we do the invalidation it is redrawn 
			// right away
			//
			this.UIElement.DirtyChildElements( true );

			base.OnLeave(e);
		}
		// ParseDateTimeString parses the string according to certain cultures (such
		// as french culture) because the stock date time parsing routine doesn't parse dates
		// correctly. 
		// 
		#region ParseDateTimeString

		private System.DateTime ParseDateTimeString( string val, out bool success )
		{
			// The date is tried as a day of the current month, then by the culture's parser, then
			// by the digit-only formats, and last after padding a short digit string. success says
			// which result is real, because the default return is DateTime.MinValue.
			success = false;
			System.DateTime dt = System.DateTime.MinValue;
			if ( val == null || val == String.Empty )
				return dt;

			// Keeps letters, digits and the culture's date separator. Spaces, dots or dashes that
			// differ from the separator are dropped.
			string stripped = StripNonLettersOrNumbers( val );

			if ( stripped.Length == 0 )
				return dt;

			// One or two digits are a day of the current month. Example: "12" typed in March gives
			// 12 March of this year.
			if ( stripped.Length < 3 )
			{
				try
				{
					// A day of 0, or one beyond the month's length, makes the DateTime constructor
					// throw. That is traced, and parsing falls through to the general parser.
					int day = int.Parse( stripped );
					System.DateTime today = System.DateTime.Now;
					dt = new DateTime( today.Year, today.Month, day, 0, 0, 0 );
					success = true;
					return dt;
				}
				catch ( Exception exc )
				{
					Trace.WriteLine( exc, traceCategory, System.Diagnostics.TraceLevel.Info );
				}
			}

			try
			{
				// Parses the unstripped text with the current culture's rules.
				dt = System.Convert.ToDateTime( val );
				success = true;
				return dt;
			}
			catch ( Exception exc )
			{
				Trace.WriteLine( exc, traceCategory, System.Diagnostics.TraceLevel.Info );
			}

			// Tries the stripped text against the digit-only formats from
			// BuildExactFormatsNoSymbols, so "0405" reads as 05 April or 4 May.
			dt = TryParseExact( stripped, out success );

			if ( success )
				return dt;

			// Only pure digit strings are padded. Anything still holding letters or separators has
			// no more chances.
			if ( HasNonNumerics( stripped ) )
				return dt;

			// Pads short digit runs into a form the digit-only formats accept. Example, month
			// first: "530" becomes "0530", which reads as 30 May.
			string str = EmbellishedDateTimeString( stripped );
			if ( str != string.Empty )
				dt = TryParseExact( str, out success );

			return dt;
		}

		private System.DateTime TryParseExact( string strVal, out bool success )
		{
			success = false;
			System.DateTime dt = System.DateTime.MinValue;
			// These formats parse with the current culture, not DateTimeFormatInfoResolved.
			// DateFormatIsMonthFirst reads the same culture.
			System.IFormatProvider cultureProvider = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
			try
			{
				dt = System.DateTime.ParseExact( strVal, this.exactDateFormatsNoSymbols, cultureProvider, DateTimeStyles.None );
				success = true;
			}
			catch ( Exception exc )
			{
				Trace.WriteLine( exc, traceCategory, System.Diagnostics.TraceLevel.Info );
			}

			return dt;
		}

		private string StripNonLettersOrNumbers( string orig )
		{
			string str = String.Empty;
			// The separator comes from the current culture at each call. Convert.ToChar needs it
			// to be a single character.
			char c = System.Convert.ToChar( System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator );
            for ( int i = 0; i < orig.Length; i++ )
            {
                char ch = orig[i];
                if ( char.IsLetter( ch ) || char.IsNumber( ch ) || ch == c )
                    str += orig.Substring( i, 1 );
            }

            return str;
		}

		private bool HasNonNumerics( string orig )
		{
			// char.IsNumber also accepts non-ASCII numeric characters, so this test is looser than
			// the int.Parse done later.
			for ( int x = 0; x < orig.Length; x ++ )
			{
				if ( !char.IsNumber( orig, x ) )
					return true;
			}
			return false;
		}

		private string EmbellishedDateTimeString( string val )
		{
			String strReturn = String.Empty;

			// Need two pieces to convert.  5/30 or 5-30
			if ( val.Length == 1 )
				return strReturn;

			if ( val.Length == 2 )
				return ConvertedTwoChar( val );			
			
			if ( val.Length == 3 )
				return ConvertedThreeChar( val );			
			
			if ( val.Length == 4 )
				return ConvertedFourChar( val );			
			
			if ( val.Length == 5 )
				return ConvertedFiveChar( val );			
			
			if ( val.Length == 6 )
				return ConvertedSixChar( val );
				
			// Seven or more digits are not padded, and parsing ends with success false.
			return strReturn;
		}

		private string ConvertedTwoChar( string val )
		{
			// Treats the two digits as single-digit month and day. Example: "45" becomes "0405".
			return "0" + val.Substring( 0, 1 ) + "0" + val.Substring( 1, 1 );
		}

		private string ConvertedThreeChar( string val )
		{
			// Month first, the leading digit is the month. Example: "530" becomes "0530". Day
			// first, the last digit is the month. Example: "305" becomes "3005", read as 30 May.
			if ( this.DateFormatIsMonthFirst )
				return "0" + val;
			else
				return val.Substring( 0, 2 ) + "0" + val.Substring( 2, 1 );
		}

		private string ConvertedFourChar( string val )
		{
			string s = val.Substring( 2, 1 );
			int qty = int.Parse( s );
			// A third digit of 4 to 6 is taken as the second digit of a day, so the fourth digit
			// is a one-digit year. Month first, "1253" becomes "0125" + "03", 25 January 2003.
			// Otherwise "1234" becomes "0102" + "34", 2 January 2034.
			if ( qty >= 4 && qty <= 6 )
			{
				string year = val.Substring( 3, 1 );
				return ConvertedThreeChar( val.Substring( 0, 3 ) ) + "0" + year;
			}
			else
			{
				string year = val.Substring( 2, 2 );
				return ConvertedTwoChar( val.Substring( 0, 2 ) ) + year;
			}
		}

		private string ConvertedFiveChar( string val )
		{			
			// Three digits of month and day followed by a two-digit year. Example, month first:
			// "12504" becomes "012504", 25 January 2004.
			return ConvertedThreeChar( val.Substring( 0, 3 ) ) + val.Substring( 3, 2 );
		}

		private string ConvertedSixChar( string val )
		{
			// Two digits of single-digit month and day followed by a four-digit year. Example:
			// "122004" becomes "01022004", 2 January 2004.
			return ConvertedTwoChar( val.Substring( 0, 2 ) ) + val.Substring( 2, 4 );
		}
		#endregion // ParseDateTimeString
		#endregion OnLeave
		#region OnGotFocus
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			if (this.dontEnterEditModeOnFocus)
				return;

			if (!this.Editor.IsInEditMode)
			{
				CalendarComboEditorUIElement editElement = 
					this.UIElement.GetDescendant(typeof(CalendarComboEditorUIElement)) as 
					CalendarComboEditorUIElement;
				if (editElement != null)
				{
					this.Editor.EnterEditMode(editElement);
				}
			}
			else
			{
				this.EditorWithText.Focus();
			}

			// The whole text is selected, so typing replaces the date.
			this.EditorWithText.TextBox.SelectAll();
		}
		#endregion // OnGotFocus

		#region SetBoundsCore
		// This is the preferred way to get this to size the combo to its auto 
		// sized height as this is called by the layout when it's resizing the combo.
		//
		/// <summary>
		/// Performs the work of setting the bounds of the control, keeping the auto sized height when AutoSize is enabled.
		/// </summary>
		/// <param name="x">The new left of the control.</param>
		/// <param name="y">The new top of the control.</param>
		/// <param name="width">The new width of the control.</param>
		/// <param name="height">The new height of the control.</param>
		/// <param name="specified">The bounds of the control to use when defining its size and position.</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// if we are autosizing and we've been created then readjust the height
			// regardless of what was requested as we won't allow a non-auto size
			// height. Don't readjust the size if it wasn't explicitly specified.
			//
			if ( this.Created && this.autoSize && ( specified & BoundsSpecified.Size ) == BoundsSpecified.Size )
				height = this.CalculateAutoSizeHeight();

			base.SetBoundsCore (x, y, width, height, specified);
		}
		#endregion SetBoundsCore

		#region OnMouseWheel
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if ( !this.DroppedDown )
			{
				// The wheel spins only while the dropdown is closed. Scrolling toward the user, a
				// negative delta, spins down.
				this.Spin(e.Delta < 0 ? ScrollButton.Down : ScrollButton.Up);
			}
			base.OnMouseWheel(e);
		}
		#endregion OnMouseWheel

		#region Infragistics.Win.IProvidesEmbeddableEditor Interface Implementation

		EmbeddableEditorBase Infragistics.Win.IProvidesEmbeddableEditor.Editor
		{
			get
			{
				// Hosts get the copy, so embedding this combo's editor elsewhere never disturbs
				// the primary editor's edit state.
				return this.EditorCopy;
			}
		}

		#endregion // Infragistics.Win.IProvidesEmbeddableEditor Interface Implementation

		#region Internal Methods

		internal void InternalMetricsChanged()
		{
			this.MetricsChanged();
			this.AdjustSizeIfPossible();
		}

		internal bool InternalIsTextDirty
		{
			get 
			{
				return this.isTextDirty;
			}
		}

		internal UltraCalendarDropDownControl InternalCalendarDropDownControl
		{
			get
			{
				return this.CalendarDropDownControl;
			}
		}

		internal void InternalOnCalendarCloseUp(object sender, EventArgs e)
		{
			this.OnCalendarCloseUp(sender, e);
		}

		internal object InternalPreDropDownValue
		{
			get
			{
				return this.preDropDownValue;
			}
			set
			{
				this.preDropDownValue = value;
			}
		}

		internal SelectedDateRanges InternalPreDropDownSelection
		{
			get
			{
				return this.preDropDownSelection;
			}
			set
			{
				this.preDropDownSelection = value;
			}
		}

		internal void InternalInternalEnsureVisible(Month month)
		{
			this.InternalEnsureVisible(month);
		}
		#endregion Internal Methods
		#region OnEditorKeyDown

		protected System.Windows.Forms.KeyEventHandler EditorKeyDownEventHandler
		{
			get
			{
				if (this.editorKeyDownEventHandler == null)
				{
					this.editorKeyDownEventHandler = new KeyEventHandler( this.OnEditorKeyDown );
				}
				return this.editorKeyDownEventHandler;
			}
		}

		// Handles the Tab and Shift+Tab keys by calling ProcessDialogKey when the
		// control is hosted in a UserControl.
		//
		protected virtual void OnEditorKeyDown( object sender, KeyEventArgs args )
		{
			if ( ( args.KeyData == Keys.Tab 
				|| args.KeyData == ( Keys.Shift | Keys.Tab )
				) && this.Parent is UserControl )
			{
				try
				{
					// The flag stops the Focus call below from entering edit mode. The finally
					// block clears it even on the early return.
					this.dontEnterEditModeOnFocus = true;

					try 
					{
						System.Security.Permissions.UIPermission p = null;
						if (Infragistics.Shared.DisposableObject.HasSamePublicKey(this.GetType()))
						{
							p = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
							p.Assert();
						}
						// See if we can set focus to this control. If not, then just return back.
						// This could happen when the parent control does not allow its child
						// controls to receive focus ever.
						//
						if ( ! this.Focus( ) )
							return;

						if (p != null)
							System.Security.CodeAccessPermission.RevertAssert();
					} 
					catch (System.Security.SecurityException e) 
					{
						Trace.WriteLine(e, traceCategory, System.Diagnostics.TraceLevel.Info);
					}

					// call process dialog key on ourself so that we may handle
					// the shift-tab and tab keys.
					args.Handled = this.ProcessDialogKey( args.KeyData );
					// ProcessDialogKey moves focus to the next or previous control in the
					// UserControl. This combo consumes the Tab key.
					return;
				}
				finally
				{
					this.dontEnterEditModeOnFocus = false;
				}
			}

			// Down arrow opens a closed dropdown and the key is marked handled.
			if ( args.KeyCode == Keys.Down && !this.DroppedDown )
			{
				this.DropDown( );
				args.Handled = true;
			}
			// Editor keys are raised again on the combo, so KeyDown handlers attached to it see
			// keys typed into the text box.
			this.OnKeyDown( args );
		}
		#endregion OnEditorKeyDown
		#region OnEditorKeyPress
		protected System.Windows.Forms.KeyPressEventHandler EditorKeyPressEventHandler
		{
			get
			{
				if (this.editorKeyPressEventHandler == null)
				{
					this.editorKeyPressEventHandler = new KeyPressEventHandler( this.OnEditorKeyPress );
				}
				return this.editorKeyPressEventHandler;
			}
		}
		protected virtual void OnEditorKeyPress( object sender, KeyPressEventArgs args )
		{
			this.OnKeyPress( args );
		}
		#endregion OnEditorKeyPress
		#region OnEditorKeyUp
		protected System.Windows.Forms.KeyEventHandler EditorKeyUpEventHandler
		{
			get
			{
				if (this.editorKeyUpEventHandler == null)
				{
					this.editorKeyUpEventHandler = new KeyEventHandler( this.OnEditorKeyUp );
				}
				return this.editorKeyUpEventHandler;
			}
		}

		protected virtual void OnEditorKeyUp( object sender, KeyEventArgs args )
		{
			this.OnKeyUp( args );
		}
		#endregion OnEditorKeyUp
		#region EnterEditMode
		internal void EnterEditMode()
		{
			// Make sure child elements are verified before we actually find
			// the CalendarComboEditorUIElement descendant.
			//
			if ( 0 == this.UIElement.ChildElements.Count )
				this.UIElement.VerifyChildElements( true );

			CalendarComboEditorUIElement editElement = this.UIElement.GetDescendant(typeof(CalendarComboEditorUIElement)) as CalendarComboEditorUIElement;
			if ( editElement != null && !this.Editor.IsInEditMode )
			{
				this.Editor.EnterEditMode(editElement);
				
				// The focus is set here and not in EmbeddableEditorBase.EnterEditMode because
				// that method doesn't force the focus to the editor. If the user manually
				// sets the editor's IsInEditMode to true, we shouldn't be stealing the focus.
				// 
				if ( this.Editor.IsInEditMode )
				{
					try 
					{
						System.Security.Permissions.UIPermission p = null;
						if (Infragistics.Shared.DisposableObject.HasSamePublicKey(this.GetType()))
						{
							p = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
							p.Assert();
						}

						this.Editor.Focus( );

						if (p != null)
							System.Security.CodeAccessPermission.RevertAssert();

					} 
					catch (System.Security.SecurityException e) 
					{
						Trace.WriteLine(e, traceCategory, System.Diagnostics.TraceLevel.Info);
					}
				}
			}
		}
		#endregion EnterEditMode
		#region OnBeginInit
		/// <summary>
		/// Prepares the control for initialization.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}
		/// <summary>
		/// Ends the initialization of the control.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}
		#endregion OnBeginInit
		#region Suspend/Resume AutoCloseUp
		/// <summary>
		/// Suspends the AutoCloseUp so the dropdown will not close automatically.
		/// </summary>
		public void SuspendAutoCloseUp( )
		{
			CalendarComboEditor comboEditor = this.Editor as CalendarComboEditor;

			comboEditor.SuspendAutoCloseUp( );

			// Also recorded here so OnSelectionMouseUp knows to resume it.
			this.autoCloseUpSuspened = true;
		}

		/// <summary>
		/// Resumes the AutoCloseUp so the dropdown will close automatically.
		/// </summary>
		public void ResumeAutoCloseUp( )
		{
			CalendarComboEditor comboEditor = this.Editor as CalendarComboEditor;

			comboEditor.ResumeAutoCloseUp( );

			this.autoCloseUpSuspened = false;
		}
		#endregion // Suspend/Resume AutoCloseUp
		#region EmbeddedDropDownControlHandle
		public IntPtr EmbeddedDropDownControlHandle
		{
			get
			{
				return this.CalendarDropDownControl.Handle;
			}
		}
		#endregion //EmbeddedDropDownControlHandle

		#region TodayButtonCaption
		/// <summary>
		/// Gets or sets the text that appears on the Today button located below calendar.
		/// </summary>
		[Browsable(false)]
		protected string TodayButtonOverrideText
		{
			get
			{
				Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton db = this.TodayButton;
				
				if (db != null)
					return db.Caption;

				return string.Empty;
			}
			set
			{
				Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton db = this.TodayButton;
				
				if (db != null)
					db.Caption = value;
			}
		}

		private Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton TodayButton
		{
			get
			{
				Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton revButton = null;
				
				// When several Today buttons exist, the last one wins. The DateButtons access can
				// itself add the default Today button.
				foreach(Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton db in this.DateButtons)
				{
					if (db.Type == Infragistics.Win.UltraWinSchedule.DateButtonType.Today)
						revButton = db;
				}

				return revButton;
			}
		}
		#endregion //TodayButtonCaption
		#endregion //Eventhandler methods
		#endregion //Private Methods

		#region ComboMetricsClass
		/// <summary>
		/// Calculates and caches the metrics of the dropdown calendar, including the date button area.
		/// </summary>
		internal class ComboMetricsClass : UltraMonthViewMultiBase.MetricInfo
		{
			private Size					dateButtonSize;
			private Size					dateButtonSizeActual;
			private Size					dateButtonAreaSpacing;
			private Size					dateButtonAreaPadding;
			private Size					dateButtonTextAdjustment;
			private bool					isDateButtonAreaTooSmall;
			private Size					dateButtonAreaSize;
			private bool					isUpdatingCache;
			private int						visibleDateButtonCount;
			private int						interButtonSpacing;
			private int						interButtonSpacingExtra;
			private Size					totalButtonAreaSize;
			private Size					totalCalendarSize;
			private UltraCalendarCombo		owningControl;
			private int						comboMetricsVersion = int.MinValue;

			internal ComboMetricsClass(UltraCalendarCombo calendarCombo) : base(calendarCombo)
			{
				// The metrics read the combo's date buttons and version counter, so an owner is
				// required.
				if (calendarCombo == null)
				{
					throw new ArgumentNullException();
				}
				this.owningControl = calendarCombo;
			}

			public UltraCalendarCombo CalendarCombo
			{
				get
				{
					return this.owningControl;
				}
			}

			public Size TotalCalendarSize
			{
				get
				{
					// Every metric getter first refreshes the base cache and then the combo cache.
					// A value read here therefore always matches the current
					// dropDownMetricsVersion.
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.totalCalendarSize;
				}
			}

			public Size TotalButtonAreaSize
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.totalButtonAreaSize;
				}
			}

			public int InterButtonSpacing
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.interButtonSpacing;
				}
			}

			public int InterButtonSpacingExtra
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.interButtonSpacingExtra;
				}
			}

			public int VisibleDateButtonCount
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.visibleDateButtonCount;
				}
			}

			public Size DateButtonSize
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonSize;
				}
			}

			public Size DateButtonSizeActual
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonSizeActual;
				}
			}

			public Size DateButtonAreaSpacing
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonAreaSpacing;
				}
			}

			public Size DateButtonAreaPadding
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonAreaPadding;
				}
			}

			public Size DateButtonTextAdjustment
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonTextAdjustment;
				}
			}

			public bool IsDateButtonAreaTooSmall
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.isDateButtonAreaTooSmall;
				}
			}

			public Size DateButtonAreaSize
			{
				get
				{
					this.UpdateSizeCache();
					this.UpdateComboSizeCache();
					return this.dateButtonAreaSize;
				}
			}

			public override Size SizeToShowAllMonths
			{
				get
				{
					// The base size covers the months only. The date button area is stacked below
					// them when it is visible.
					Size size = base.SizeToShowAllMonths;
					this.UpdateComboSizeCache();
					if (this.CalendarCombo.DateButtonAreaVisible)
					{
						size.Height += this.TotalButtonAreaSize.Height;
					}
					return size;
				}
			}

			public override Size GetPotentialControlSize(int columns, int rows, DayOfWeekDisplayStyle dayOfWeekDisplayStyle, ResizeMode resizeMode, UIElementBorderStyle borderStyleControl, UIElementBorderStyle borderStyleCalendar)
			{
				this.UpdateSizeCache();
				this.UpdateComboSizeCache();
				Size size = base.GetPotentialControlSize(columns, rows, dayOfWeekDisplayStyle, resizeMode, borderStyleControl, borderStyleCalendar);
				if (this.CalendarCombo.DateButtonAreaVisible)
				{
					size.Height += this.TotalButtonAreaSize.Height;
				}
				return size;
			}

			protected override Size internalGetMaxMonthSize(int width, int height, out int monthsWide, out int monthsHigh)
			{
				// Before the base class decides how many months fit, the date button area and its
				// spacing above and below are taken off the available height. Months then never
				// overlap the buttons.
				this.UpdateComboSizeCache();
				if (this.CalendarCombo.DateButtonAreaVisible)
				{
					// leave room for the date button area
					height -= this.DateButtonAreaSpacing.Height * 2;
					height -= this.DateButtonAreaSize.Height;
				}
				return base.internalGetMaxMonthSize(width, height, out monthsWide, out monthsHigh);
			}

			private Size GetButtonSize()
			{
				// No buttons, or no visible ones further down, give a zero size. The button area
				// then keeps only its padding.
				if (this.CalendarCombo.DateButtons.Count == 0)
				{
					return new Size(0, 0);
				}

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderingFlags;
				this.CalendarCombo.ResolveDateButtonAppearace(ref appearance, ref requestedProps);

				Font font = this.CalendarCombo.Font;
				Font createdFont = appearance.CreateFont(font);
				if (createdFont != null)
				{
					font = createdFont;
				}

				Graphics graphics = DrawUtility.CreateReferenceGraphics(this.CalendarCombo);
				int maxHeight = 0;
				int maxWidth = 0;
				// Reset before counting, because the count drives the spacing arithmetic in
				// UpdateComboSizeCache.
				this.visibleDateButtonCount = 0;

				using (graphics)
				{
					foreach (DateButton dateButton in this.CalendarCombo.DateButtons)
					{
						if (dateButton.Visible)
						{
							Size captionSize = this.MeasureString(dateButton.Caption, font, graphics);
							maxHeight = Math.Max(captionSize.Height, maxHeight);
							maxWidth = Math.Max(captionSize.Width, maxWidth);
							this.visibleDateButtonCount++;
						}
					}

					this.dateButtonTextAdjustment = this.GetTextUIElementAdjustment(font, graphics);
				}

				if (createdFont != null)
				{
					createdFont.Dispose();
				}

				if (this.visibleDateButtonCount == 0)
				{
					return new Size(0, 0);
				}

				// The width is the widest caption plus 2 pixels, grown by a Picture border. All
				// buttons share this size, so captions of different lengths still line up.
				Size buttonSize = new Size(maxWidth + 2, maxHeight);
				this.AdjustSizeForBorder(ref buttonSize, UIElementBorderStyle.Picture, false);
				return buttonSize;
			}

			private void UpdateComboSizeCache()
			{
				// isUpdatingCache stops recursion. The calculation below reads SizeToShowAllMonths
				// and the cached properties, and each of those calls back into this method.
				if (this.isUpdatingCache || this.comboMetricsVersion == this.CalendarCombo.dropDownMetricsVersion)
				{
					return;
				}

				this.isUpdatingCache = true;
				try
				{
					this.dateButtonSize = this.GetButtonSize();
					// The horizontal spacing centres the button area under the day grid. It is
					// half the width a month has beyond its week-number area. The vertical spacing
					// is 1 pixel above and below.
					this.dateButtonAreaSpacing = new Size((this.SingleMonthWithoutHeader.Width - this.WeekAreaSize.Width) / 2, 1);
					this.dateButtonAreaPadding = new Size(0, 2);
					// Height is the button height plus 2 pixels of padding top and bottom plus 1.
					// Example: buttons 20 high give an area 25 high.
					this.dateButtonAreaSize = new Size(
						this.SizeToShowAllMonths.Width - this.dateButtonAreaSpacing.Width * 2,
						this.dateButtonSize.Height + this.dateButtonAreaPadding.Height * 2 + 1);

					// The dropdown border is taken off the widths here. Otherwise the button area
					// would run under the border drawn around the dropdown.
					Size borderSize = this.BorderWidth(this.CalendarCombo.BorderStyleDropDownResolved, false);
					this.dateButtonAreaSize.Width -= borderSize.Width;

					this.totalButtonAreaSize = new Size(this.SizeToShowAllMonths.Width, this.dateButtonAreaSize.Height + this.dateButtonAreaSpacing.Height * 2);
					this.totalButtonAreaSize.Width -= borderSize.Width;

					// The override of SizeToShowAllMonths already adds totalButtonAreaSize.Height,
					// stored just above, when the date button area is visible. Subtracting that
					// height plus the dropdown border leaves the size of the calendar part alone.
					this.totalCalendarSize = this.SizeToShowAllMonths;
					if (this.CalendarCombo.DateButtonAreaVisible)
					{
						this.totalCalendarSize.Width -= borderSize.Width;
						this.totalCalendarSize.Height -= this.totalButtonAreaSize.Height + borderSize.Height;
					}

					// The space left in the button area after all visible buttons and the side
					// padding. A negative value means the buttons do not fit at their measured
					// width.
					int extraSpace = this.dateButtonAreaSize.Width - (this.dateButtonSize.Width * this.visibleDateButtonCount + this.dateButtonAreaPadding.Width * 2);
					this.isDateButtonAreaTooSmall = extraSpace < 0;

					if (this.isDateButtonAreaTooSmall)
					{
						// shrink the buttons to fit the available area
						this.interButtonSpacing = 0;
						Size actualSize = this.dateButtonSize;
						// Each button shrinks by an equal share of the shortfall, rounded up.
						// Example: area 150 wide, 3 buttons of 60, no padding gives extraSpace
						// -30. Each button shrinks by 10 to 50 and nothing is left over. With 2
						// buttons and extraSpace -25, each shrinks by 13, leaving 1 pixel in
						// interButtonSpacingExtra.
						actualSize.Width -= (int)Math.Ceiling(Math.Abs((float)extraSpace / (float)this.visibleDateButtonCount));
						this.dateButtonSizeActual = actualSize;
						this.interButtonSpacingExtra = Math.Abs(extraSpace + (this.DateButtonSize.Width - actualSize.Width) * this.visibleDateButtonCount);
					}
					else
					{
						// distribute the remaining space between the buttons
						this.interButtonSpacing = (int)Math.Floor((float)extraSpace / (float)(this.visibleDateButtonCount + 1));
						// The spare width is split into equal gaps, one more gap than there are
						// buttons, with the remainder kept separately. Example: extraSpace 50 with
						// 3 buttons gives 4 gaps of 12 and an extra of 2.
						this.interButtonSpacingExtra = extraSpace - this.interButtonSpacing * (this.visibleDateButtonCount + 1);
						this.dateButtonSizeActual = this.dateButtonSize;
					}
				}
				catch (Exception)
				{
					// errors while calculating the metrics are ignored; the cache is
					// considered current either way.
				}

				// The version is recorded even when the calculation threw, so a failing
				// calculation is not retried on every property read. The fields keep whatever
				// values were reached before the failure.
				this.comboMetricsVersion = this.CalendarCombo.dropDownMetricsVersion;
				this.isUpdatingCache = false;
			}
		}
		#endregion ComboMetricsClass
	}
}
