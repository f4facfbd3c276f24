/*
 * Supplies the day view's layout metrics, the lazily created resources it draws with, the
 * appearance resolution for its parts, and its ISelectionManager hooks. The metrics build on one
 * another: the time slot interval gives the slots per descriptor, that gives the 24-hour slot
 * count, TimeSlotHeight is measured from fonts and cached behind a dirty flag, and the visible
 * counts divide TimeSlotDescriptorAreaMetrics.Height by that height. FirstVisibleTimeSlotIndex
 * holds the scroll position: it clamps it, raises the before and after scroll events, and keeps an
 * in-place appointment editor lined up. The Resolve methods merge appearance layers in a fixed
 * order into a ref AppearanceData and then fill in defaults, clearing each requested flag they
 * fill. DoDragScrollVertical scrolls one slot per call and extends a time slot selection or resize
 * as it goes.
 */
using System;
using Shared = Infragistics.Shared; 
using System.Diagnostics; 
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;
using System.Windows.Forms.Design; 
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.DayView;
using Infragistics.Win.UltraWinScrollBar;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;


using Infragistics.Win.UltraWinSchedule.Design;
using Infragistics.Win.UltraWinSchedule.UltraCalendarCommon;

using Act.Shared.Diagnostics; 

namespace Infragistics.Win.UltraWinSchedule
{
	#region UltraDayView class

    public partial class UltraDayView : Infragistics.Win.UltraWinSchedule.UltraScheduleControlBase, IInPlaceTextBoxOwner, ISelectionManager, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, Infragistics.Win.UltraWinSchedule.ISilentTextBoxOwner
	{

		#region Internal Properties

		#region TimeSlotDescriptorAreaMetrics

		/// <summary>
		/// Created on first access and kept in the field from then on. Most of the metrics below
		/// read its Height or Width, so the first of them to run creates it.
		/// </summary>
		internal TimeSlotDescriptorAreaMetrics TimeSlotDescriptorAreaMetrics
		{
			get
			{
				if (null == this.timeSlotDescriptorAreaMetrics)
				{
					this.timeSlotDescriptorAreaMetrics = new TimeSlotDescriptorAreaMetrics(this);
				}

				return this.timeSlotDescriptorAreaMetrics;
			}
		}

		#endregion TimeSlotDescriptorAreaMetrics

		#region HeadingAreaHeight

		/// <summary>
		/// Gets the area used to display the day descriptor and the appointments (including all day events)
		/// </summary>
		internal int HeadingAreaHeight
		{
			get 
			{
				// Starts from the day header plus the current all-day event area height. The rest
				// decides how much of the leftover height the heading takes instead of the time
				// slots.
				int aHeight = DayHeaderHeight;
				
				// 1/10/06 BR08600 Layout before painting
				// 
				aHeight += this.AllDayEventManager.AllDayEventAreaHeight;						
				
				// hzOffset is the height left for the time slot area below the heading.
				int hzOffset = this.ControlUIElement.RectInsideBorders.Height - aHeight;
				// The height of all slots of the day. For example, 48 slots at 18 pixels gives
				// 864.
				int dayHeight = this.TotalTimeSlots * TimeSlotHeight;
				// this happens right sized the panel
				if (hzOffset > dayHeight)
				{
					// When the leftover is taller than the whole day, the surplus goes to the
					// heading so the slots are not stretched. For example, inside height 1000 with
					// a heading of 50 leaves 950. Against a day of 864, the heading grows by 86 to
					// 136 and hzOffset becomes 864.
					aHeight += (hzOffset - dayHeight);
					hzOffset = dayHeight;
				}
				// Minimum height the slot area should keep. When the slot space falls below it,
				// the heading is rebuilt from the default all-day area height rather than the
				// measured one.
				int minHeight = TimeSlotHeight * this.MinimumVisibleTimeSlotsResolved;
				if (minHeight > 0 && hzOffset < minHeight)
				{
					int visOffset = DayHeaderHeight + DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT;
					int aHourOffset = this.ControlUIElement.RectInsideBorders.Height - visOffset;
					// We want to show at least the minimum number of visible time slots
					if (aHourOffset <= minHeight)
					{
						// Even with the default heading there is no more room than the minimum, so
						// the heading takes only what is left over after whole slots. For example,
						// aHourOffset 100 with 18-pixel slots gives 100 % 18 = 10, leaving 90
						// pixels for exactly 5 slots.
						aHeight = (aHourOffset % TimeSlotHeight) + visOffset;
					}
					else
					{
						// Otherwise the heading shrinks so that exactly minHeight is left for the
						// time slots.
						aHeight = aHourOffset - minHeight + visOffset;
					}
					
				}
				// 1/10/06 BR08600
				// If appointment area is shorter than one timeslot height, show its full height
				// instead of the remainder. Also if hzOffset is less than one timeslot height
				// then show the timeslot descriptor area too.
				// 
				else if (hzOffset < TimeSlotHeight)
				{
					// Leftover space smaller than one slot cannot show a slot, so the heading
					// absorbs it.
					aHeight += hzOffset;
				}
				else
				{
					// Padding is added only when the all-day event area has some height, that is
					// when the heading is taller than the day header alone.
					if ( aHeight > this.DayHeaderHeight )
						aHeight += Infragistics.Win.UltraWinSchedule.DayView.AllDayEventAreaUIElement.ALLDAYEVENT_VERTICAL_PADDING * 2;
				}

				return aHeight;
			}
		}

		#endregion HeadingAreaHeight

		#region TimeSlotsPerDescriptor

