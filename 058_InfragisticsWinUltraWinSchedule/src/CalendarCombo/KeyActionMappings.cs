/*
 * Builds the default keyboard map for the calendar combo and decides whether a given action may
 * run in a given control state. The constructor sizes the base collection by the number of
 * CalendarComboAction values. LoadDefaultMappings adds a fixed table of mappings in order; each
 * pairs a key and an action with state flags and modifier keys that must be absent or present.
 * IsActionAllowed does not scan that table: it applies its own per-action masks through IsAllowed.
 * CreateActionStateMappingsCollection repeats the table's actions and state masks, without keys,
 * as an ActionStateMappingsCollection. The indexer, GetEnumerator and IsActionAllowed all call
 * VerifyMappingsAreLoaded before reading the list.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// A collection of <see cref="KeyActionMapping"/> instances that define 
	/// the mappings from key events to <see cref="CalendarComboAction"/> codes.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="KeyActionMappings"/> object.
		/// </summary>
		public KeyActionMappings() 
			: base(Enum.GetValues(typeof(CalendarComboAction)).Length)
		{
		}
		#endregion //Constructor

		#region LoadDefaultMappings
		/// <summary>
		/// Overridden. Populates the collection with the default mappings for this instance.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Each entry's arguments are: key, action, state flags that must be clear, state flags
			// that must all be set, modifiers that must be up, and modifiers that must be down.
			// The state order matches the disallowed and required masks that IsActionAllowed uses
			// for the same actions. Navigation keys come in pairs split by Shift. For example,
			// plain Left (Shift, Ctrl and Alt disallowed) gives PreviousDayKeepSelection, while
			// Shift+Left (Shift required, Ctrl and Alt disallowed) gives PreviousDay. Both apply
			// only while dropped down with an active day and visible months, and with no month
			// popup.
			KeyActionMapping[] mappings = new KeyActionMapping[]
				{
					new KeyActionMapping(
						System.Windows.Forms.Keys.Left, 
						CalendarComboAction.PreviousDayKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Left, 
						CalendarComboAction.PreviousDay,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Right, 
						CalendarComboAction.NextDayKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Right, 
						CalendarComboAction.NextDay,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),
										
			
					new KeyActionMapping(
						System.Windows.Forms.Keys.Up, 
						CalendarComboAction.SameDayInPreviousWeekKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Up, 
						CalendarComboAction.SameDayInPreviousWeek,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Down, 
						CalendarComboAction.SameDayInNextWeekKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Down, 
						CalendarComboAction.SameDayInNextWeek,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Home, 
						CalendarComboAction.FirstVisibleDayOfWeekKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Home, 
						CalendarComboAction.FirstVisibleDayOfWeek,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.End, 
						CalendarComboAction.LastVisibleDayOfWeekKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.End, 
						CalendarComboAction.LastVisibleDayOfWeek,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Home, 
						CalendarComboAction.FirstDayOfMonthKeepSelection,
						CalendarComboState.MonthPopupDisplayed | CalendarComboState.ActiveDayIsFirstVisibleDayInMonth, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Alt, SpecialKeys.Ctrl),

					new KeyActionMapping(
						System.Windows.Forms.Keys.End, 
						CalendarComboAction.LastDayOfMonthKeepSelection,
						CalendarComboState.MonthPopupDisplayed | CalendarComboState.ActiveDayIsLastVisibleDayInMonth,
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Alt, SpecialKeys.Ctrl),

					new KeyActionMapping(
						System.Windows.Forms.Keys.PageUp, 
						CalendarComboAction.SameDayInPreviousMonthKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.PageUp, 
						CalendarComboAction.SameDayInPreviousMonth,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.PageDown, 
						CalendarComboAction.SameDayInNextMonthKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.PageDown, 
						CalendarComboAction.SameDayInNextMonth,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),

					new KeyActionMapping(
						System.Windows.Forms.Keys.PageUp, 
						CalendarComboAction.FirstVisibleDayKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl, SpecialKeys.Alt),
					new KeyActionMapping(
						System.Windows.Forms.Keys.PageUp, 
						CalendarComboAction.FirstVisibleDay,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Ctrl, SpecialKeys.Shift | SpecialKeys.Alt),

					new KeyActionMapping(
						System.Windows.Forms.Keys.PageDown, 
						CalendarComboAction.LastVisibleDayKeepSelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl, SpecialKeys.Alt),
					new KeyActionMapping(
						System.Windows.Forms.Keys.PageDown, 
						CalendarComboAction.LastVisibleDay,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Ctrl, SpecialKeys.Shift | SpecialKeys.Alt),


					new KeyActionMapping(
						System.Windows.Forms.Keys.Tab, 
						CalendarComboAction.CloseUp,
						(CalendarComboState)0,			
						CalendarComboState.DroppedDown,
						SpecialKeys.Alt | SpecialKeys.Ctrl, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Tab, 
						CalendarComboAction.PreviousControl,
						CalendarComboState.MonthPopupDisplayed | CalendarComboState.DroppedDown,
						(CalendarComboState)0,
						SpecialKeys.Alt | SpecialKeys.Ctrl, SpecialKeys.Shift),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Tab, 
						CalendarComboAction.NextControl,
						CalendarComboState.MonthPopupDisplayed | CalendarComboState.DroppedDown,
						(CalendarComboState)0, 
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Space,
						CalendarComboAction.ToggleDaySelection,
						CalendarComboState.MonthPopupDisplayed,
						CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						SpecialKeys.Alt, SpecialKeys.Ctrl),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Escape, 
						CalendarComboAction.CloseMonthPopup,
						(CalendarComboState)0, 
						CalendarComboState.MonthPopupDisplayed,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Escape, 
						CalendarComboAction.CancelCloseUp,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Up,
						CalendarComboAction.SpinUp,
						CalendarComboState.DroppedDown, 
						(CalendarComboState)0,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Down,
						CalendarComboAction.SpinDown,
						CalendarComboState.DroppedDown, 
						(CalendarComboState)0,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
			
					new KeyActionMapping(
						System.Windows.Forms.Keys.Down,
						CalendarComboAction.ToggleDropDown,
						(CalendarComboState)0, 
						(CalendarComboState)0,
						SpecialKeys.Shift | SpecialKeys.Ctrl, SpecialKeys.Alt),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Up,
						CalendarComboAction.ToggleDropDown,
						(CalendarComboState)0, 
						(CalendarComboState)0,
						SpecialKeys.Shift | SpecialKeys.Ctrl, SpecialKeys.Alt),
			
					new KeyActionMapping(
						System.Windows.Forms.Keys.Enter,
						CalendarComboAction.ToggleDaySelection,
						CalendarComboState.MonthPopupDisplayed | CalendarComboState.AutoCloseUp, 
						CalendarComboState.DroppedDown,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
					new KeyActionMapping(
						System.Windows.Forms.Keys.Enter,
						CalendarComboAction.ToggleDaySelection,
						CalendarComboState.MonthPopupDisplayed, 
						CalendarComboState.DroppedDown | CalendarComboState.AutoCloseUp,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),

					new KeyActionMapping(
						System.Windows.Forms.Keys.Enter,
						CalendarComboAction.UpdateValue,
						CalendarComboState.DroppedDown, 
						(CalendarComboState)0, 
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),

					new KeyActionMapping(
						System.Windows.Forms.Keys.F4,
						CalendarComboAction.ToggleDropDown,
						(CalendarComboState)0, 
						(CalendarComboState)0,
						SpecialKeys.Shift | SpecialKeys.Ctrl | SpecialKeys.Alt, 0),
				};

			// now add the mappings to the collection
			for (int i = 0; i < mappings.Length; i++)
				this.Add(mappings[i]);
		}

		#endregion //LoadDefaultMappings

		#region this[int index]

		/// <summary>
		/// Returns or sets the item stored at the specified index.
		/// </summary>
		public new KeyActionMapping this[int index]
		{
			get
			{
				// Runs the load check on every read before GetItem indexes the list. The result is
				// cast, so an item that is not a KeyActionMapping raises InvalidCastException.
				this.VerifyMappingsAreLoaded();
				return (KeyActionMapping)this.GetItem(index);
			}
			set
			{
				// The setter runs the same load check and then replaces the entry in List
				// directly; bounds checking on index is left to List.
				this.VerifyMappingsAreLoaded();
				this.List[index] = value;
			}
		}

		#endregion //this[int index]

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that allows for iteration through the collection of mappings.
		/// </summary>
		/// <returns>An instance of KeyActionMappingEnumerator.</returns>
		public KeyActionMappingEnumerator GetEnumerator()
		{
			// Runs the load check before building the typed enumerator, whose Current returns
			// KeyActionMapping, so callers iterate without casting.
			this.VerifyMappingsAreLoaded();
			return new KeyActionMappingEnumerator(this);
		}


		#endregion //GetEnumerator

		#region IsActionAllowed
		/// <summary>
		/// Returns true if the specified action code is allowed in the specified state.
		/// </summary>
		/// <param name="actionCode">Code of an action to validate against the current state.</param>
		/// <param name="currentState">Current state of the control.</param>
		/// <returns>True if the action is allowed during the specified state.</returns>
		public bool IsActionAllowed(CalendarComboAction actionCode, CalendarComboState currentState)
		{
			// verify the default/specified mappings as necessary
			this.VerifyMappingsAreLoaded();

			// Each case tests the action against fixed required and disallowed masks through
			// IsAllowed. These masks mostly equal the state masks of the action's default key
			// mappings, but they are written out here, so an edit to the mapping table does not
			// change these answers.
			switch (actionCode)
			{
				case CalendarComboAction.CancelCloseUp:	
					// CancelCloseUp needs DroppedDown and fails whenever MonthPopupDisplayed is
					// set, while CloseMonthPopup below needs that flag. So in any state at most
					// one of the two Escape actions passes.
					return IsAllowed(currentState, CalendarComboState.DroppedDown, CalendarComboState.MonthPopupDisplayed);

				// All the day-navigation actions share one rule. The group includes
				// FirstDayOfMonth, LastDayOfMonth, ScrollPrevious and ScrollNext, which have no
				// default key mapping.
				case CalendarComboAction.FirstVisibleDayOfWeek:	
				case CalendarComboAction.LastVisibleDayOfWeek:
				case CalendarComboAction.FirstVisibleDayOfWeekKeepSelection:	
				case CalendarComboAction.LastVisibleDayOfWeekKeepSelection:
				case CalendarComboAction.SameDayInPreviousWeek:	
				case CalendarComboAction.SameDayInNextWeek:
				case CalendarComboAction.SameDayInPreviousWeekKeepSelection:	
				case CalendarComboAction.SameDayInNextWeekKeepSelection:
				case CalendarComboAction.FirstDayOfMonth:	
				case CalendarComboAction.LastDayOfMonth:
				case CalendarComboAction.FirstDayOfMonthKeepSelection:	
				// The month-boundary KeepSelection actions get the shared rule too. The
				// ActiveDayIsFirstVisibleDayInMonth and ActiveDayIsLastVisibleDayInMonth flags
				// that their Ctrl+Home and Ctrl+End mappings disallow are not tested here.
				case CalendarComboAction.LastDayOfMonthKeepSelection:
				case CalendarComboAction.PreviousDay:	
				case CalendarComboAction.NextDay:
				case CalendarComboAction.PreviousDayKeepSelection:	
				case CalendarComboAction.NextDayKeepSelection:
				case CalendarComboAction.ScrollPrevious:	
				case CalendarComboAction.ScrollNext:
				case CalendarComboAction.FirstVisibleDay:	
				case CalendarComboAction.LastVisibleDay:
				case CalendarComboAction.FirstVisibleDayKeepSelection:	
				case CalendarComboAction.LastVisibleDayKeepSelection:
				case CalendarComboAction.SameDayInPreviousMonth:	
				case CalendarComboAction.SameDayInNextMonth:
				case CalendarComboAction.SameDayInPreviousMonthKeepSelection:	
				case CalendarComboAction.SameDayInNextMonthKeepSelection:

					// Example: state DroppedDown | ActiveDay | VisibleMonths passes, since all
					// three required bits are present and MonthPopupDisplayed is absent. Adding
					// MonthPopupDisplayed makes it fail on the disallowed test; dropping ActiveDay
					// makes it fail on the required test.
					return IsAllowed(currentState, CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown,
						CalendarComboState.MonthPopupDisplayed);

				case CalendarComboAction.CloseMonthPopup:
					// A zero disallowed mask never refuses, so only the MonthPopupDisplayed bit
					// decides this, whether or not the combo is dropped down.
					return IsAllowed(currentState, CalendarComboState.MonthPopupDisplayed, (CalendarComboState)0);

				case CalendarComboAction.ToggleDaySelection:
					// ToggleDaySelection has two rules, and either one is enough. The first is the
					// navigation rule used by its Ctrl+Space mapping.
					if ( IsAllowed(currentState, CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown, CalendarComboState.MonthPopupDisplayed) )
						return true;

					// This rule matches the Enter mappings, which need DroppedDown without a month
					// popup. Those two mappings differ only in AutoCloseUp, and this test ignores
					// that flag, so both are covered.
					return IsAllowed(currentState, CalendarComboState.DroppedDown, CalendarComboState.MonthPopupDisplayed);

				case CalendarComboAction.CloseUp:
					// CloseUp needs DroppedDown and no month popup. Its Tab mapping, by
					// comparison, only requires DroppedDown and leaves Shift free, so both Tab and
					// Shift+Tab map to it.
					return IsAllowed(currentState, CalendarComboState.DroppedDown, CalendarComboState.MonthPopupDisplayed);

				// should only be allowed if we're not dropped down
				case CalendarComboAction.DropDown:
				case CalendarComboAction.PreviousControl:	
				case CalendarComboAction.NextControl:
					// DropDown, PreviousControl and NextControl pass only when the DroppedDown bit
					// is clear. MonthPopupDisplayed is not tested here, although the Tab mappings
					// for the last two also disallow it.
					return (currentState & CalendarComboState.DroppedDown) == 0;

				// These four pass in every state. For Up and Down, the default mappings keep
				// spinning and week navigation apart by DroppedDown, and keep ToggleDropDown apart
				// by requiring Alt.
				case CalendarComboAction.ToggleDropDown:	// always ok since we just enter/exit drop down mode
				case CalendarComboAction.SpinUp:			// always ok since the button is disabled if the month offset is at its maximum
				case CalendarComboAction.SpinDown:			// always ok since the button is disabled if the month offset is at its minimum
				case CalendarComboAction.UpdateValue:		// always shortcuts to close up
					return true;
			}

			// Any action code not matched above, including a value outside the defined enum
			// members, is refused.
			return false;
		}
		#endregion //IsActionAllowed

		#region IsAllowed
		/// <summary>
		/// Treats both masks as bit sets: every bit of requiredState must be on, and no bit of
		/// disallowedState may be on. A zero required mask always passes the first test and a zero
		/// disallowed mask always passes the second, so (0, 0) allows every state.
		/// </summary>
		private bool IsAllowed(CalendarComboState currentState, CalendarComboState requiredState, CalendarComboState disallowedState)
		{
			// AND-ing with requiredState and comparing the result to it checks all required bits
			// at once. For example, required DroppedDown | ActiveDay against current DroppedDown
			// yields DroppedDown, which differs from the mask, so the result is false.
			if ( (currentState & requiredState) != requiredState )
				return false;

			// A single overlapping bit is enough to refuse.
			if ( (currentState & disallowedState) != 0 )
				return false;

			// Reached only when both tests pass.
			return true;
		}
		#endregion //IsAllowed

		#region CopyTo
		/// <summary>
		/// Copies the elements of the System.Collections.ICollection to an System.Array, starting at a particular index.
		/// </summary>
		/// <param name="array">Array.</param>
		/// <param name="index">Index.</param>
		public void CopyTo(KeyActionMapping[] array, int index)
		{
			// Typed overload that forwards to the base CopyTo, filling array from index onward.
			base.CopyTo(array, index);
		}
		#endregion //CopyTo

		#region CreateActionStateMappingsCollection
		/// <summary>
		/// Returns a new <see cref="ActionStateMappingsCollection"/> describing the states in which each action is unavailable or required.
		/// </summary>
		/// <returns>A new collection</returns>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// One entry per default key mapping, in the same order, giving the action, the
			// disallowed state and the required state widened to long; keys and modifiers are
			// dropped. The three ToggleDropDown and three ToggleDaySelection entries come from
			// those actions appearing in several key mappings. A state mask changed in
			// LoadDefaultMappings is not updated here by that change.
			ActionStateMapping[] arr = new ActionStateMapping[]
				{
					new ActionStateMapping(CalendarComboAction.PreviousDayKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.PreviousDay, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.NextDayKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.NextDay, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.SameDayInPreviousWeekKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.SameDayInPreviousWeek, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.SameDayInNextWeekKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.SameDayInNextWeek, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.FirstVisibleDayOfWeekKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.FirstVisibleDayOfWeek, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.LastVisibleDayOfWeekKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.LastVisibleDayOfWeek, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.FirstDayOfMonthKeepSelection, (long)(CalendarComboState.MonthPopupDisplayed | CalendarComboState.ActiveDayIsFirstVisibleDayInMonth), (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.LastDayOfMonthKeepSelection, (long)(CalendarComboState.MonthPopupDisplayed | CalendarComboState.ActiveDayIsLastVisibleDayInMonth), (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.SameDayInPreviousMonthKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.SameDayInPreviousMonth, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.SameDayInNextMonthKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.SameDayInNextMonth, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.FirstVisibleDayKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.FirstVisibleDay, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.LastVisibleDayKeepSelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.LastVisibleDay, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),

					new ActionStateMapping(CalendarComboAction.CloseUp, 0L, (long)CalendarComboState.DroppedDown),
					new ActionStateMapping(CalendarComboAction.PreviousControl, (long)(CalendarComboState.MonthPopupDisplayed | CalendarComboState.DroppedDown), 0L),
					new ActionStateMapping(CalendarComboAction.NextControl, (long)(CalendarComboState.MonthPopupDisplayed | CalendarComboState.DroppedDown), 0L),

					new ActionStateMapping(CalendarComboAction.ToggleDaySelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.ActiveDay | CalendarComboState.VisibleMonths | CalendarComboState.DroppedDown)),
					new ActionStateMapping(CalendarComboAction.CloseMonthPopup, 0L, (long)CalendarComboState.MonthPopupDisplayed),
					new ActionStateMapping(CalendarComboAction.CancelCloseUp, (long)CalendarComboState.MonthPopupDisplayed, (long)CalendarComboState.DroppedDown),

					new ActionStateMapping(CalendarComboAction.SpinUp, (long)CalendarComboState.DroppedDown, 0L),
					new ActionStateMapping(CalendarComboAction.SpinDown, (long)CalendarComboState.DroppedDown, 0L),

					new ActionStateMapping(CalendarComboAction.ToggleDropDown, 0L, 0L),
					new ActionStateMapping(CalendarComboAction.ToggleDropDown, 0L, 0L),

					new ActionStateMapping(CalendarComboAction.ToggleDaySelection, (long)(CalendarComboState.MonthPopupDisplayed | CalendarComboState.AutoCloseUp), (long)CalendarComboState.DroppedDown),
					new ActionStateMapping(CalendarComboAction.ToggleDaySelection, (long)CalendarComboState.MonthPopupDisplayed, (long)(CalendarComboState.DroppedDown | CalendarComboState.AutoCloseUp)),

					new ActionStateMapping(CalendarComboAction.UpdateValue, (long)CalendarComboState.DroppedDown, 0L),

					new ActionStateMapping(CalendarComboAction.ToggleDropDown, 0L, 0L),
				};

			// A new collection is built from a fresh array on each call; nothing is cached by this
			// method.
			return new ActionStateMappingsCollection(arr);
		}
		#endregion // CreateActionStateMappingsCollection

		#region Enumerator
		/// <summary>
		/// Provides an interface to enable enumeration of a collection of key action mappings.
		/// </summary>
		public class KeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			#region Constructors
			/// <summary>
			/// Initializes a new instance of a key action mapping enumerator.
			/// </summary>
			/// <param name="mappings">Enumerates typed values from this collection.</param>
			public KeyActionMappingEnumerator(KeyActionMappings mappings): 
				base(mappings)
			{
			}
			#endregion //Constructors

			#region Current
			/// <summary>
			/// Type specific member overriding the base enumerator Current to allow type safe retrieval of current items.
			/// </summary>
			public KeyActionMapping Current
			{
				// Hides the untyped base Current with a typed getter. The cast throws
				// InvalidCastException if the underlying item is not a KeyActionMapping.
				get { return (KeyActionMapping)base.Current; }
			}
			#endregion // Current
		}
		#endregion Enumerator
	}
}
