#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{
    #region UltraMonthViewMulti class
    [ ToolboxBitmap(typeof(UltraMonthViewMulti)) ]
	[ Designer (typeof(UltraMonthViewMultiDesigner), typeof(System.ComponentModel.Design.IDesigner))]
	[ DefaultProperty ("MonthDimensions") ]
    [ DefaultEvent("BeforeMonthScroll") ]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraMonthViewMulti : UltraMonthViewMultiBase, IUltraLicensedComponent
	{
		#region Private Instance Variables

		private UltraLicense license = null;

		private Infragistics.Win.UltraWinSchedule.MonthViewMulti.UltraMonthViewMultiUIElement controlUIElement = null;

		private const bool allowFocusDefault = true;
		private bool allowFocus = allowFocusDefault;

        private AppearanceHolder appearance = null;

        private const UIElementBorderStyle borderStyleDefault = UIElementBorderStyle.Solid;
        private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private MonthViewMultiEventManager eventManager = null;
		private KeyActionMappings keyActionMappings = null;
		private Day oldActiveDay = null;

		private const ContentAlignment calendarAlignDefault = ContentAlignment.MiddleCenter;
		private ContentAlignment calendarAlign = calendarAlignDefault;

		private const bool autoAppointmentDialogDefault = false;
		private bool autoAppointmentDialog = autoAppointmentDialogDefault;

		// Set while a scroll initiated through the scroll arrows is in progress
		internal bool AfterMonthScrollSuspended;

		private const int WM_CONTEXTMENU = 0x007B;

        public UltraMonthViewMulti()
            : base()
        {
            // The window color is the starting background, and the months resolve their back color
            // from it.
            this.BackColor = SystemColors.Window;

            try
            {
                // A missing license file is logged at Info level and construction continues with
                // no license.
                this.license = LicenseManager.Validate(typeof(UltraMonthViewMulti), this) as UltraLicense;
            }
            catch (FileNotFoundException exception)
            {
                global::Act.Shared.Diagnostics.Trace.WriteLine(
                    exception,
                    global::Act.Shared.Diagnostics.TraceCategory.Scheduling,
                    System.Diagnostics.TraceLevel.Info
                );
            }

            // StandardDoubleClick lets double-clicks on days be reported as double-click events.
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            // The base class gets this control as its month calendar so that shared behaviour can
            // call back into it.
            this.MonthCalendarControl = this;
        }
                      		
        #endregion

        #region Infragistics series - AboutBoxAttribute etc.
        [DesignOnly(true)]
		[ LocalizedDescription("LD_UltraMonthViewMulti_P_About") ]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [ Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor))]
        public Object About
        {
            get { return null; }
        }

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }
		#endregion

		#region Overriden Properties

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The root element is created lazily on first use and then reused for the life of
				// the control.
				if ( this.controlUIElement == null )
				{
					this.controlUIElement = new UltraMonthViewMultiUIElement(this);
				}

				return this.controlUIElement;
			}
		}

        public ControlUIElementBase PublicControlUIElement
        {
            get
            {
                return this.ControlUIElement;
            }
        }

        protected override void CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e)
        {
            if (this.IsDisposed)
                return;

            // An Enabled change on any calendar date object only alters how days are drawn, not
            // layout. It is handled with a repaint, and the method returns before the generic
            // handling below.
            PropChangeInfo enabledPropChangeInfo = e.PropChangeInfo.FindPropId(PropertyIds.Enabled);

            if (enabledPropChangeInfo != null)
            {
                // The exact runtime type is compared, so a subclass of one of these types does not
                // take this shortcut. It falls through to the generic handling instead.
                Type sourceType = enabledPropChangeInfo.Source.GetType();

                if (sourceType == typeof(Day)
                    || sourceType == typeof(Month)
                    || sourceType == typeof(Week)
                    || sourceType == typeof(Year)
                    || sourceType == typeof(MonthOfYear)
                    || sourceType == typeof(WeekOfYear)
                    || sourceType == typeof(DayOfYear)
                    || sourceType == typeof(DayOfMonth)
                    || sourceType == typeof(DayOfWeek)
                    )
                {
                    this.ControlUIElement.Invalidate();
                    return;
                }
            }

            // Only direct changes are handled in this first block, meaning those with no trigger
            // or a trigger that has no trigger of its own. Nested changes fall through to the
            // second switch, which checks sub-properties more selectively.
            if (e.PropChangeInfo.PropId is PropertyIds 
                && (e.PropChangeInfo.Trigger == null || e.PropChangeInfo.Trigger.Trigger == null))
            {
                switch ((PropertyIds)e.PropChangeInfo.PropId)
                {
                    case PropertyIds.DaysOfWeek:
                        this.MetricsChanged();
                        this.AdjustSizeIfPossible();
                        return;

                    case PropertyIds.DaysOfMonth:
                    case PropertyIds.DaysOfYear:
                    case PropertyIds.MonthsOfYear:
                    case PropertyIds.WeeksOfYear:
                        this.ControlUIElement.Invalidate();
                        return;

                }
            }

            if (e.PropChangeInfo.PropId is PropertyIds)
            {
                switch ((PropertyIds)e.PropChangeInfo.PropId)
                {
                    // Loading a whole calendar info stream replaces every day. Any cached day
                    // references (pivot, previous active day) must be dropped before the months
                    // are rebuilt, or they would point at stale objects.
                    case PropertyIds.CalendarInfoStreamer:
                        this.PivotItem = null;
                        this.oldActiveDay = null;
                        this.MetricsChanged();
                        this.VisibleMonths.Reset();
                        this.AdjustSizeIfPossible();
                        this.ControlUIElement.DirtyChildElements(true);
                        break;

                    case PropertyIds.MinDate:
                    case PropertyIds.MaxDate:
                        this.VerifyScrollButtonsEnabled();
                        this.ControlUIElement.Invalidate();
                        break;

                    // Both the previously active day and the newly active day are repainted, so
                    // the focus indicator moves from one cell to the other.
                    case PropertyIds.ActiveDay:
                        if (this.oldActiveDay != null)
                        {
                            UIElement element;
                            element = this.ControlUIElement.GetDescendant(
                                typeof(DayUIElement),
                                this.oldActiveDay
                                );
                            if (element != null)
                                element.Invalidate();
                        }
                        if (this.CalendarInfo.ActiveDay != null)
                        {
                            UIElement element;
                            element = this.ControlUIElement.GetDescendant(
                                typeof(DayUIElement),
                                this.CalendarInfo.ActiveDay
                                );

                            // If no element exists for the new active day, its month is not on
                            // screen. The control scrolls to that month instead of repainting.
                            if (element == null)
                                this.EnsureVisible(this.CalendarInfo.ActiveDay.Month);
                            else
                                element.Invalidate();
                        }
                        // The active day is remembered so the next ActiveDay change can repaint
                        // the cell it leaves.
                        this.oldActiveDay = this.CalendarInfo.ActiveDay;
                        break;

                    case PropertyIds.SelectTypeDay:
                        // Clearing the selection strategy makes it be rebuilt under the new day
                        // select type the next time it is needed.
                        this.SelectionStrategy = null;
                        break;

                    case PropertyIds.SelectedDays:
                        this.ControlUIElement.Invalidate();
                        break;

                    case PropertyIds.MonthsOfYear:
                        // Month names only affect layout when their text changes. Other
                        // month-of-year changes are ignored here.
                        if (e.PropChangeInfo.FindPropId(PropertyIds.LongDescription) != null ||  
                    e.PropChangeInfo.FindPropId(PropertyIds.ShortDescription) != null )
                        {
                                this.MetricsChanged();
                                this.AdjustSizeIfPossible();
                        }
                            break;

                    case PropertyIds.FirstDayOfWeek:
                        this.MetricsChanged();
                        this.VisibleMonths.Reset();
                        this.ControlUIElement.DirtyChildElements();
                        break;

                    case PropertyIds.DaysOfWeek:
                        // A day of week being shown or hidden changes the number of columns, so
                        // size is recalculated. Description changes only matter for the caption
                        // style actually in use.
                        if (e.PropChangeInfo.FindPropId(PropertyIds.Visible) != null)
                        {
                            this.MetricsChanged();
                            this.AdjustSizeIfPossible();
                        }
                        else if (e.PropChangeInfo.FindPropId(PropertyIds.LongDescription) != null)
                        {
                            // the long description only matters when it is displayed
                            if (this.DayOfWeekCaptionStyle != DayOfWeekCaptionStyle.ShortDescription)
                            {
                                this.MetricsChanged();
                                this.AdjustSizeIfPossible();
                            }
                        }
                        else if (e.PropChangeInfo.FindPropId(PropertyIds.ShortDescription) != null
                            && this.DayOfWeekCaptionStyle == DayOfWeekCaptionStyle.ShortDescription)
                        {
                            this.MetricsChanged();
                            this.AdjustSizeIfPossible();
                        }
                        break;

                    case PropertyIds.WeekRule:
                        this.MetricsChanged();
                        this.VisibleMonths.Reset();
                        this.ControlUIElement.DirtyChildElements();
                        break;

                    case PropertyIds.Appointments:
                    case PropertyIds.Notes:
                    case PropertyIds.Holidays:
                        // Activity changes only need a repaint when some appearance highlights
                        // days that have activity. Otherwise nothing visible changes.
                        if ( this.CalendarLook.HasDayWithActivityAppearance )
                            this.ControlUIElement.Invalidate();
                        break;

                    case PropertyIds.ShortDescription:
                    case PropertyIds.LongDescription:
                        this.MetricsChanged();
                        this.AdjustSizeIfPossible();
                        break;

                    // Any other calendar info property is assumed to possibly affect layout.
                    // Metrics are recalculated and the elements are rebuilt.
                    default:
                        this.MetricsChanged();
                        this.ControlUIElement.DirtyChildElements();
                        break;

                }
            }
            else
            {
                // Font changes may affect the metrics, so recalculate in all cases
                // and reposition the months and their embedded elements.
                //
                this.MetricsChanged();
                this.ControlUIElement.DirtyChildElements();
            }

        }


        // Distinguishes between each look-related change
        protected override void CalendarLookChanged(object sender, CalendarLookChangedEventArgs e)
        {
            // Selective handling only applies when months are showing and the control is visible.
            // Otherwise everything is recalculated, because nothing on screen can be updated in
            // place.
            if (e.PropChangeInfo.PropId is PropertyIds &&
                this.VisibleMonths.Count != 0 && this.Visible)
            {
                switch ((PropertyIds)e.PropChangeInfo.PropId)
                {
                    case PropertyIds.AlternateMonthAppearance:
                        // When alternate month appearances are not in use, changing them has no
                        // visible effect.
                        if (!this.UseAlternateMonthAppearances)
                        {
                            break;
                        }
                        goto default;

                    case PropertyIds.TrailingDayAppearance:
                        // Trailing days appear only in the first and last visible months. Those
                        // are the only months repainted.
                        if (!this.TrailingDaysVisible)
                            break;

                        if (this.VisibleMonths[0].UIElement != null)
                            this.VisibleMonths[0].UIElement.Invalidate();

                        if (this.VisibleMonths.Count > 0 && this.VisibleMonths[this.VisibleMonths.Count - 1].UIElement != null)
                            this.VisibleMonths[this.VisibleMonths.Count - 1].UIElement.Invalidate();

                        break;

                    case PropertyIds.AppointmentAppearance:
                    case PropertyIds.NoteAppearance:
                    case PropertyIds.HolidayAppearance:
                    case PropertyIds.SelectedAppointmentAppearance:
                    case PropertyIds.SelectedNoteAppearance:
                    case PropertyIds.SelectedHolidayAppearance:
                    case PropertyIds.AllDayEventAppearance:
                        // These activity appearances are not drawn by this control, so a change to
                        // them does nothing.
                        break;

                    case PropertyIds.TodayAppearance:
                        // GetDay is called with true, so a Day for today exists even if it was not
                        // created before. Only today's cell is repainted.
                        Day someDay = this.CalendarInfo.GetDay(DateTime.Today, true);
                        UIElement element = ControlUIElement.GetDescendant(typeof(DayUIElement), someDay);
                        if (element != null)
                            element.Invalidate();
                        break;

                    default:
                        // The font is captured again first, because any look change in the default
                        // path may have changed the font used for measuring.
                        this.CalendarLook.CaptureFont();

                        // Month header related changes only require the metrics to be
                        // recalculated when a font setting changed.
                        //
                        if ((PropertyIds)e.PropChangeInfo.PropId == PropertyIds.MonthHeaderAppearance
                            || (PropertyIds)e.PropChangeInfo.PropId == PropertyIds.AlternateMonthHeaderAppearance
                            || (PropertyIds)e.PropChangeInfo.PropId == PropertyIds.YearLook
                            || (PropertyIds)e.PropChangeInfo.PropId == PropertyIds.MonthsOfYearLook
                            )
                        {
                            // A header change only needs new metrics when a font property changed.
                            // The change info is searched for the header appearance involved; for
                            // MonthLook, that is the HeaderAppearance it owns.
                            PropChangeInfo propChangeInfo 
                                = e.PropChangeInfo.FindPropId(PropertyIds.MonthHeaderAppearance);

                            if (propChangeInfo == null)
                            {
                                if (PropertyIds.AlternateMonthHeaderAppearance == 
                                            (PropertyIds)e.PropChangeInfo.PropId
                                        )
                                    propChangeInfo = e.PropChangeInfo;

                                // the header style resides in the MonthLook
                                else
                                {
                                    propChangeInfo = e.PropChangeInfo.FindPropId(PropertyIds.HeaderAppearance);
                                    // A HeaderAppearance change whose source is not a MonthLook is
                                    // not a month header change. It is treated as needing only a
                                    // repaint.
                                    if (propChangeInfo == null || propChangeInfo.Source.GetType()
                                            != typeof(MonthLook) 
                                        )
                                        propChangeInfo = null;
                                }
                            }

                            if (propChangeInfo != null)
                            {
                                // The trigger holds the actual appearance sub-property that
                                // changed. A null trigger means the whole appearance was replaced,
                                // which is treated as a font change.
                                propChangeInfo = propChangeInfo.Trigger;

                                if (propChangeInfo == null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontData) != null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontName) != null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontSize) != null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontSizeInPoints) != null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontUnderline) != null ||
                                    propChangeInfo.FindPropId(AppearancePropIds.FontBold) != null 
                                    )
                                {
                                    this.MetricsChanged();
                                    this.ControlUIElement.DirtyChildElements();
                                    break;
                                }
                            }
                        }
                        // Reached when no font change affected the header. A repaint is enough.
                        this.ControlUIElement.Invalidate();
                        break;
                }
            }
            else
            {
                this.MetricsChanged();
                this.ControlUIElement.DirtyChildElements();
            }
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // Nothing is repainted or recalculated before the handle exists. The handle creation
            // lays everything out anyway.
            if (!this.Created)
                return;

            this.ControlUIElement.Invalidate();

            // a change of the font size of the control's appearance affects the metrics
            if (this.HasAppearance && propChangeInfo.Source == (object)this.appearance.RootAppearance)
            {
                // The innermost trigger is the specific property that changed. Replacing the whole
                // FontData counts as a size change.
                PropChangeInfo trigger = propChangeInfo.FindTrigger(null);
                bool fontSizeChanged = false;

                if (trigger.PropId is FontDataPropIds)
                {
                    FontDataPropIds fontPropId = (FontDataPropIds)trigger.PropId;
                    if (fontPropId == FontDataPropIds.Size || fontPropId == FontDataPropIds.SizeInPoints)
                        fontSizeChanged = true;
                }
                else if (trigger.PropId is AppearancePropIds 
                    && (AppearancePropIds)trigger.PropId == AppearancePropIds.FontData)
                {
                    fontSizeChanged = true;
                }

                if (fontSizeChanged)
                {
                    this.MetricsChanged();
                    this.AdjustSizeIfPossible();
                }
            }

            base.OnSubObjectPropChanged(propChangeInfo);

            object source = propChangeInfo.Source;

            // The changed sub-object is reported under the public property that owns it, so
            // listeners see Appearance or ScrollButtonAppearance rather than an internal object.
            // Only the first match is reported.
            if (this.HasAppearance && source == (object)this.appearance.RootAppearance)
            {
                this.NotifyPropChange(PropertyIds.Appearance, propChangeInfo);
                return;
            }

            if (this.HasMonthPopupAppearance && source == (object)this.MonthPopupRootAppearance)
            {
                this.NotifyPropChange(PropertyIds.MonthPopupAppearance, propChangeInfo);
                return;
            }

            if (this.HasScrollButtonAppearance && source == (object)this.ScrollButtonRootAppearance)
            {
                this.NotifyPropChange(PropertyIds.ScrollButtonAppearance, propChangeInfo);
                return;
            }

            if (source == (object)this.Appearances)
                this.NotifyPropChange(PropertyIds.Appearances, propChangeInfo);
        }

        protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
        {
            base.OnCalendarInfoAttach(newInfo, oldInfo);

            // The active day of the newly attached info is recorded. The first later ActiveDay
            // change can then repaint the cell it leaves.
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
        }

        protected override void OnCalendarLookAttach(Infragistics.Win.UltraWinSchedule.UltraCalendarLook newLook, Infragistics.Win.UltraWinSchedule.UltraCalendarLook oldLook)
        {
            base.OnCalendarLookAttach(newLook, oldLook);

            this.ControlUIElement.Invalidate();
        }

		#endregion

		#region Overridden methods

        // Provides support for the calendar to be able to focus
        // within its boundaries when it gets focus
        protected override bool ShouldCalendarReceiveFocus()
        {
            // Focus is taken only when AllowFocus is set, the base allows focus, and the control
            // does not already have it, so focusing twice has no effect.
            return this.AllowFocus
                && base.CanFocus
                && !this.Focused;
        }

        protected override void MetricsChanged()
        {
            // The visible months only need to be discarded when the
            // month dimensions change.
            //
            Size oldMonthSize = this.MonthDimensionsResolved;

            base.MetricsChanged();

            // Resetting VisibleMonths rebuilds the set of displayed months for the new grid. When
            // the grid is the same, existing months keep their state and are only redrawn.
            if (oldMonthSize != this.MonthDimensionsResolved)
                this.VisibleMonths.Reset();
            else
                this.ControlUIElement.Invalidate(false);
        }

		protected override void AdjustSizeIfPossible()
		{
			// Only under SizeToCalendar does the control resize itself to fit all months. In the
			// other mode the size is left to the container and only the elements are rebuilt.
			if ( this.ResizeMode == ResizeMode.SizeToCalendar )
				this.Size = this.MonthSizeInfo.SizeToShowAllMonths;

			this.ControlUIElement.DirtyChildElements(true);
		}

		protected override void InvalidateCalendarControlUIElement()
		{
			this.ControlUIElement.Invalidate();
		}

		protected override void DirtyCalendarElements()
		{
			this.ControlUIElement.DirtyChildElements();
		}

        #region NAS 7.3
        private void AdjustCalendarPosition()
        {
            // The month area is aligned inside its parent according to CalendarAlign. If there is
            // no area or no parent yet, nothing is laid out and the method does nothing.
            MonthAreaUIElement areaElement = this.ControlUIElement.GetDescendant(
                typeof(MonthAreaUIElement)) as MonthAreaUIElement;      
      
            #region Get bounds for MonthAreaUIElement and its UIElementContainer

            if (areaElement == null || areaElement.Parent == null)
                return;

            Rectangle parentRect = areaElement.Parent.RectInsideBorders;
            Rectangle rect = areaElement.Rect;
            // The original rectangle is kept separately so the offset can be computed after rect
            // is adjusted.
            Rectangle compRect = areaElement.Rect;
            #endregion // Get bounds for MonthAreaUIElement and its UIElementContainer	
            
            #region Allign the MonthAreaUIElement
            
            HAlign horizAlign;
			VAlign vertAlign;

			AppearanceData.HVAlignFromContentAlignment( this.calendarAlign, out horizAlign, out vertAlign );

            DrawUtility.AdjustHAlign(horizAlign, ref rect, parentRect);
            DrawUtility.AdjustVAlign(vertAlign, ref rect, parentRect);

            //move rest of the ui elements in the container
            foreach (UIElement element in areaElement.Parent.ChildElements)
            {
                // Every sibling is moved by the same offset as the month area, so scroll buttons
                // and other parts keep their position relative to the months. For example,
                // aligning from x=0 to x=40 moves every child 40 pixels right.
                element.Offset( 
                    rect.Location.X - compRect.Location.X,
                    rect.Location.Y - compRect.Location.Y,
                    true
                    );
            }
            #endregion // Allign the MonthAreaUIElement

			// After repositioning the container element is invalidated.
			//
			areaElement.Parent.Invalidate();
        }
        #endregion

        protected override UIElementBorderStyle CalendarControlBorderStyleResolved()
        {
            return this.BorderStyleResolved;
        }

        protected override void VerifyScrollButtonsEnabled()
        {
            // don't do anything because the buttons aren't there
            if (!this.ScrollButtonsVisible)
                return;

            // Each scroll button's context says which direction it scrolls. The button is enabled
            // only when scrolling that way stays within the allowed date range.
            foreach (UIElement uiElement in this.ControlUIElement.ChildElements)
            {
                if (!(uiElement is MonthScrollButtonUIElement))                
                    continue;
                
                MonthScrollButtonUIElement scrollButtonUIElement = uiElement as MonthScrollButtonUIElement;

                scrollButtonUIElement.Enabled =
                    this.CanScroll((ScrollButton)scrollButtonUIElement.GetContext(typeof(ScrollButton)));
            }
        }

        protected internal override ControlUIElementBase CalendarControlUIElement()
        {
            return this.ControlUIElement;
        }

        protected internal override void ResolveCalendarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolveCalendarAppearance(ref appearance, ref requestedProps, true);
        }

        /// <summary>
        /// The control's own appearance is merged first. Any property still requested and unset
        /// then falls back to the control's Font, BackColor, ForeColor and BackgroundImage. Each
        /// property that is filled is removed from requestedProps, so later resolvers do not
        /// override it.
        /// </summary>
        internal void ResolveCalendarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool fullyResolveFonts)
        {
            if (this.HasAppearance)
                this.Appearance.MergeData(ref appearance, ref requestedProps);

            // When fullyResolveFonts is false, the font name and size stay unresolved, so a later
            // stage can supply them.
            if (fullyResolveFonts)
            {
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints) &&
                    (requestedProps & AppearancePropFlags.FontSizeInPoints) != 0)
                {
                    appearance.FontData.SizeInPoints = this.Font.SizeInPoints;
                    requestedProps &= (~AppearancePropFlags.FontSizeInPoints);
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.FontName) &&
                    (requestedProps & AppearancePropFlags.FontName) != 0)
                {
                    appearance.FontData.Name = this.Font.Name;
                    requestedProps &= (~AppearancePropFlags.FontName);
                }
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                (requestedProps & AppearancePropFlags.BackColor) > 0)
            {
                appearance.BackColor = this.BackColor;
                requestedProps &= (~AppearancePropFlags.BackColor);
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                (requestedProps & AppearancePropFlags.ForeColor) > 0)
            {
                appearance.ForeColor = this.ForeColor;
                requestedProps &= (~AppearancePropFlags.ForeColor);
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
                (requestedProps & AppearancePropFlags.BorderColor) > 0)
            {
                // An unset border color falls back to the foreground color, not to a dedicated
                // border color.
                appearance.BorderColor = this.ForeColor;
                requestedProps &= (~AppearancePropFlags.BorderColor);
            }
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageBackground) &&
                (requestedProps & AppearancePropFlags.ImageBackground) > 0)
            {
                appearance.ImageBackground = this.BackgroundImage;
                requestedProps &= (~AppearancePropFlags.ImageBackground);
            }
        }

        /// <summary>
        /// A font name or size set on the control's Appearance takes priority. The control's Font
        /// is used only if the incoming appearance already had a name or size of its own.
        /// </summary>
        protected internal override void InitializeFontOverride(ref AppearanceData appearance)
        {
            // the requested props for which these conditions should be met are present
            AppearancePropFlags requestedProps = AppearancePropFlags.FontSizeInPoints | 
                                                 AppearancePropFlags.FontName;

            bool exisitingFontName = appearance.HasPropertyBeenSet(AppearancePropFlags.FontName);
            bool exisitingFontSize = appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints);

            // the font name and/or size is available so we can use it.
            // If not then just do the default thing.
            if ( requestedProps != 0 && this.HasAppearance && this.Appearance.HasFontData )
            {
                if ( (requestedProps & AppearancePropFlags.FontName) != 0 &&
                    this.Appearance.HasPropertyBeenSet(AppearancePropFlags.FontName) )
                {
                    requestedProps &= ~AppearancePropFlags.FontName;
                    appearance.FontData.Name = this.Appearance.FontData.Name;
                }

                if ( (requestedProps & AppearancePropFlags.FontSizeInPoints) != 0 &&
                    this.Appearance.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints) )
                {
                    requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
                    appearance.FontData.SizeInPoints = this.Appearance.FontData.SizeInPoints;
                }
            }

            // If the incoming appearance set neither a font name nor a size, the remaining font
            // properties are left for the default resolution.
            if (!exisitingFontName && !exisitingFontSize)
                return;

            if (requestedProps != 0)
            {
                if( (requestedProps & AppearancePropFlags.FontName) != 0)
                {
                    requestedProps &= ~AppearancePropFlags.FontName;
                    appearance.FontData.Name = this.Font.Name;
                }

                if( (requestedProps & AppearancePropFlags.FontSizeInPoints) != 0 )
                {
                    requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
                    appearance.FontData.SizeInPoints = this.Font.SizeInPoints;
                } 
            }
        }
		#endregion

		#region Properties

		#region EventManager

		/// <summary>
		/// Returns an object used for maintaining events of this control.
		/// </summary>
		/// <value>
		/// Returns object used for maintaining which events are actually fired. 
		/// This object is useful for example to cancel any what events are actually fired.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MonthViewMultiEventManager EventManager
		{
			get
			{
				// The event manager is created on first access, so events can be checked before
				// any handler subscribes.
				if (this.eventManager == null)
					this.eventManager = new MonthViewMultiEventManager(this);

				return this.eventManager;
			}
		}
		#endregion

		/// <summary>
		/// Returns or sets whether the <see cref="UltraMonthViewMulti"/> is focusable.
		/// </summary>
		/// <value>
		/// Value indicating whether or not the <see cref="UltraMonthViewMulti"/> using keyboard or the mouse.
		/// </value>
		/// <seealso cref="UltraMonthViewMulti"/>
		[ LocalizedDescription("LD_UltraMonthViewMulti_P_AllowFocus") ]
		[ LocalizedCategory("LC_Behavior") ]
		public bool AllowFocus
		{
			get
			{
				return this.allowFocus;
			}
			
			set
			{					
				// true is default
				if ( value != this.allowFocus )
				{
					this.allowFocus = value;
                    // Selectable is turned on or off together with AllowFocus, so tabbing and
                    // clicking respect the setting. UpdateStyles applies the change to an existing
                    // window.
                    this.SetStyle(ControlStyles.Selectable, value);
                    this.UpdateStyles();

					this.NotifyPropChange(PropertyIds.AllowFocus);
				}
			}
		}

		protected bool ShouldSerializeAllowFocus()
		{
			return this.allowFocus != UltraMonthViewMulti.allowFocusDefault;
		}

		/// <summary>
		/// Resets the <see cref="AllowFocus"/> property to its default value.
		/// </summary>
		/// <seealso cref="AllowFocus"/>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowFocus()
		{
			this.AllowFocus = UltraMonthViewMulti.allowFocusDefault;
		}

		/// <summary>
		/// Returns or sets the appearance used to draw the main part of the UltraMonthViewMulti.
		/// </summary>
		/// <value>
		/// Returns or sets the appearance used to draw the background of
		/// the main UltraMonthViewMulti area.
		/// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_UltraMonthViewMulti_P_Appearance")]
        public AppearanceBase Appearance
        {
			get
			{
                if (this.appearance == null)
                {
                    this.appearance = new AppearanceHolder();

                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The holder is re-pointed at the current Appearances collection on every access.
                // A named appearance therefore resolves against the collection in use now.
                this.appearance.Collection = this.Appearances;

				return this.appearance.Appearance;
			}
			
			set
			{
                // The same appearance object is assigned again without notification only when one
                // is already held. A first assignment always notifies.
                if ((this.appearance == null || !this.appearance.HasAppearance || 
                    (object)value != (object)this.appearance.Appearance))
                {
                    if (this.appearance == null)
                    {
                        this.appearance = new AppearanceHolder();

                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.appearance.Collection = this.Appearances;
                    this.appearance.Appearance = value;

                    this.NotifyPropChange(PropertyIds.Appearance);
                }
			}
		}

        /// <summary>
        /// Indicates if the appearance object was explicitly created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance
        {
            get
            {
                return null != this.appearance &&
                    this.appearance.HasAppearance;
            }
        }

		/// <summary>
		/// Returns true if the element's associated appearance should be serialized.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
            return this.HasAppearance && this.appearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance. This member supports the Infragistics infrastructure and is not intended to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
            if (this.HasAppearance)
            {
                // Clearing the appearance can change the font size, so metrics and size are
                // recalculated and not just repainted.
                this.appearance.Reset();

                //With this the scroll button which will not be recreated will not be correctly rendered
                this.ControlUIElement.Invalidate();
                this.MetricsChanged();
                this.AdjustSizeIfPossible();
            }
		}


		/// <summary>
		/// Returns and sets the type of border to be applied to the UltraMonthViewMulti.
		/// </summary>
		/// <value>
		/// One of the <see cref="UIElementBorderStyle"/> enumerated types.
		/// </value>
		[ LocalizedDescription("LD_UltraMonthViewMulti_P_BorderStyle") ]
		[ LocalizedCategory("LC_Appearance") ]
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
                    // An undefined enum value is rejected before the field changes, so the stored
                    // style is always a defined value.
                    if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
						throw new ArgumentException();

                    this.borderStyle = value;

                    // The border width affects how much room the months have, so metrics and size
                    // are recalculated.
                    this.MetricsChanged();
                    this.AdjustSizeIfPossible();

					this.NotifyPropChange(PropertyIds.BorderStyle);
                }
            }
		}

		/// <summary>
		/// Returns true if the element's BorderStyle should be serialized.
		/// </summary>
		protected bool ShouldSerializeBorderStyle()
		{
			return UIElementBorderStyle.Default != this.borderStyle;
		}

		/// <summary>
		/// Resets the BorderStyle. This member supports the Infragistics infrastructure and is not intended to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Returns the actual UIElementBorderStyle used to paint the UltraMonthViewMulti. 
		/// This property is useful when you want to determine what the value of the BorderStyle, 
        /// for this UltraMonthViewMulti instance, resolves to if it is currently set to UIElementBorderStyle.Default.
		/// </summary>
		/// <value>
        /// One of UIElementBorderStyle's values. UIElementBorderStyle.Default
        /// resolves to UIElementBorderStyle.Solid.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [LocalizedDescription("LD_UltraMonthViewMulti_P_BorderStyleResolved")]
		[Browsable(false)]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// Default is stored as Default, so that it is not serialized, and it only resolves
				// to Solid when read.
				if ( this.borderStyle == UIElementBorderStyle.Default )
					return borderStyleDefault;
				else
					return this.borderStyle;
			}
		}

		/// <summary>
		/// Returns or sets the alignment of the calendar used to draw the View.
		/// </summary>
		/// <value>
		/// Value of the constant contained in member of <see cref="ContentAlignment"/>
		/// enum type that determines the alignment.
		/// </value>		
        [LocalizedDescription("LD_UltraMonthViewMulti_P_CalendarAlign")]
        [LocalizedCategory("LC_Appearance")]
		public ContentAlignment CalendarAlign
		{
			get
			{
				return this.calendarAlign;
			}
			
			set
			{
                if (value != this.calendarAlign)
                {
                    if (!Enum.IsDefined(typeof(ContentAlignment), value))
                        throw new ArgumentException();

                    this.calendarAlign = value;

                    // CalendarAlign is meaningless under the other resize mode
                    //
                    if (this.ResizeMode == ResizeMode.BaseOnControlSize)
                        this.AdjustCalendarPosition();

                    this.NotifyPropChange(PropertyIds.CalendarAlign);

                }
			}
		}

		/// <summary>
		/// Returns true if the CalendarAlign should be serialized.
		/// </summary>
		protected bool ShouldSerializeCalendarAlign()
		{
			return !(this.calendarAlign == ContentAlignment.MiddleCenter);
		}

		/// <summary>
		/// Resets the CalendarAlign. This member supports the Infragistics infrastructure and is not intended to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCalendarAlign()
		{
			this.CalendarAlign = ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Returns the <see cref="ResizeMode"/> enumerated value which indicates how the calendar's size is determined.
		/// </summary>
		/// <value>
		/// One of the <see cref="ResizeMode"/> enumerated values.
		/// </value>
		[ LocalizedDescription("LD_UltraMonthViewMulti_P_ResizeMode") ]
		[ LocalizedCategory("LC_Behavior") ]
		public ResizeMode ResizeMode
		{
			get
			{
				return resizeModeValue;
			}

            set
            {
                if (value != this.resizeModeValue)
                {
                    if (!Enum.IsDefined(typeof(ResizeMode), value))
                        throw new ArgumentException();

                    // Changing the mode recalculates metrics and may immediately resize the
                    // control to fit its months.
                    this.resizeModeValue = value;
                    this.MetricsChanged();
                    this.AdjustSizeIfPossible();

                    this.NotifyPropChange(PropertyIds.ResizeMode);
                }
            }
		}

		/// <summary>
		/// Returns true if the ResizeMode should be serialized.
		/// </summary>
		protected bool ShouldSerializeResizeMode()
		{
			// SizeToCalendar is the default, so only the other mode is written out.
			return resizeModeValue != ResizeMode.SizeToCalendar;
		}

		/// <summary>
		/// Resets the ResizeMode. This member supports the Infragistics infrastructure and is not intended to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetResizeMode()
		{
			this.ResizeMode = ResizeMode.SizeToCalendar;
		}


		/// <summary>
		/// Returns a reference to the <see cref="UltraMonthViewMultiUIElement"/>.
		/// </summary>
		/// <value>
		/// Returns a reference to the <see cref="UltraMonthViewMultiUIElement"/>.
		/// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraMonthViewMultiUIElement UIElement
		{
			get
			{
                return (UltraMonthViewMultiUIElement)this.ControlUIElement;
			}
		}

		/// <summary>
		/// Returns a flag indicating the current state of the UltraMonthViewMulti 
		/// which is used to determine what actions are currently allowed for the control.
		/// </summary>
		/// <value>
		/// Returns a flag indicating the current state of the UltraMonthViewMulti 
		/// which is used to determine what actions are currently allowed for the control.
		/// If a specific state is part of the flag returned by this property, that action 
		/// is allowed when the control is in that state.
		/// </value>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        [ Browsable(false) ]
        public MonthViewMultiState CurrentState
		{
			get
			{
				// The state starts from no flags and gains one flag for each condition that holds.
				// KeyActionMappings uses these flags to decide which actions are allowed.
				MonthViewMultiState returnVal = (MonthViewMultiState)0;

                if (DropDownManager.IsDroppedDown(this))
                    returnVal |= MonthViewMultiState.MonthPopupDisplayed;
				
				bool isMonthVisible = this.VisibleMonths.Count > 0;

				if (isMonthVisible)
					returnVal |= MonthViewMultiState.VisibleMonths;

				UltraCalendarInfo calInfo = this.CalendarInfo;

				// CalendarInfo is read without a null check, so this property expects a calendar
				// info to be attached.
				if (calInfo.ActiveDay != null)
					returnVal |= MonthViewMultiState.ActiveDay;

				return returnVal;
			}
		}

		/// <summary>
		/// Returns the collection of <see cref="KeyActionMapping"/> objects. 
		/// Positional index of an object is meaningless since they are maintained 
		/// internally in an efficient lookup format.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		///	<B>WARNING</B> If you change the combination of keys for an existing action
		/// then the key used to execute the action in the default mappings will no 
		/// longer be used to execute the default action, as per the next example.
		/// </p>
		/// <p class="body">
		/// For example, if you pass an existing KeyActionMapping to an Add method with a 
		/// new combination of a keycode and modifierkeys. Then a keyboard combination such 
		/// as the left arrow button, which is part of the default mappings, will no longer 
		/// allow you to move to the previous day. Instead the left arrow will have to be used
		/// without the specified modifierkeys in order to move to the previous day.
		/// </p>  
		///</remarks>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public MonthViewMulti.KeyActionMappings KeyActionMappings
		{
			get
			{
				// The default mappings are created on first access.
				if (this.keyActionMappings == null)
					this.keyActionMappings = new MonthViewMulti.KeyActionMappings();

				return this.keyActionMappings;
			}
		}

		/// <summary>
		/// Indicates if the dropdowns should display the appointment dialog if selecting from the end of a time slot to the next day.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates if the dropdown should automatically display an appointment dialog if an appointment is created
		/// on a time slot ending on one day and ending on the following day.</p>
		/// </remarks>
		/// <value>A boolean indicating if the dropdown should automatically display an appointment dialog if an appointment is created
		/// on a time slot ending on one day and ending on the following day.</value>
		[ LocalizedDescription("LD_UltraMonthViewMulti_P_AutoAppointmentDialog") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DefaultValue(false)]
		public bool AutoAppointmentDialog
		{
			get	{ return this.autoAppointmentDialog; }
			set
			{
				if (this.autoAppointmentDialog != value)
				{
					this.autoAppointmentDialog = value;
					this.NotifyPropChange(PropertyIds.AutoAppointmentDialog);
				}
			}
		}
		#endregion

        #region Methods

        /// <summary>
        /// Returns a Size that would be the minimum size that would fit all information for the specified number of days per month.
        /// </summary>
        /// <param name="columns">Number of columns.</param>
        /// <param name="rows">Number of rows.</param>
        /// <returns>Minimum size for a month whose metrics are specified in this Ultra[Day/Month/Week/Year]ViewSingle object.</returns>
        /// <remarks>
        /// <p class="body">Use the UltraMonthViewSingle's <see cref="UltraMonthViewSingle.GetControlSize(int,int)"/> method to determine the 
        /// minimum size that will allow all information to be displayed in the Control.</p>
        /// </remarks>
        public Size GetControlSize( int columns, int rows )
        {
            // The size is computed from the current display style, resize mode and border styles.
            // It is the size those columns and rows of months would need, not the present size.
            return this.MonthSizeInfo.GetPotentialControlSize( columns, rows,
                this.DayOfWeekDisplayStyle, this.ResizeMode, this.BorderStyleResolved,
                this.BorderStyleCalendarResolved );
        }


        public Size GetControlSize( 
            int columns, 
            int rows,
            DayOfWeekDisplayStyle dayOfWeekDisplayStyle,
            ResizeMode resizeMode,
            UIElementBorderStyle borderStyleControl,
            UIElementBorderStyle borderStyleCalendar )
        {
            return this.MonthSizeInfo.GetPotentialControlSize( columns, rows,
                dayOfWeekDisplayStyle, resizeMode, borderStyleControl,
                borderStyleCalendar );
        }

		/// <summary>
		/// Returns the <see cref="T:Infragistics.Win.UltraWinSchedule.Day"/> object for the specified (client-relative) point.
		/// </summary>
		/// <param name="x">Client relative coordinate the day is located at.</param>
		/// <param name="y">Client relative coordinate the day is located at.</param>
		/// <returns><see cref="T:Infragistics.Win.UltraWinSchedule.Day"/> object for the specified (client-relative) point, null if none is located at the specified point.</returns>
        public Day GetDayFromPoint(int x, int y)
        {
            return this.InternalGetDayFromPoint(new Point(x, y), this.ControlUIElement);
        }

		/// <summary>
		/// Returns the <see cref="T:Infragistics.Win.UltraWinSchedule.Day"/> object for the specified (client-relative) point.
		/// </summary>
		/// <param name="point">Client relative point.</param>
		/// <returns><see cref="T:Infragistics.Win.UltraWinSchedule.Day"/> object for the specified (client-relative) point, null if none is located at the specified point.</returns>
        public Day GetDayFromPoint(Point point)
        {
			return this.InternalGetDayFromPoint(point, this.ControlUIElement);
        }

		/// <summary>
		/// Scrolls the month view control by the specified number of months. Used mainly for code generation.
		/// </summary>
		/// <param name="numberOfMonths">Indicates the number of months to scroll by. A negative value (granted the MinDate wouldn't be violated) causes the control to scroll earlier in time.</param>
		public void Scroll( int numberOfMonths )
		{
			this.InternalScroll( numberOfMonths );
		}

		/// <summary>
		/// Allows you to perform an action that is carried out by a control, typically in response to keyboard input, without having to simulate the keyboard input.
		/// </summary>
		/// <param name="actionCode">Indicates the action to be carried out.</param>
		public virtual bool PerformAction( MonthViewMultiAction actionCode )
		{
			return this.PerformKeyAction( actionCode,
				false, false );
		}


		/// <summary>
		/// Allows you to perform an action that is carried out by a control, typically in response to keyboard input, without having to simulate the keyboard input, and specifying how the Ctrl and Shift modifier keys used.
		/// </summary>
		/// <param name="actionCode">Indicates the action to be carried out.</param>
		/// <param name="shift">True indicates if the Shift key is down.</param>
		/// <param name="control">True indicates if the Ctrl key is down.</param>
		public virtual bool PerformKeyAction( MonthViewMultiAction actionCode, bool shift, bool control )
		{
			// An action that the mappings do not allow in the current state returns false without
			// doing anything.
			if ( !this.KeyActionMappings.IsActionAllowed( (System.Enum)actionCode, (long)this.CurrentState ))
				return false;
            
            // Dispatch to the common calendar action handler
            // 
			switch( actionCode )
			{
				case MonthViewMultiAction.FirstVisibleDayKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstVisibleDayKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.FirstVisibleDay:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstVisibleDay, 
                        shift, control );

				case MonthViewMultiAction.LastVisibleDayKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastVisibleDayKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.LastVisibleDay:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastVisibleDay, 
                        shift, control );

				case MonthViewMultiAction.FirstDayOfMonth:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstDayOfMonth, 
                        shift, control );

				case MonthViewMultiAction.FirstDayOfMonthKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstDayOfMonthKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.LastDayOfMonth:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastDayOfMonth, 
                        shift, control );

				case MonthViewMultiAction.LastDayOfMonthKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastDayOfMonthKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.FirstVisibleDayOfWeekKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstVisibleDayOfWeekKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.FirstVisibleDayOfWeek:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.FirstVisibleDayOfWeek, 
                        shift, control );

				case MonthViewMultiAction.LastVisibleDayOfWeek:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastVisibleDayOfWeek, 
                        shift, control );

				case MonthViewMultiAction.LastVisibleDayOfWeekKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.LastVisibleDayOfWeekKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.PreviousControl:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.PreviousControl, 
                        shift, control );

				case MonthViewMultiAction.NextControl:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.NextControl, 
                        shift, control );

				case MonthViewMultiAction.PreviousDayKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.PreviousDayKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.NextDayKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.NextDayKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.PreviousDay:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.PreviousDay, 
                        shift, control );

				case MonthViewMultiAction.NextDay:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.NextDay, 
                        shift, control );

				case MonthViewMultiAction.SameDayInPreviousWeekKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInPreviousWeekKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.SameDayInPreviousWeek:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInPreviousWeek, 
                        shift, control );

				case MonthViewMultiAction.SameDayInNextWeek:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInNextWeek, 
                        shift, control );

				case MonthViewMultiAction.SameDayInNextWeekKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInNextWeekKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.ScrollPrevious:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.ScrollPrevious, 
                        shift, control );

				case MonthViewMultiAction.ScrollNext:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.ScrollNext, 
                        shift, control );

				case MonthViewMultiAction.SameDayInPreviousMonth:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInPreviousMonth, 
                        shift, control );

				case MonthViewMultiAction.SameDayInPreviousMonthKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInPreviousMonthKeepSelection, 
                        shift, control );
				
                case MonthViewMultiAction.SameDayInNextMonth:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInNextMonth, 
                        shift, control );

				case MonthViewMultiAction.SameDayInNextMonthKeepSelection:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.SameDayInNextMonthKeepSelection, 
                        shift, control );

				case MonthViewMultiAction.CloseMonthPopup:
					return this.PerformCalendarAction( 
                        MonthCalendarAction.CloseMonthPopup, 
                        shift, control );
                
                case MonthViewMultiAction.ToggleDaySelection:
					return this.PerformCalendarAction(
						MonthCalendarAction.ToggleDaySelection,
						shift, control );
				// Actions with no calendar equivalent report that nothing was done.
				default:
					return false;
			}

		}

        /// <summary>
        /// This method scroll the calendar as to ensure that the specified Month is visible
        /// </summary>
        /// <param name="month">Month to ensure is visible</param>
		public virtual void EnsureVisible( Month month )
		{
			this.InternalEnsureVisible( month );
		}

        /// <summary>
        /// Returns the <see name="T:Infragistics.Win.UltraWinSchedule.VisibleMonth"/> object for the specified (client-relative) point.
        /// </summary>
        /// <param name="x">Client relative coordinate the month is located at.</param>
        /// <param name="y">Client relative coordinate the month is located at.</param>
        /// <returns><see name="T:Infragistics.Win.UltraWinSchedule.VisibleMonth"/> object for the specified (client-relative) point.</returns>
        public VisibleMonth GetMonthFromPoint(int x, int y)
        {
            return this.GetMonthFromPoint(new Point(x, y));
        }

        /// <summary>
        /// Returns the <see name="T:Infragistics.Win.UltraWinSchedule.VisibleMonth"/> object for the specified (client-relative) point.
        /// </summary>
        /// <param name="point">Client relative point.</param>
        /// <returns><see name="T:Infragistics.Win.UltraWinSchedule.VisibleMonth"/> object for the specified (client-relative) point, null if none is located at the specified point.</returns>
        public VisibleMonth GetMonthFromPoint(Point point)
        {
            VisibleMonth Returnvalue = null;

            // The month is found from the deepest element under the point by walking up to its
            // VisibleMonth context. A point on no month returns null.
            UIElement monthUIElement = this.ControlUIElement.ElementFromPoint(point);
            if (monthUIElement != null)
            {
                Object monthObject = monthUIElement.GetContext(typeof(VisibleMonth), true);

                Returnvalue = monthObject as VisibleMonth;

            }

            return Returnvalue;

        }
        #endregion

        #region Events
		/// <summary>
		/// Allows you to modify the actual <see cref="DayToolTipInfo"/> used to display tooltips on a per day basis.
		/// </summary>
        /// <remarks>
        /// <p class="body">This event allows you to modify what <see cref="DayToolTipInfo"/> is used to display tooltips for individual days. <see cref="DayToolTipInfo"/> allow you to specify the text that is displayed on multiple lines, the images:appearances that are used, maximum width of the tooltip, and even a left-pointing hotspot that indicates where the tooltip is being anchored.</p>
        /// </remarks>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_BeforeDisplayDayToolTip") ]
        public event BeforeDisplayDayToolTipEventHandler BeforeDisplayDayToolTip;

		/// <summary>
		/// Invoked prior to scrolling by the specified number of months. Cancel flag allows to stop the action.
		/// </summary>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_BeforeMonthScroll") ]
        public event BeforeMonthScrollEventHandler BeforeMonthScroll;


		/// <summary>
		/// Invoked after scrolling has finished.
		/// </summary>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_AfterMonthScroll") ]
        public event EventHandler AfterMonthScroll;
            
            
        /// <summary>
        /// Occurs when the VisibleMonths collecton is changed.
        /// </summary>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_VisibleMonthsChanged") ]
        public event EventHandler VisibleMonthsChanged;

		/// <summary>
		/// Raised just prior to displaying the month popup which allows you to cancel the area that would be used for display of the month popup.
		/// </summary>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_BeforeDisplayMonthPopup") ]
        public event BeforeDisplayMonthPopupEventHandler BeforeDisplayMonthPopup;

		/// <summary>
		/// Invoked after the <see cref="BeforeDisplayMonthPopup"/> event and notifies you that the month popup has been 
		/// displayed and it specifies the area of the form or screen that it occupies.
		/// </summary>
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_AfterDisplayMonthPopup") ]
        public event AfterDisplayMonthPopupEventHandler AfterDisplayMonthPopup;

		/// <summary>
		/// Raised just prior to displaying the <see cref="UltraContextMenu"/> used to scroll the associated <see cref="UltraMonthViewMulti"/> control.
		/// </summary>
        /// <remarks>
        /// <p class="body">This event is no longer being invoked and may be removed in future versions.</p>
        /// </remarks>
        [Obsolete("This event is no longer being invoked and will be removed in a future version of control.")]
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_BeforeDisplayContextMenu") ]
        public event CancelableUIElementEventHandler BeforeDisplayContextMenu;


		/// <summary>
		/// Invoked after the <see cref="BeforeDisplayContextMenu"/> event.
		/// </summary>
        /// <remarks>
        /// <p class="body">This event is no longer being invoked and may be removed in future versions.</p>
        /// </remarks>
		[Obsolete("This event is no longer being invoked and will be removed in a future version of control.")]
        [ LocalizedDescription("LD_UltraMonthViewMulti_E_AfterDisplayContextMenu") ]
        public event UIElementEventHandler AfterDisplayContextMenu;


        /// <summary>
        /// Invokes the methods that are subscribed to the <see cref="BeforeDisplayDayToolTip"/> event passing the supplied event data.
        /// </summary>
        /// <param name="e">Event data as <see cref="DayToolTipEventArgs"/> object.</param>		
        protected override void OnBeforeDisplayDayToolTip(DayToolTipEventArgs e)
        {
            // Handlers are skipped when there are no subscribers or the event manager has disabled
            // the event.
            if (this.BeforeDisplayDayToolTip == null)
                return;

            if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.BeforeDisplayDayToolTip))
                return;


			// To disable an event while in progress, we in-process the events
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.BeforeDisplayDayToolTip);

			// Make sure that we always decrement the count...
			try
			{
				this.BeforeDisplayDayToolTip(this, e);
			}
			finally
			{
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.BeforeDisplayDayToolTip);
			}
        }


		/// <summary>
		/// This is internally called prior to <see cref="UltraMonthViewMulti"/> would scroll so that the <see cref="UltraMonthViewMulti"/> can invoke <see cref="BeforeMonthScroll"/> used to allows you to abort the scroll.
		/// </summary>
		/// <param name="e">Event data as <see cref="BeforeMonthScrollEventArgs"/> object.</param>
		protected override void OnBeforeMonthScroll( BeforeMonthScrollEventArgs e )
		{
			if (this.BeforeMonthScroll == null)
				return;

			if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.BeforeMonthScroll))
				return;

			// To disable an event while in progress, we in-process the events
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.BeforeMonthScroll);
            
			// Make sure that we always decrement the count...
			try
			{
				this.BeforeMonthScroll(this, e);
			}
			finally
			{
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.BeforeMonthScroll);
			}
		}


        protected override void OnAfterMonthScroll(EventArgs e)
        {
            // The method continues if either scroll event has subscribers, because a scroll
            // through the arrows is reported through the arrow-specific event.
            if (this.AfterMonthScroll == null && this.AfterMonthScrollViaArrows == null)
				return;

			if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.AfterMonthScroll))
				return;
                
			// To disable an event while in progress, we in-process the events
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.AfterMonthScroll);

			// Make sure that we always decrement the count...
			try
            {
                // A scroll initiated through the arrows is reported through
                // the AfterMonthScrollViaArrows event instead.
                //
                if (this.AfterMonthScrollSuspended)
                    this.OnAfterMonthScrollViaArrows(e);
                else if (this.AfterMonthScroll != null)
				    this.AfterMonthScroll(this, e);

                // The arrow flag is cleared after each report, so the next scroll from code or
                // keys raises the general event again.
                this.AfterMonthScrollSuspended = false;
            }
            finally
            {
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.AfterMonthScroll);
            }
        }

        /// <summary>
        /// Occurs after a month has been scrolled using the arrows provided in the <c>UltraMonthView</c> calendars.
        /// </summary>
        public event System.EventHandler AfterMonthScrollViaArrows;


        // Used by the UltraCalendarCombo
        //
        internal void OnAfterMonthScrollViaArrows(EventArgs e)
		{
            // Raised only when there are subscribers. No event manager check or in-progress count
            // applies to this event.
            if (this.AfterMonthScrollViaArrows != null)
				this.AfterMonthScrollViaArrows(this, e);
        }

		/// <summary>
		/// Fires the VisibleMonthsChanged event.
		/// </summary>
		/// <param name="e">A <see cref="T:EventArgs"/> that contains the event data.</param>
		protected override void OnVisibleMonthsChanged(EventArgs e)
		{
			// No notification is sent before the handle exists, because VisibleMonths is rebuilt
			// repeatedly during initialization.
			if (!this.Created)
				return;

			if (this.VisibleMonthsChanged == null)
				return;

			if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.VisibleMonthsChanged))
				return;

			// TO DISABLE AN EVENT WHILE IN PROGRESS, WE IN-PROCESS THE EVENTS
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.VisibleMonthsChanged);
            
			// MAKE SURE THAT WE ALWAYS DECREMENT THE COUNT...
			try
			{
				this.VisibleMonthsChanged(this, e);

			}
			finally
			{
				// TO DISABLE AN EVENT WHILE IN PROGRESS, WE IN-PROCESS THE EVENTS
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.VisibleMonthsChanged);
			}
		}


		/// <summary>
		/// Invokes the methods that are subscribed to the <see cref="BeforeDisplayMonthPopup"/> event passing the supplied event data.
		/// </summary>
		/// <param name="e">Event data as type of <see cref="BeforeDisplayMonthPopupEventArgs"/> object.</param>		
		protected override void OnBeforeDisplayMonthPopup( BeforeDisplayMonthPopupEventArgs e )
		{
			if (this.BeforeDisplayMonthPopup == null)
				return;
            
			if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.BeforeDisplayMonthPopup))
				return;


			// To disable an event while in progress, we in-process the events
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.BeforeDisplayMonthPopup);

			// Make sure that we always decrement the count...
			try
			{
				this.BeforeDisplayMonthPopup(this, e);
			}
			finally
			{
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.BeforeDisplayMonthPopup);
			}
		}


        /// <summary>
        /// Invokes the methods that are subscribed to the <see cref="AfterDisplayMonthPopup"/> event passing the supplied event data.
        /// </summary>
        /// <param name="e">Event data as type of <see cref="AfterDisplayMonthPopupEventArgs"/> object.</param> 
        protected override void OnAfterDisplayMonthPopup( AfterDisplayMonthPopupEventArgs e )
        {
            if (this.AfterDisplayMonthPopup == null)
                return;
            
			if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.AfterDisplayMonthPopup))
				return;


			// To disable an event while in progress, we in-process the events
			this.EventManager.IncrementInProgress(MonthViewMultiEventIds.AfterDisplayMonthPopup);

			// Make sure that we always decrement the count...
			try
			{
				this.AfterDisplayMonthPopup(this, e);
			}
			finally
			{
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.AfterDisplayMonthPopup);
			}
        }


        /// <summary>
        /// Invokes the methods that are subscribed to the <see cref="BeforeDisplayContextMenu"/> 
        /// event passing the supplied event data.
        /// </summary>
        /// <param name="e">Event data as <see cref="CancelableUIElementEventArgs"/> object.</param>
        /// <seealso cref="BeforeDisplayContextMenu"/>
        /// <seealso cref="CancelableUIElementEventArgs"/>
        [Obsolete("The Before and AfterDisplayContextMenu events are no longer being invoked and will be removed in a future version of control.")]
        protected virtual void OnBeforeDisplayContextMenu(CancelableUIElementEventArgs e)
        {
            if (this.BeforeDisplayContextMenu == null)
                return;

            if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.BeforeDisplayContextMenu))
                return;

            // To disable an event while in progress, we in-process the events
            this.EventManager.IncrementInProgress(MonthViewMultiEventIds.BeforeDisplayContextMenu);

            // Make sure that we always decrement the count...
            try
            {
                this.BeforeDisplayContextMenu(this, e);
            }
            finally
            {
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.BeforeDisplayContextMenu);
            }
        }


        /// <summary>
        /// Invokes the methods that are subscribed to the <see cref="AfterDisplayContextMenu"/> event passing the supplied event data.
        /// </summary>
        /// <param name="e">Event data as type of <see cref="UIElementEventArgs"/> object.</param>
        /// <seealso cref="AfterDisplayContextMenu"/>
        /// <seealso cref="UIElementEventArgs"/>
        [Obsolete("The Before and AfterDisplayContextMenu events are no longer being invoked and will be removed in a future version of control.")]
        protected virtual void OnAfterDisplayContextMenu(UIElementEventArgs e)
        {
            if (this.AfterDisplayContextMenu == null)
                return;

            if (!this.EventManager.CanFireEvent(MonthViewMultiEventIds.AfterDisplayContextMenu))
                return;

            // To disable an event while in progress, we in-process the events
            this.EventManager.IncrementInProgress(MonthViewMultiEventIds.AfterDisplayContextMenu);

            // Make sure that we always decrement the count...
            try
            {
                this.AfterDisplayContextMenu(this, e);
            }
            finally
            {
				// To disable an event while in progress, we in-process the events
				this.EventManager.DecrementInProgress(MonthViewMultiEventIds.AfterDisplayContextMenu);
            }
        }

        #endregion

        #region Message Pump Related

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrows, Escape and Tab are claimed as input keys, so they reach the control's key
            // handling instead of moving focus between dialog controls.
            if ((keyData & Keys.KeyCode) == Keys.Right ||
                (keyData & Keys.KeyCode) == Keys.Left ||
                (keyData & Keys.KeyCode) == Keys.Up ||
                (keyData & Keys.KeyCode) == Keys.Down ||
                (keyData & Keys.KeyCode) == Keys.Escape ||
                (keyData & Keys.KeyCode) == Keys.Tab)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        #region Bound related

        /// <summary>
        /// Under SizeToCalendar the requested size is only a hint for how many months to show. The
        /// final size is always that of whole months.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // When the calendar drives the size of the control, the requested bounds
            // are used to determine the month dimensions and the control is then
            // sized to show all of those months.
            if (this.ResizeMode == ResizeMode.SizeToCalendar)
            {
                // Only a size change, or a call with no bounds specified at all, re-derives the
                // month grid. A pure move passes through unchanged.
                if ((specified & BoundsSpecified.Size) == BoundsSpecified.Size || (specified == 0))
                {
                    // avoid the metric recalculations for a control that is not created yet
                    if (!this.Created)
                    { 
                        // Metrics are refreshed here while the handle does not exist yet. This
                        // gives GetMaxMonthSize current month measurements to work with.
                        this.MetricsChanged();
                    }

                    int columns, rows;
                    // The requested width and height are turned into how many whole months fit
                    // across and down. Each count is clamped to at least one, so a tiny or zero
                    // size still shows a single month.
                    this.MonthSizeInfo.GetMaxMonthSize(width, height, out columns, out rows);
                    Size newCalendarDims = new Size(
                        Math.Max(columns, 1),
                        Math.Max(rows, 1)
                        );
                    Size oldCalendarDimensions = this.MonthDimensionsResolved;
                    bool resetCalendarDimensions = true;

                    // Get the potential size of the control with the current calendar dimensions
                    Size oldCalendarSize = GetControlSize( oldCalendarDimensions.Width, oldCalendarDimensions.Height );

                    // Figure out if the control would be too small or large with the current calendar dimensions
                    int eps = 10;
                    // A positive difference means the request is smaller than the current grid
                    // needs. For example, a grid that needs 210 pixels against a request of 205
                    // gives 5.
                    int perceivedDiff = oldCalendarSize.Width - width;
                    int perceivedDiffHt = oldCalendarSize.Height - height;
                    // At design time, a shrink of 1 to 10 pixels in either direction keeps the
                    // current grid and size. This stops small drags in the designer from dropping
                    // a whole month column or row. For example, a difference of 5 keeps the size,
                    // while 11 or 0 re-derives the grid.
                    if ( this.DesignMode )
                    {
                        // If there is only a minor change, then we don't need to resize the entire control.
                        if ( ( perceivedDiff <= eps && perceivedDiff > 0 ) ||
                            ( perceivedDiffHt <= eps && perceivedDiffHt > 0 ) )
                        {
                            resetCalendarDimensions = false;
                        }

                    }

                    // and recalculate them if necessary
                    if ( resetCalendarDimensions )
                    {
                        // The dimensions must be reset before MetricsChanged. SizeToShowAllMonths
                        // on the next line is then computed for the new grid rather than the old
                        // one.
                        this.ResetMonthDimensions(newCalendarDims);
                        this.MetricsChanged();

                        Size newMonthDimensions = this.MonthSizeInfo.SizeToShowAllMonths;

                        // The requested size is replaced with the exact size of the whole months.
                        // Under SizeToCalendar the control therefore always snaps to full months
                        // rather than keeping the size the caller asked for.
                        width = newMonthDimensions.Width;
                        height = newMonthDimensions.Height;
                    }
                    else
                    {
                        // The current size is kept, so the small design-time shrink is discarded
                        // rather than applied.
                        width = this.Size.Width;
                        height = this.Size.Height;
                    }
                }
			}

			// Position and the specified flags always pass through. Only width and height may have
			// been replaced above.
			base.SetBoundsCore( x, y, width, height, specified );
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // A new font changes the size of every day and header, so metrics and the fitted size
            // are recalculated.
            this.MetricsChanged();
            this.AdjustSizeIfPossible();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize( e );

            // A resize may change the month dimensions even when the
            // size of the control remains the same (e.g. when docked).
            //
            this.MetricsChanged();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        // This does not affect the metrics, so the ui elements only need to be dirtied
        //
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);

            // Right-to-left mirrors the layout without changing any measurements, so rebuilding
            // the elements is enough.
            this.ControlUIElement.DirtyChildElements();
        }

        /// <summary>
        /// Overrides this event to scroll the months with the mouse wheel.
        /// </summary>
        /// <param name="e">Mouse event arguments.</param>
		protected override void OnMouseWheel( System.Windows.Forms.MouseEventArgs e )
		{
            // Wheeling down (negative delta) scrolls through the Left button and wheeling up
            // scrolls through the Right button. The scroll happens before the base handler raises
            // MouseWheel.
            this.ScrollMonths(e.Delta < 0 ? ScrollButton.Left : ScrollButton.Right);
			base.OnMouseWheel (e);
		}
		#endregion

		#endregion
    }

	#endregion
}