		internal int TimeSlotsPerDescriptor
		{
			// Divides 60 by the integer value of the interval. For example, a value of 15 gives 4
			// slots per descriptor, and a value of 60 gives 1.
			get { return 60 / (int)this.timeSlotInterval; }
		}

		#endregion TimeSlotsPerDescriptor

		#region TimeSlotHeight

		/// <summary>
		/// Gets the time slot height calculated based on the font that is set for the day view.
		/// </summary>
		internal int TimeSlotHeight 
		{
			get 
			{
				// Recomputes only when the height is dirty. The inTimeSlotHeight_get flag makes a
				// nested call made during the recomputation skip it and fall through to the cached
				// value.
				if (this.timeSlotHeightDirty && !this.inTimeSlotHeight_get)
				{
					this.inTimeSlotHeight_get = true;

					// 8/27/04 BR00570
					// Use the AppointmentAppearance font size and font name
					// to calculate the timeslot height for the day view.
					//
					float calculatedFontSize = DayView.AppointmentUIElement.FONT_SIZE;
					// The font size is the largest of the default, the appointment appearance size
					// and the control appearance size. The font name is the first non-null one
					// from the appointment appearance, then the control appearance, then the
					// default.
					string commonFontName = ""; 
					if ( this.CalendarLook.HasAppointmentAppearance )
					{
						if ( this.CalendarLook.AppointmentAppearance.FontData.SizeInPoints > calculatedFontSize )
							calculatedFontSize = this.CalendarLook.AppointmentAppearance.FontData.SizeInPoints;

						if ( commonFontName.Length == 0 && null != this.CalendarLook.AppointmentAppearance.FontData.Name )
							commonFontName = this.CalendarLook.AppointmentAppearance.FontData.Name;
					}

					if ( this.HasAppearance )
					{
						if ( this.Appearance.FontData.SizeInPoints > calculatedFontSize )
							calculatedFontSize = this.Appearance.FontData.SizeInPoints;

						if ( commonFontName.Length == 0 && null != this.Appearance.FontData.Name )
							commonFontName = this.Appearance.FontData.Name;
					}

					if ( commonFontName.Length == 0 )
						commonFontName = DayView.AppointmentUIElement.FONT_NAME;

					AppearanceData appData = new AppearanceData();
					Size strSize;
					Font f;			
					try
					{
						// "Wy" has both a tall capital and a descender, so the measured height
						// covers a full line of text.
						f = new Font( commonFontName, calculatedFontSize );
						strSize = this.MeasureString( appData, f, "Wy" );
						f.Dispose( );
					}
					catch
					{
						// If creating the chosen font or measuring it throws, the measurement is
						// repeated with Tahoma at the same size.
						f = new Font( "Tahoma", calculatedFontSize );
						strSize = this.MeasureString( appData, f, "Wy" );
						f.Dispose( );
					}

					// Five pixels of padding on top of the measured text height.
					timeSlotHeight = strSize.Height + 5;

					// 9/17/04 Supporting UltraCombo UI
					if (this.useAsTimeSelectionComboControl)
					{
						// The combo control mode uses a fixed 12 pixels and overrides the measured
						// height.
						timeSlotHeight = 12;
					}

					// With one slot per hour (24 in the day) the height is at least 36.
					if (this.TotalTimeSlots == 24)
					{
						timeSlotHeight = Math.Max( timeSlotHeight, 36 );
					}

					// Make sure the time slots of one descriptor are tall enough to display the hour
					int minDescriptorHeight = this.TimeSlotDescriptorAreaMetrics.HourSize.Height + 4;
					// If the slots of one descriptor together are shorter than the hour label plus
					// 4, that minimum is split over them. For example, an hour label 30 high gives
					// 34; at 2 slots per descriptor with 15-pixel slots, 30 < 34, so each slot
					// becomes 17.
					if ( minDescriptorHeight > timeSlotHeight * this.TimeSlotsPerDescriptor )
						timeSlotHeight = minDescriptorHeight / this.TimeSlotsPerDescriptor;

					// The dirty flag is cleared only at the end, so only a call that runs this
					// block to completion marks the height as current.
					this.timeSlotHeightDirty = false;
					this.inTimeSlotHeight_get = false;
				}

				// This runs on every get, not only after a recompute, and it writes back to the
				// field. The slots always fill the descriptor area when spread evenly. For
				// example, Height 960 over 48 slots forces a height of at least 20.
				int tsDescMinTimeSlotHeight = this.TimeSlotDescriptorAreaMetrics.Height / this.TotalTimeSlots;
				this.timeSlotHeight = Math.Max( this.timeSlotHeight, tsDescMinTimeSlotHeight );

				return this.timeSlotHeight; 
			}
		}

		#endregion TimeSlotHeight

		#region TimeSlotDescriptorHeight

		internal int TimeSlotDescriptorHeight
		{
			// Height of one descriptor, for example 18 × 2 = 36.
			get { return TimeSlotHeight * TimeSlotsPerDescriptor; }
		}

		#endregion TimeSlotDescriptorHeight

		#region TotalTimeSlots

		internal int TotalTimeSlots 
		{
			// One descriptor per hour, so the count is slots per descriptor times 24. For example,
			// 4 per descriptor gives 96.
			get { return TimeSlotsPerDescriptor * 24; }
		}
		
		#endregion TotalTimeSlots

		#region TotalVisibleTimeSlots

