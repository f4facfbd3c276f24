using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	#region KeyActionMappings

	/// <summary>
	/// Represents a collection of <see cref="KeyActionMapping"/>s used by the <see cref="UltraWeekView"/> control.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Initializes a new <b>UltraWeekViewKeyActionMappings</b>.
		/// </summary>
		public KeyActionMappings()
			: base(75) { }

		#region LoadDefaultMappings
		/// <summary>
		/// Overridden. Loads the default mappings.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Each mapping lists the key, the action, the states that block it, the states it
			// needs, then two sets of modifier keys. The two Tab entries differ only in Shift: one
			// lists it with the modifiers that block the mapping, the other with the modifiers it
			// needs.
			KeyActionMapping[] defaultMappings = new KeyActionMapping[]
				{
					new KeyActionMapping(Keys.Down, UltraWeekViewAction.NextDay, 
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.Up, UltraWeekViewAction.PreviousDay, 
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.Right, UltraWeekViewAction.DayToTheRight,
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.Left, UltraWeekViewAction.DayToTheLeft, 
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.Home, UltraWeekViewAction.FirstDayInWeek,
								UltraWeekViewState.DayFirst |
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.End, UltraWeekViewAction.LastDayInWeek, 
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt, 0),
					new KeyActionMapping(Keys.Tab, UltraWeekViewAction.NextActivityByTab,
								0, UltraWeekViewState.Day,
								SpecialKeys.Alt | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Tab, UltraWeekViewAction.PreviousActivityByTab,
								0, UltraWeekViewState.Day,
								SpecialKeys.Alt, SpecialKeys.Shift),
					new KeyActionMapping(Keys.Space, UltraWeekViewAction.ToggleDaySelection, 
								UltraWeekViewState.ActivityInEditMode, UltraWeekViewState.Day,
								SpecialKeys.Alt | SpecialKeys.Shift, SpecialKeys.Ctrl),
					new KeyActionMapping(Keys.F2, UltraWeekViewAction.EnterEditMode,
								UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.ActivityIsLocked,
								UltraWeekViewState.Day,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Escape, UltraWeekViewAction.ExitEditModeAndCancelChanges,
								0, UltraWeekViewState.ActivityInEditMode,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Return, UltraWeekViewAction.DisplayAppointmentDialog,
								UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay,
								UltraWeekViewState.PivotItemIsActivity | UltraWeekViewState.SelectedAppointments | UltraWeekViewState.AutoAppointmentDialogEnabled,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Return, UltraWeekViewAction.ExitEditModeAndSaveChanges,
								0, UltraWeekViewState.ActivityInEditMode,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Return, UltraWeekViewAction.AddNewAppointment,
								UltraWeekViewState.ActivityInEditMode,
								UltraWeekViewState.Day | UltraWeekViewState.NoSelectedActivities,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0),
					new KeyActionMapping(Keys.Delete, UltraWeekViewAction.RemoveSelectedActivities,
								UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay, UltraWeekViewState.PivotItemIsActivity,
								SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift, 0)
				};

			// Mappings are added in array order, so the three Return entries keep their relative
			// order. They are told apart by their state sets.
			for (int i = 0; i < defaultMappings.Length; i++)
			{
				this.Add(defaultMappings[i]);
			}
		}
		#endregion	//LoadDefaultMappings

		#region Indexer

		/// <summary>
		/// Represents the <see cref="KeyActionMapping"/> with the specified index.
		/// </summary>
		public new KeyActionMapping this[int index]
		{
			get
			{
				this.VerifyMappingsAreLoaded();

				return (KeyActionMapping)this.GetItem(index);
			}
			set
			{
				this.VerifyMappingsAreLoaded();

				this.List[index] = value;
			}
		}

		#endregion	//Indexer

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="KeyActionMappings"/>.
		/// </summary>
		/// <returns>An instance of <b>KeyActionMappingEnumerator</b>.</returns>
		public KeyActionMappings.KeyActionMappingEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();

			return new KeyActionMappings.KeyActionMappingEnumerator(this);
		}

		#endregion	//GetEnumerator

		#region CopyTo

		/// <summary>
		/// Copies the elements of the collection into an Array, starting at a particular index.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="index">The zero-based index in the array at which the copying begins.</param>
		public void CopyTo(KeyActionMapping[] array, int index)
		{
			base.CopyTo(array, index);
		}

		#endregion	//CopyTo

		#region CreateActionStateMappingsCollection

		/// <summary>
		/// Overridden. Used internally and should not be called from user code. Creates a new <see cref="KeyActionMappingsBase.ActionStateMappingsCollection"/> instance and loads it with valid instances of <see cref="KeyActionMappingsBase.ActionStateMapping"/> for the UltraWeekView control.
		/// </summary>
		/// <returns>The populated <b>ActionStateMappingsCollection</b>.</returns>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// This table also holds ScrollUpByLargeChange and ScrollDownByLargeChange. No default
			// key is bound to them, so only user-added mappings can reach those actions.
			return new KeyActionMappingsBase.ActionStateMappingsCollection(new KeyActionMappingsBase.ActionStateMapping[]{
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.NextDay, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.PreviousDay, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.DayToTheRight, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.DayToTheLeft, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.FirstDayInWeek, (long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.DayFirst), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.LastDayInWeek, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.ScrollUpByLargeChange, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.ScrollDownByLargeChange, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.NextActivityByTab, (long)0, (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.PreviousActivityByTab, (long)0, (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.ToggleDaySelection, (long)(UltraWeekViewState.ActivityInEditMode), (long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.EnterEditMode, 
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.ActivityIsLocked),
					(long)(UltraWeekViewState.Day)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.ExitEditModeAndCancelChanges, (long)0, (long)(UltraWeekViewState.ActivityInEditMode)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.DisplayAppointmentDialog, 
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay),
					(long)(UltraWeekViewState.SelectedAppointments | UltraWeekViewState.AutoAppointmentDialogEnabled | UltraWeekViewState.PivotItemIsActivity)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.ExitEditModeAndSaveChanges, (long)0, (long)(UltraWeekViewState.ActivityInEditMode)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.AddNewAppointment, (long)(UltraWeekViewState.ActivityInEditMode),
					(long)(UltraWeekViewState.Day | UltraWeekViewState.NoSelectedActivities)),
				new KeyActionMappingsBase.ActionStateMapping(
					UltraWeekViewAction.RemoveSelectedActivities, 
					(long)(UltraWeekViewState.ActivityInEditMode | UltraWeekViewState.PivotItemIsDay),
					(long)(UltraWeekViewState.PivotItemIsActivity)) 
			});
		}
		#endregion	//CreateActionStateMappingsCollection

		#region KeyActionMappingEnumerator
		/// <summary>
		/// A class that implements IEnumerator providing a way of enumerating through all items within the control's KeyActionMappings collection.
		/// </summary>
		public class KeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Class constructor.
			/// </summary>
			/// <param name="mappings">Instance of KeyActionMappings.</param>
			public KeyActionMappingEnumerator(KeyActionMappings mappings)
				: base(mappings) { }

			/// <summary>
			/// Returns the current item.
			/// </summary>
			public KeyActionMapping Current
			{
				get
				{
					return (KeyActionMapping)((IEnumerator)this).Current;
				}
			}

		}	//end of class KeyActionMappingEnumerator

		#endregion	//KeyActionMappingEnumerator
	}

	#endregion	//KeyActionMappings

	#region WeekAreaUIElement

	/// <summary>
	/// This UI element represents a week in the UltraWeekView control. It's primary purpose is to draw the background for the week which will include the borders of
	/// all the days.
	/// </summary>
	public class WeekAreaUIElement : UIElement
	{
		// --------------------------------------------------
		// Private members
		// --------------------------------------------------
		private Week week;

		/// <summary>
		/// These stay at -1 until AddDayUIElements lays out the days. ReInitializeElement sets them
		/// back to -1.
		/// </summary>
		private int numRows = -1;
		private int numCols = -1;
		/// <summary>
		/// This holds the day that shares a cell with the day before it, or -1 when no cell is
		/// shared.
		/// </summary>
		private short compressedDayOfWeek = -1;

		// --------------------------------------------------
		// Public Methods
		// --------------------------------------------------

		/// <summary>
		/// Creates a new instance of the WeekAreaUIElement class
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="week">The week information</param>
		public WeekAreaUIElement(UIElement parent, Week week)
			: base(parent)
		{
			this.week = week;
		}

		/// <summary>
		/// Sets the <see cref="AppearanceData"/> used by the UIElement. Called only when the element's popluated so the appearance data should already exist. Its values 
		/// should be overwritten using the <see cref="AppearanceData.MergeData"/> method.
		/// </summary>
		/// <param name="appearance">The AppearanceData object that the resolved appearance data should be merged with. Should never be null when this method is called.</param>
		/// <param name="requestedProps">Flags indicating the property values requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraWeekView calendar = (UltraWeekView)this.Control;
			calendar.ResolveWeekAppearance(this.Week, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Method called by the UIElement's Rect property when setting a new Rect value.
		/// </summary>
		protected override void PositionChildElements()
		{
			// First, get oldElements
			UIElementsCollection oldElements = this.childElementsCollection;

			// The collection is cleared so AddDayUIElements builds a fresh one. Old day elements
			// stay in oldElements so they can be reused.
			if (this.childElementsCollection != null)
			{
				this.childElementsCollection = null;
			}

			// Next, create new elements and save them in the ChildElements collection
			this.AddDayUIElements(oldElements);

			// Go through the child elements to position them appropriately
			foreach (UIElement element in this.ChildElements)
			{
				// If this child element is a DayUIElement, then position the 
				// MoreActivityIndicatorUIElement if necessary
				if (element is DayUIElement)
				{
					DayUIElement dayElement = element as DayUIElement;
					if (dayElement.MoreActivityIndicatorVisible)
						dayElement.AddMoreActivityUIElement();
				}
			}


		}

		private void AddDayUIElements(UIElementsCollection oldElements)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;

			 
			// Check for special cases determining how to arrange the days of the ultraCalendarView
			int numDays = weekView.GetNumberOfVisibleDays(); ;

			// With no visible days the grid is left empty and numRows and numCols keep their
			// previous values.
			if (numDays == 0)
				return;

			// Only 5 or 7 days leave one more day than there are cells: 5 days in 2x2 and 7 days
			// in 3x2. One cell is then split between two days.
			bool specialArrangement = numDays == 5 || numDays == 7;

			// Layout the week views so that they align
			int elementWidth = 0;
			int elementHeight = 0;
			int elementWidthRemainder = 0;
			int elementHeightRemainder = 0;

			int elementLeft = 0;
			int elementTop = 0;

			bool hasMerged = false;
			bool hasHalfDay = false;

			DaySizeAndPositionInfo daySizeAndPositionInfo = DaySizeAndPositionInfo.Normal;

			// Calculate numRows and numCols
			switch (numDays)
			{
				case 1: 
					this.numRows = 1;
					this.numCols = 1;
					specialArrangement = false;
					break;
				case 2: 
					this.numRows = 2;
					this.numCols = 1;
					specialArrangement = false;
					break;
				case 3: 
					this.numRows = 3;
					this.numCols = 1;
					specialArrangement = false;
					break;
				case 4:
					this.numRows = 2; 
					this.numCols = 2;
					specialArrangement = false;
					break;
				case 5: 
					this.numRows = 2;
					this.numCols = 2; break;
				case 6:
					this.numRows = 3; 
					this.numCols = 2;
					specialArrangement = false;
					break;
				case 7: 
					this.numRows = 3;
					this.numCols = 2;
					break;
			}

			// Set the width and height of the days
			elementWidth = this.RectInsideBorders.Width / this.numCols;
			// The last column and row take the leftover pixels. For example, a width of 301 over 2
			// columns gives 150 and 151.
			elementHeight = this.RectInsideBorders.Height / this.numRows;

			DateTime date = weekView.GetFirstVisibleDayAsDateTime();


			// Compute remainders as we use them
			Rectangle rect = new Rectangle();
			for (int row = 0; row < this.numRows; row++)
			{
				for (int col = 0; col < this.numCols; col++)
				{
					elementLeft = this.RectInsideBorders.Left + col * elementWidth;
					elementTop  = this.RectInsideBorders.Top + row * elementHeight;

					if (col == this.numCols - 1)
						elementWidthRemainder = this.RectInsideBorders.Width - ((this.numCols - 1) * elementWidth);
					else
						elementWidthRemainder = elementWidth;
      

					if (row == this.numRows - 1)
						elementHeightRemainder = this.RectInsideBorders.Height - ((this.numRows - 1) * elementHeight);
					else
						elementHeightRemainder = elementHeight;
      

					hasMerged = false;

					// Create a normal rectangle
					rect = new Rectangle(elementLeft, elementTop, elementWidthRemainder, elementHeightRemainder);
					daySizeAndPositionInfo = DaySizeAndPositionInfo.Normal;

					// Check for special arrangements where days are half size
					if (this.BothWeekendDaysVisible() && specialArrangement)
					{
						// Saturday takes the top half of the cell. hasMerged steps col back so the
						// next day, expected to be Sunday, lands in the same cell.
						if (date.DayOfWeek == System.DayOfWeek.Saturday)
						{
							rect = new Rectangle(elementLeft, elementTop, elementWidthRemainder, elementHeightRemainder / 2);
							daySizeAndPositionInfo = DaySizeAndPositionInfo.TopHalfOfRow;
							hasMerged = true;
						}

						if (date.DayOfWeek == System.DayOfWeek.Sunday)
						{
							// With a cell height of 101, Saturday gets rows 0 to 49. Sunday starts
							// at +50 and is 50 high.
							elementTop += (elementHeightRemainder / 2);
							rect = new Rectangle(elementLeft, elementTop, elementWidthRemainder, elementHeightRemainder / 2);
							daySizeAndPositionInfo = DaySizeAndPositionInfo.BottomHalfOfRow;
							hasMerged = false;
							this.compressedDayOfWeek = (int)System.DayOfWeek.Sunday;
						}
					}
					else if (specialArrangement && row == this.numRows - 1 && col == this.numCols - 1)
					{
						// On the second pass through the same cell, hasHalfDay is already set.
						// That day takes the bottom half and clears the flag so the loop moves on.
						if (!hasHalfDay)
						{
							rect = new Rectangle(elementLeft, elementTop,
								elementWidthRemainder,
								elementHeightRemainder / 2);

							daySizeAndPositionInfo = DaySizeAndPositionInfo.TopHalfOfRow;
							hasHalfDay = true;
						}
						else if (hasHalfDay)
						{
							elementTop += (elementHeightRemainder / 2);
							rect = new Rectangle(elementLeft, elementTop,
								elementWidthRemainder,
								elementHeightRemainder / 2);

							daySizeAndPositionInfo = DaySizeAndPositionInfo.BottomHalfOfRow;
							hasHalfDay = false;
							hasMerged = false;


						}
					}

					// Create the DayUIElement
					this.CreateDayUIElement(oldElements, date, rect, row, col, daySizeAndPositionInfo);

					// Move to the next day
					date = weekView.GetNextVisibleDay(date);

					// If the date has merged, decrement the column by -1 so we draw the next day in
					// the same column position
					if (hasMerged || hasHalfDay)
						col--;

					// If the sunday was displaced, set it to be the next day so it goes below the current day
					if (hasHalfDay)
						this.compressedDayOfWeek = (short)date.DayOfWeek;
				}
			}
		}

		private void CreateDayUIElement(UIElementsCollection oldElements, DateTime date, Rectangle rect, int row, int col, DaySizeAndPositionInfo position)
		{
			// An existing DayUIElement is reused when one is available. Otherwise a new one is
			// created.
			DayUIElement element = (DayUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayUIElement), true);

			if (element == null)
				element = new DayUIElement(this, date, row, col, position);
			else
				element.ReInitializeElement(date, row, col, position);

			element.Rect = rect;

			this.ChildElements.Add(element);
		}

		private bool BothWeekendDaysVisible()
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			if (weekView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].Visible &&
				weekView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].Visible)
				return true;

			return false;
		}

		// --------------------------------------------------
		// Public Properties
		// --------------------------------------------------

		/// <summary>
		/// The week for this WeekAreaUIElement
		/// </summary>
		public Week Week
		{
			get { return this.week; }
		}

		// --------------------------------------------------
		// Internal methods and properties
		// --------------------------------------------------

		/// <summary>
		/// ReInitializes this UIElement with new week information.
		/// </summary>
		/// <param name="week">The new week.</param>
		/// <param name="rect">The Rectangle</param>
		internal void ReInitializeElement(Week week, Rectangle rect)
		{
			this.week = week;
			this.Rect = rect;

			this.numRows = -1;
			this.numCols = -1;
			// These are reset so stale grid values are not reported before the next layout.
			this.compressedDayOfWeek = -1;


		}

		internal bool CanMergeAdjacentBorders()
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			UIElementBorderStyle borderStyle = weekView.GetResolvedBorderStyleDay();

			// Only dashed, dotted and solid day borders allow adjacent borders to be merged. Every
			// other style returns false.
			if (borderStyle == UIElementBorderStyle.Dashed ||
				borderStyle == UIElementBorderStyle.Dotted ||
				borderStyle == UIElementBorderStyle.Solid)
				return true;

			return false;
		}

		internal int GetNumberOfRows()
		{
			return this.numRows;
		}

		internal int GetNumberOfColumns()
		{
			return this.numCols;
		}

		internal short GetCompressedDayOfWeek()
		{
			return this.compressedDayOfWeek;
		}

	}

	#endregion
}