		internal int TotalVisibleTimeSlots
		{
			get 
			{
				// Counts only whole slots, because the integer division drops a partly visible
				// slot at the bottom. For example, 500 / 18 = 27. An area of zero height returns 0
				// without reading TimeSlotHeight.
				int height = this.TimeSlotDescriptorAreaMetrics.Height;
				if (height == 0)
				{
					return 0;
				}
				return height / TimeSlotHeight;
			}
		}

		#endregion TotalVisibleTimeSlots

		#region TotalVisibleTimeSlotDescriptors

		internal int TotalVisibleTimeSlotDescriptors
		{
			get 
			{ 
				// Counts every descriptor the visible area touches: a partly shown first one, a
				// partly shown last one, and the whole ones between them. It reads the raw
				// firstVisibleTimeSlotIndex field, not the clamping property.
				int drawHeight = this.TimeSlotDescriptorAreaMetrics.Height;
				if (drawHeight == 0)
				{
					return 0;
				}
				int visibleDescriptors = 0;
				int lastDescIndexInFirstVisibleDesc = 0;

				// find out how many time slots are being displayed on the first 
				// partial slot descriptor (if any)
				lastDescIndexInFirstVisibleDesc = this.GetTimeSlotPositionInDescriptor(this.firstVisibleTimeSlotIndex);
				// A non-zero position means the first visible slot is not the first slot of its
				// descriptor, so that descriptor is only partly shown. Its visible slots are
				// removed from the height. For example, at 4 per descriptor, position 1 leaves 3
				// visible slots, so 3 × TimeSlotHeight is subtracted.
				if (lastDescIndexInFirstVisibleDesc != 0)
				{
					visibleDescriptors ++;
					drawHeight -= ((this.TimeSlotsPerDescriptor - lastDescIndexInFirstVisibleDesc) * this.TimeSlotHeight);
				}

				// find out how many time slots are being displayed on the last partial slot descriptor (if any)
				lastDescIndexInFirstVisibleDesc = this.GetTimeSlotPositionInDescriptor(this.LastVisibleTimeSlotIndex);
				// If the last visible slot is not the final slot of its descriptor, that
				// descriptor is partial too, and its position + 1 visible slots are subtracted.
				if (lastDescIndexInFirstVisibleDesc != (this.TimeSlotsPerDescriptor - 1))
				{
					visibleDescriptors ++;
					drawHeight -= ((lastDescIndexInFirstVisibleDesc + 1) * this.TimeSlotHeight);
				}


				// Whatever height remains holds only whole descriptors.
				visibleDescriptors += (drawHeight / this.TimeSlotDescriptorHeight);
				return visibleDescriptors;
			}
		}

		#endregion TotalVisibleTimeSlotDescriptors

		#region The TimeSlotIndexes

		#region FirstVisibleTimeSlotIndex

		internal int FirstVisibleTimeSlotIndex
		{
			get 
			{
				// make sure we keep this first time slot index within legal bounds if
				// the control is resized making fewer/additional timeslots visible and
				// the previous first visible time slot index becomes irrelevant
				if (this.firstVisibleTimeSlotIndex > this.LargestAllowableFirstVisibleTimeSlotIndex)
				{
					this.firstVisibleTimeSlotIndex = this.LargestAllowableFirstVisibleTimeSlotIndex;
				}
				
				return this.firstVisibleTimeSlotIndex; 
			}

			set 
			{ 
				// Setting the current value again does nothing and raises no events.
				if (value != this.firstVisibleTimeSlotIndex)
				{
					int validIndex = 0;
					// Out-of-range values are clamped rather than rejected. For example, with 96
					// slots and 27 visible the maximum is 69, so setting 80 gives 69 and setting
					// -3 gives 0.
					if (value < 0)
					{
						validIndex = 0;
					}
					else
					{
						if (value > this.LargestAllowableFirstVisibleTimeSlotIndex)
						{
							validIndex = this.LargestAllowableFirstVisibleTimeSlotIndex;
						}
						else
						{
							validIndex = value;
						}
					}

					// 3/13/03 UWC43
					//
					BeforeDayViewScrollEventArgs e_before = new BeforeDayViewScrollEventArgs( this.TimeSlots[ validIndex ] );
					
					// While the control is initializing, no scroll events are raised and a cancel
					// cannot block the change.
					if ( ! initializing )
						this.FireEvent( DayViewEventIds.BeforeScroll, e_before );

					if ( ! e_before.Cancel || initializing )
					{
						this.firstVisibleTimeSlotIndex = validIndex;
						// The child elements are dirtied and the control invalidated so the layout
						// is rebuilt for the new scroll position and repainted.
						this.ControlUIElement.DirtyChildElements(false);
						this.ControlUIElement.Invalidate(true);

						// 3/13/03 UWC43
						//
						if ( ! initializing )
						{
							// Built after the field is updated, so the handler sees the new first
							// visible slot.
							AfterDayViewScrollEventArgs e_after = new AfterDayViewScrollEventArgs( this.TimeSlots[ this.firstVisibleTimeSlotIndex ] );
							this.FireEvent( DayViewEventIds.AfterScroll, e_after );
						}

                        // 3/15/06 BR10950
                        // Keep the in-place editor over its appointment, or end the edit
                        // when the appointment has scrolled out of view.
                        if (this.InPlaceApptEditManager.EditInProgress &&
                            DisplayAppointmentInAllDayEventArea(this.InPlaceApptEditManager.Appointment) == false)
                        {
                            // Only edits of appointments that are not shown in the all-day event
                            // area are repositioned or ended here.
                            if (IsAppointmentInView(this.InPlaceApptEditManager.Appointment,
                                this.InPlaceApptEditManager.AppointmentDate))
                            {
                                UIElement uiElem = this.GetUIElementFromAppointment(this.InPlaceApptEditManager.Appointment,
                                    this.InPlaceApptEditManager.AppointmentDate);
                                if (uiElem != null)
                                {
                                    // The editor moves to the element's editor location. If no
                                    // element is found, the editor stays where it was.
                                    this.InPlaceApptEditManager.Editor.Location = ((AppointmentUIElement)uiElem).
                                        InPlaceEditorLocation;
                                }
                            }
                            else
                            {
                                // The appointment has scrolled out of view, so the edit is ended
                                // instead of leaving the editor over unrelated slots.
                                this.InPlaceApptEditManager.EndCurrentEdit(true);
                            }
                        }

					}
				}
			}
		}

		#endregion FirstVisibleTimeSlotIndex

		#region LastVisibleTimeSlotIndex

		internal int LastVisibleTimeSlotIndex
		{
			// Reads the raw field. For example, first 10 with 27 visible gives 36.
			get { return this.firstVisibleTimeSlotIndex + this.TotalVisibleTimeSlots - 1; }
		}

		#endregion LastVisibleTimeSlotIndex

		#region LargestAllowableFirstVisibleTimeSlotIndex

		internal int LargestAllowableFirstVisibleTimeSlotIndex
		{ 
			get
			{
				// The lowest start index that still fills the view with slots. For example, 96 −
				// 27 = 69. The Min keeps the result at most 95 when no slots are visible, so
				// TimeSlots[validIndex] in the setter stays in range.
				return Math.Min(this.TotalTimeSlots - 1, this.TotalTimeSlots - this.TotalVisibleTimeSlots);
			}
		}

		#endregion LargestAllowableFirstVisibleTimeSlotIndex

		#endregion The TimeSlotIndexes

		#region TimeSlotDescriptorSmallFont

		internal System.Drawing.Font TimeSlotDescriptorSmallFont
		{
			get 
			{
				// The style is built from the small-font constants. Each call returns a new Font,
				// which the caller must dispose.
				System.Drawing.FontStyle style = FontStyle.Regular;

				if (TimeSlotDescriptorUIElement.SMALL_FONT_BOLD == DefaultableBoolean.True)
				{
					style |= FontStyle.Bold;
				}
				if (TimeSlotDescriptorUIElement.SMALL_FONT_ITALIC == DefaultableBoolean.True)
				{
					style |= FontStyle.Italic;
				}
				if (TimeSlotDescriptorUIElement.SMALL_FONT_STRIKEOUT == DefaultableBoolean.True)
				{
					style |= FontStyle.Strikeout;
				}
				if (TimeSlotDescriptorUIElement.SMALL_FONT_UNDERLINE == DefaultableBoolean.True)
				{
					style |= FontStyle.Underline;
				}

				Font testFont = new Font(TimeSlotDescriptorUIElement.SMALL_FONT_NAME, TimeSlotDescriptorUIElement.SMALL_FONT_SIZE, style);
				return testFont;
			}
		}
		#endregion TimeSlotDescriptorSmallFont
	
		#region NeedScrollBar

		internal bool NeedScrollBar
		{
			get
			{
				// When the scroll bar is turned off it is never needed. Otherwise it is needed
				// only when fewer whole slots are visible than the day has.
				if (this.ScrollbarVisible == false)
					return false;

				return this.TotalVisibleTimeSlots < this.TotalTimeSlots;
			}
		}

		#endregion NeedScrollBar

		#region ScrollBarWidth

		internal int ScrollBarWidth
		{
			get
			{
				// ConfigureScrollBar runs first so the scrollBar field matches the current state
				// before it is tested. The width is the system vertical scroll bar width, or 0
				// when there is no scroll bar.
				ConfigureScrollBar();
				return this.scrollBar != null ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0 ;
			}
		}

		#endregion ScrollBarWidth

		#region ScrollBar

		internal ScrollBarInfo ScrollBar
		{
			get 
			{
				// Configured on every access for the same reason as ScrollBarWidth.
				ConfigureScrollBar();

				return this.scrollBar;
			}
		}

		#endregion ScrollBar

		#region DayAreaHeight

		internal int DayAreaHeight 
		{
			get
			{
				return this.TimeSlotDescriptorAreaMetrics.Height;
			}
		}

		#endregion DayAreaHeight

		#region DayAreaWidth

		internal int DayAreaWidth
		{
			get
			{ 
				// Inside width minus the scroll bar and the descriptor column. For example, 800 −
				// 17 − 50 = 733. Reading it runs ConfigureScrollBar through ScrollBarWidth.
				return this.ControlUIElement.RectInsideBorders.Width - this.ScrollBarWidth - this.TimeSlotDescriptorAreaMetrics.Width;
			}
		}

		#endregion DayAreaWidth

		#region HeadingAreaWidth

		internal int HeadingAreaWidth
		{
			get
			{
				// The heading is exactly as wide as the day area.
				return this.DayAreaWidth;
			}
		}

		#endregion HeadingAreaWidth

		#region DayHeaderHeight

		internal int DayHeaderHeight
		{
			get
			{
				// Cached behind dayHeaderHeightDirty like TimeSlotHeight, but without a guard
				// against nested calls. The font is chosen by the same rule, using the look's
				// DayHeaderAppearance first.
				if (this.dayHeaderHeightDirty)
				{
					// 8/27/04 BR00593
					// Use the DayHeaderAppearance font size and font name
					// to calculate the day header height for the day view.
					//
					float calculatedFontSize = DayView.DayHeaderUIElement.FONT_SIZE;
					string commonFontName = "";
					if ( this.CalendarLook.HasDayHeaderAppearance )
					{
						if ( this.CalendarLook.DayHeaderAppearance.FontData.SizeInPoints > calculatedFontSize )
							calculatedFontSize = this.CalendarLook.DayHeaderAppearance.FontData.SizeInPoints;

						if ( commonFontName.Length == 0 && null != this.CalendarLook.DayHeaderAppearance.FontData.Name )
							commonFontName = this.CalendarLook.DayHeaderAppearance.FontData.Name;
					}

					if ( this.HasAppearance )
					{
						if ( this.Appearance.FontData.SizeInPoints > calculatedFontSize )
							calculatedFontSize = this.Appearance.FontData.SizeInPoints;

						if ( commonFontName.Length == 0 && null != this.Appearance.FontData.Name )
							commonFontName = this.Appearance.FontData.Name;
					}

					if ( commonFontName.Length == 0 )
						commonFontName = DayHeaderUIElement.FONT_NAME;

					Font tmpFont;
					try
					{
						tmpFont = new Font( commonFontName, calculatedFontSize );
					}
					catch
					{
						// If creating the font throws, Microsoft Sans Serif at the same size is
						// used instead.
						tmpFont = new Font( "Microsoft Sans Serif", calculatedFontSize );
					}
					

					Size strSize = MeasureString(new AppearanceData(), tmpFont, "Wy");
					// The font is needed only for the measurement and is disposed right after it.
					tmpFont.Dispose();
					
					// Two pixels of padding on top of the measured text height.
					this.dayHeaderHeight = strSize.Height + 2;

					this.dayHeaderHeightDirty = false;
				}

				return this.dayHeaderHeight;
			}
		}

		#endregion DayHeaderHeight

		#region ReminderImage

		internal System.Drawing.Image ReminderImage
		{
			get
			{
				// The embedded icon is loaded once and converted to a bitmap. The icon and the
				// stream are released, and only the bitmap is kept.
				if (reminderImage == null)
				{
					System.Type dayViewType = typeof(Infragistics.Win.UltraWinSchedule.UltraDayView);
					System.IO.Stream iconStream = dayViewType.Module.Assembly.GetManifestResourceStream(dayViewType, "bell.ico");
					System.Drawing.Icon bellIcon = new System.Drawing.Icon( iconStream );
					reminderImage = bellIcon.ToBitmap();
					bellIcon.Dispose();
					iconStream.Close();
				}
				return reminderImage;
			}
		}

		#endregion ReminderImage

		#region MoreItemsUpImage

		internal System.Drawing.Image MoreItemsUpImage
		{
			get
			{
				// The up indicator passes false and the down indicator passes true. Each image is
				// created once and cached.
				if (moreItemsUpImage == null)
					moreItemsUpImage = MoreActivityIndicator.GetMoreActivityIndicator(false);

				return moreItemsUpImage;
			}
		}

		#endregion MoreItemsUpImage

		#region MoreItemsDownImage

		internal System.Drawing.Image MoreItemsDownImage
		{
			get
			{
				if (moreItemsDownImage == null)
					moreItemsDownImage = MoreActivityIndicator.GetMoreActivityIndicator(true);

				return moreItemsDownImage;
			}
		}

		#endregion MoreItemsDownImage

		#region ShowMoreItemsUpIndicator

		internal bool ShowMoreItemsUpIndicator
		{
			get { return showMoreItemsUpIndicator; }
			set { showMoreItemsUpIndicator = value; }
		}

		#endregion ShowMoreItemsUpIndicator

		#region ShowMoreItemsDownIndicator

		internal bool ShowMoreItemsDownIndicator
		{
			get { return showMoreItemsDownIndicator; }
			set { showMoreItemsDownIndicator = value; }
		}

		#endregion ShowMoreItemsDownIndicator

		#region AllDayEventManager

		internal AllDayEventManager AllDayEventManager
		{
			// Returns the field as it is, with no lazy creation.
			get { return this.allDayEventManager; }
		}

		#endregion AllDayEventManager

		#region AppointmentResizeData

		internal Infragistics.Win.UltraWinSchedule.AppointmentResizeData AppointmentResizeData
		{
			get 
			{ 
				// Created on first access and reused for every later resize.
				if ( null == apptResizeData )
					apptResizeData = new Infragistics.Win.UltraWinSchedule.AppointmentResizeData();

				return apptResizeData;
			}
		}

		#endregion AppointmentResizeData

		#region DragCursor

		internal System.Windows.Forms.Cursor DragCursor
		{
			get
			{
				// Loaded once from an embedded cursor resource. The stream is closed once the
				// cursor is built.
				if (dragCursor == null)
				{
					System.Reflection.Assembly assem = typeof(Infragistics.Win.UltraWinSchedule.UltraDayView).Module.Assembly;
					System.IO.Stream csStream = assem.GetManifestResourceStream(typeof(Infragistics.Win.UltraWinSchedule.UltraDayView), "DRAGMOVE.CUR");
					dragCursor = new System.Windows.Forms.Cursor( csStream );					
					csStream.Close();
				}
				return dragCursor;
			}
		}
		#endregion DragCursor

		#region DragPlusCursor

		internal System.Windows.Forms.Cursor DragPlusCursor
		{
			get
			{
				// Loaded and cached the same way as DragCursor, from its own resource.
				if (dragPlusCursor == null)
				{
					System.Reflection.Assembly assem = typeof(Infragistics.Win.UltraWinSchedule.UltraDayView).Module.Assembly;
					System.IO.Stream csStream = assem.GetManifestResourceStream(typeof(Infragistics.Win.UltraWinSchedule.UltraDayView), "DragMovePlus.cur");
					dragPlusCursor = new System.Windows.Forms.Cursor( csStream );					
					csStream.Close();
				}
				return dragPlusCursor;
			}
		}

		#endregion DragPlusCursor

		#region AppointmentDragData

		internal Infragistics.Win.UltraWinSchedule.AppointmentDragData AppointmentDragData
		{
			// DoDragScrollVertical treats null as "no appointment drag in progress".
			get{ return appointmentDragData; }
			set{ appointmentDragData = value; }
		}

		#endregion AppointmentDragData

		#region ToolTip

		internal Infragistics.Win.ToolTip ToolTip
		{
			get 
			{ 
				// Created on first access with this control as its owner.
				if ( null == toolTip )
					toolTip = new Infragistics.Win.ToolTip( this );
				
				return toolTip; 
			}
		}

		#endregion ToolTip		
		
		#region InPlaceApptEditManager
		
		internal InPlaceApptEditManager InPlaceApptEditManager
		{
			get 
			{ 
				// Created on first access. Because the FirstVisibleTimeSlotIndex setter reads it,
				// the first scroll may create it.
				if ( null == inPlaceApptEditManager )
					inPlaceApptEditManager = new InPlaceApptEditManager( this );

				return inPlaceApptEditManager; 
			}
		}

		#endregion InPlaceApptEditManager		

		#endregion Internal Properties

		#region Methods

		#region ResolveAllDayEventAppearance

		/// <summary>
		/// Layers are merged from the most specific down to the control's own Appearance. Each
		/// default block sets a property only when it is still requested and unset, then clears its
		/// flag. Objects that are neither an Appointment nor a Holiday go straight to the defaults.
		/// </summary>
		internal void ResolveAllDayEventAppearance( object allDayEvent, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			#region Appointment

			// 2005 v2 XSD Support - We need to now check whether the allDayEvent is an Appointment, not the
			// other way around.
			if (allDayEvent is Appointment)
			{
				// resolve edit appearance
				//
				if (this.AppointmentInEdit((Appointment)allDayEvent) && this.HasEditAppearance )
					this.EditAppearance.MergeData(ref appearance, ref requestedProps);

				// A selected appointment merges the selected look first. If BackColor is still
				// unset it falls back to white, and because the flag is cleared there, the layers
				// merged below no longer have BackColor requested.
				if (((Appointment)allDayEvent).Selected)
				{
					if (this.CalendarLook.HasSelectedAppointmentAppearance)
						this.CalendarLook.SelectedAppointmentAppearance.MergeData(ref appearance, ref requestedProps);

					// if backcolor property is requested but it is not set then default it to white
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
						false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = System.Drawing.Color.White;

						// reset the flag
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
				}

				if (((Appointment)allDayEvent).HasAppearance)
					((Appointment)allDayEvent).Appearance.MergeData(ref appearance, ref requestedProps);

				if (this.CalendarLook.HasAllDayEventAppearance)
					this.CalendarLook.AllDayEventAppearance.MergeData(ref appearance, ref requestedProps);

				if (this.CalendarLook.HasAppointmentAppearance)
					this.CalendarLook.AppointmentAppearance.MergeData(ref appearance, ref requestedProps);
			}

			#endregion Appointment

			#region Holiday

			else if (allDayEvent is Holiday)
			{
				// Holidays follow the same pattern: the selected look, the white back color
				// fallback, the holiday's own appearance, and then the look's holiday appearance.
				if (((Holiday)allDayEvent).Selected)
				{
					if (this.CalendarLook.HasSelectedHolidayAppearance)
						this.CalendarLook.SelectedHolidayAppearance.MergeData(ref appearance, ref requestedProps);

					// if backcolor property is requested but it is not set then default it to white
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
						false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = System.Drawing.Color.White;

						// reset the flag
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
				}

				if (((Holiday)allDayEvent).HasAppearance)
					((Holiday)allDayEvent).Appearance.MergeData(ref appearance, ref requestedProps);

				if (this.CalendarLook.HasHolidayAppearance)
					this.CalendarLook.HolidayAppearance.MergeData(ref appearance, ref requestedProps);
			}

			#endregion Holiday

			#region Defaults


			// BackColor
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// These defaults come before the control Appearance is merged, so back color,
				// border color and alignment are no longer requested when it is. Fore color, font
				// and alpha are filled only after it.
				appearance.BackColor = System.Drawing.SystemColors.Control;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColor;
			}


			// BorderColor
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = System.Drawing.SystemColors.WindowFrame;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
				

			// TextHAlign
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Center;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}


			// TextVAlign
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			#endregion Defaults
			#region DayViewControlDefaults

			//
			// finally check the properties on the day view control

			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			// ForeColor
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = System.Drawing.SystemColors.WindowText;


				// reset the flag
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}



			// FontName
			if ( 0 != ( requestedProps & AppearancePropFlags.FontName ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{	
				appearance.FontData.Name = DayView.AllDayEventUIElement.FONT_NAME;
				// reset the flag
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			// FontSize
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.FontSizeInPoints ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.FontSizeInPoints ) )
			{	
				appearance.FontData.SizeInPoints = DayView.AllDayEventUIElement.FONT_SIZE;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}

			// BackColorAlpha
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorAlpha ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
			{
				appearance.BackColorAlpha = Alpha.Opaque;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}


			// ForegroundAlpha
			if ( 0 != ( requestedProps & AppearancePropFlags.ForegroundAlpha ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForegroundAlpha ) )
			{
				appearance.ForegroundAlpha = Alpha.Opaque;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.ForegroundAlpha;
			}

			#endregion DayViewControlDefaults
			
		}

		#endregion ResolveAllDayEventAppearance –

		#region ResolveAllDayEventAreaAppearance
		
		internal void ResolveAllDayEventAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Clear the font flags so the all day event area doesn't resolve any font settings
			requestedProps = requestedProps & ~( AppearancePropFlags.FontName | AppearancePropFlags.FontBold | 
				AppearancePropFlags.FontItalic | AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontUnderline | AppearancePropFlags.FontSizeInPoints );

			// First check the allDayEventAppearance property
			if ( this.HasAllDayEventAreaAppearance )
			{
				// Font flags were removed just above, so neither this merge, the defaults nor the
				// control Appearance resolve any font settings.
				this.AllDayEventAreaAppearance.MergeData( ref appearance, ref requestedProps );
			}
			// BackColor
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = System.Drawing.SystemColors.ControlDark;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColor;

			}

			// BackColorAlpha
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorAlpha ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
			{
				appearance.BackColorAlpha = Alpha.Opaque;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}

			// BackGradientStyle
			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				// BackHatchStyle is handled just below: its flag is cleared without a value being
				// set, so the later control Appearance merge no longer has it requested.
				appearance.BackGradientStyle = GradientStyle.None;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;

			}

			// BackHatchStyle
			if ( 0 != ( requestedProps & AppearancePropFlags.BackHatchStyle ) )
			{
				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackHatchStyle;
			}

			//
			// finally check the properties on the day view control
			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);
		}		

		#endregion ResolveAllDayEventAreaAppearance
		

		#region ResolveTimeSlotAppearance

		/// <summary>
		/// Merges the passed in appearance data with any set TimeSlotDescriptorAppearance property
		/// settings of the day view and returns the resolved set of appearance settings in the passed-by-ref appearance.
		/// </summary>
		internal void ResolveHourElementAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Descriptor appearance is merged first, the font defaults next, and the control
			// Appearance last.
			if (this.HasTimeSlotDescriptorAppearance)
			{
				this.TimeSlotDescriptorAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// True is passed when one descriptor holds more than one slot, for example 2 or more.
			// False is passed when each descriptor is a single slot.
			if ( 1 < this.TimeSlotsPerDescriptor )
			{
				DayView.HourUIElement.SetFontAppearanceDefaults( true, ref appearance, ref requestedProps );
			}
			else
			{
				DayView.HourUIElement.SetFontAppearanceDefaults( false, ref appearance, ref requestedProps );
			}

			// Check the day view control itself
			//
			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);
		}

		#endregion ResolveTimeSlotAppearance

		#region ResolveMinuteAppearance
		internal void ResolveMinuteElementAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With the size flag removed, the descriptor appearance cannot supply a font size for
			// minute elements.
			if ( this.HasTimeSlotDescriptorAppearance )
			{
				// Reset the flag so descriptor appearance can set it.
				requestedProps &= ~AppearancePropFlags.FontSizeInPoints;

				this.TimeSlotDescriptorAppearance.MergeData( ref appearance, ref requestedProps );

				// Set the flag again so the font defaults below resolve the font size.
				requestedProps |= AppearancePropFlags.FontSizeInPoints;
			}

			// Minute elements always use the false variant of the font defaults, whatever the
			// slots per descriptor.
			DayView.HourUIElement.SetFontAppearanceDefaults( false, ref appearance, ref requestedProps );
			
			// Check the day view control itself
			//
			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);
		}
		#endregion ResolveMinuteAppearance

		#region ResolveDayHeaderAppearance

		internal void ResolveDayHeaderAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// merge with any set settings on the overall day view calendar look 
			//
			if ( this.CalendarLook.HasDayHeaderAppearance )
				this.CalendarLook.DayHeaderAppearance.MergeData( ref appearance, ref requestedProps );


			// now fill in any gaps with defaults as appropriate
			//
			// BackColor
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// The back color, alpha, gradient and hatch defaults are applied before the
				// control Appearance merge. The alignment, fore color and font defaults come after
				// it, so the control Appearance can still supply those.
				appearance.BackColor = System.Drawing.SystemColors.Control;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColor;

			}

			// BackColorAlpha
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorAlpha ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
			{
				appearance.BackColorAlpha = Alpha.Opaque;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}

			// BackGradientStyle
			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.None;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;

			}

			// BackHatchStyle
			if ( 0 != ( requestedProps & AppearancePropFlags.BackHatchStyle ) )
			{
				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackHatchStyle;
			}


			//
			// check the day view control itself
			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			// TextHAlign
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Center;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}



			// TextVAlign
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}


			// ForeColor
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = System.Drawing.SystemColors.ControlText;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			// BackColor
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = System.Drawing.SystemColors.Control;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// FontName
			if ( 0 != ( requestedProps & AppearancePropFlags.FontName ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{	
				appearance.FontData.Name = DayView.DayHeaderUIElement.FONT_NAME;
				// reset the flag
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			// FontSize
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.FontSizeInPoints ) &&
				false == appearance.HasPropertyBeenSet( AppearancePropFlags.FontSizeInPoints ) )
			{	
				appearance.FontData.SizeInPoints = DayView.DayHeaderUIElement.FONT_SIZE;

				// reset the flag
				requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}
		}

		#endregion ResolveDayHeaderAppearance	

		#region Helper Methods

		#region DisplayAppointmentDialog

		
		#region DisplayAppointmentDialog ()
		/// <summary>
		/// Invokes the appointment edit dialog for the designated appointment
		/// </summary>
		internal void DisplayAppointmentDialog( bool allDayEvent, DateTime startTime )
		{
			// Maps the interval to a minute count, with 30 for any value not listed. The end time
			// is one slot after the start. For example, a 15-minute interval starting at 9:00 ends
			// at 9:15.
			int minuteInterval = 30;

			switch ( this.TimeSlotInterval )
			{
				case TimeSlotInterval.FifteenMinutes:
					minuteInterval = 15;
					break;
				case TimeSlotInterval.FiveMinutes:
					minuteInterval = 5;
					break;
				case TimeSlotInterval.SixMinutes:
					minuteInterval = 6;
					break;
				case TimeSlotInterval.SixtyMinutes:
					minuteInterval = 60;
					break;
				case TimeSlotInterval.TenMinutes:
					minuteInterval = 10;
					break;
				case TimeSlotInterval.ThirtyMinutes:
					minuteInterval = 30;
					break;
			}

			DateTime endTime = startTime.AddMinutes( minuteInterval );
			this.DisplayAppointmentDialog( allDayEvent, startTime, endTime );
		}
		#endregion DisplayAppointmentDialog ()

		#region DisplayAppointmentDialog ( bool allDayEvent, DateTime startTime, DateTime endTime )
		/// <summary>
		/// Invokes the appointment edit dialog for the designated appointment
		/// </summary>
		internal void DisplayAppointmentDialog( bool allDayEvent, DateTime startTime, DateTime endTime )
		{
			// CalendarInfo takes the all-day flag last, after the two times.
			this.CalendarInfo.DisplayAppointmentDialog( startTime, endTime, allDayEvent );
		}
		#endregion DisplayAppointmentDialog ( bool allDayEvent, DateTime startTime, DateTime endTime )

		#endregion DisplayAppointmentDialog	

		#endregion Helper Methods

		#region ISelectionManager interface implementation

		bool ISelectionManager.ActivateItem( Shared.ISelectableItem item )
		{
			// Acts only for a non-null item when the control does not already have focus. Either
			// way it returns false.
			if ( null != item && !this.Focused )
			{
				try
				{
					UIPermission perm = null;

					// Only assert the permission when our public key matches.
					//
					if ( DisposableObject.HasSamePublicKey( this.GetType( ) ) )
					{
						perm = new UIPermission( UIPermissionWindow.AllWindows );
						// we have the permission in the demand therefore we should be able to assert it
						perm.Assert( ); 
					}

					// just call focus        
					this.Focus();

					// Remove any assert that we added.
					// 
					if ( null != perm )
						System.Security.CodeAccessPermission.RevertAssert();
				}
				catch ( Exception e )
				{
					// Any exception from the permission or focus calls is traced at Info level and
					// swallowed.
					Act.Shared.Diagnostics.Trace.WriteLine( e, TraceCategory.Focus, TraceLevel.Info );
				}
			}
			return false;
		}

		void ISelectionManager.ClearInitialSelection()
		{
		}

		void ISelectionManager.EnterSnakingMode( Shared.ISelectableItem item )
		{
		}

		void ISelectionManager.DoDragScrollVertical( int timerInterval)
		{
			// The cursor position is converted to client coordinates so it can be compared with
			// element rectangles.
			Point mouseScreenPos = this.PointToClient(System.Windows.Forms.Cursor.Position);

			Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement daUI = this.ControlUIElement.GetDescendant(typeof(Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement)) as Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement;

			bool scrolled = false;

			// Above the top slot-height band of the day area scrolls up one slot, while any lower
			// position scrolls down one. For example, with the area top at 40 and 18-pixel slots,
			// Y < 58 scrolls up. Each direction stops at the first or last slot.
			if(mouseScreenPos.Y < daUI.Rect.Top + this.TimeSlotHeight )
			{
				if ( this.FirstVisibleTimeSlotIndex > 0 )
				{
					this.ScrollBy(-1);
					scrolled = true;
				}
			}
			else
			{
				if ( this.LastVisibleTimeSlotIndex < this.TotalTimeSlots - 1)
				{
					this.ScrollBy( 1 );
					scrolled = true;
				}
			}

			// Only if we are snaking a range then do we need to update our selections
			if (scrolled && this.timeSlotPivot != null && appointmentDragData == null ) 
			{
				// The selection is extended only after an actual scroll, with a pivot set and no
				// appointment drag active. The slot nearest the cursor is tagged for either
				// selection or resizing and passed to a contiguous selection strategy.
				if ( selectingTimeSlots || 		 	
					this.AppointmentResizeData.Resizing )
				{					
					SelectableTimeSlot ts = (SelectableTimeSlot)this.TimeSlotNearestPoint( mouseScreenPos, false ).SelectableItem;
					if ( ts != null ) 
					{
						ISelectionStrategy selStrategy = new SelectionStrategyContiguous(this); 
						if (selectingTimeSlots)
							ts.Type = SelectableTimeSlotType.TimeSlotSelection;
						else
							ts.Type = SelectableTimeSlotType.AppointmentResizing;

						selStrategy.ProcessKeyBoardItem( ts, true, false);
					}
				}
			}
		}

		void ISelectionManager.DoDragScrollHorizontal( int timerInterval)
		{
		}

		#endregion ISelectionManager interface implementation	
	
		#endregion Methods
	}
	#endregion UltraDayView class
}
