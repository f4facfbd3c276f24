/*
 * Builds the default keyboard bindings for the multi-month view and gives typed access to them.
 * LoadDefaultMappings creates 30 KeyActionMapping entries and adds them in order. Each entry holds
 * a key, a MonthViewMultiAction, two MonthViewMultiState arguments and two SpecialKeys modifier
 * arguments. CreateActionStateMappingsCollection builds a matching table with one
 * ActionStateMapping per action, and each entry's state value mirrors the fourth argument of that
 * action's key mapping. The indexer and GetEnumerator call VerifyMappingsAreLoaded before touching
 * the list. The nested enumerator and the CopyTo overload only add KeyActionMapping-typed wrappers
 * over the base collection.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Represents a KeyActionMappingCollection object that can be used to contain
	/// UltraMonthViewMulti control's key action mappings. (An ordered collection of key-action mappings).
	/// To make changes to this list, set the <see cref="UltraMonthViewMultiBase.KeyActionMappings"/> property
	/// to an instance of this class.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="KeyActionMappings"/> class
		/// </summary>
		public KeyActionMappings() : base ( System.Enum.GetValues ( typeof ( MonthViewMultiAction ) ).Length ) { }

		/// <summary>
		/// Returns the key mappings for the specified key parameter.
		/// </summary>
		/// <param name="index">The index of the key.</param>
		public new KeyActionMapping this [int index]
		{
			get
			{
				// The load check runs before the read, so the indexer never reads the list without
				// going through VerifyMappingsAreLoaded first.
				VerifyMappingsAreLoaded ( );
				// GetItem returns an object, and the cast turns it into the typed result; an
				// element of any other type stored in the list would throw InvalidCastException
				// here.
				return (KeyActionMapping) GetItem ( index );
			}

			set
			{
				// The setter runs the same load check as the getter, so an assignment cannot
				// happen ahead of it.
				VerifyMappingsAreLoaded ( );
				// The setter writes straight into List, replacing the entry at that position
				// rather than adding one. The collection is ordered, so this keeps the entry's
				// place among other mappings for the same key.
				List [index] = value;
			}
		}

		#region LoadDefaultKeyActionMappings

		/// <summary>
		/// Loads the default key action mappings.
		/// </summary>
		public override void LoadDefaultMappings ( )
		{
			// Most keys appear in two or four entries that differ only in the two SpecialKeys
			// arguments, so the modifier combination picks the action. For example, Left maps to
			// PreviousDay with Ctrl|Shift in the fifth argument and 0 in the sixth, and to
			// PreviousDayKeepSelection with Shift in the fifth and Ctrl in the sixth. Home follows
			// the same pattern but adds two more entries: FirstDayOfMonth with Ctrl and Shift, and
			// FirstDayOfMonthKeepSelection with 0 and Ctrl|Shift.
			KeyActionMapping [] actionMappings = new KeyActionMapping []
				{
					// Left, right arrows navigate left and right
					//
					new KeyActionMapping ( Keys.Left, MonthViewMultiAction.PreviousDay, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.Right, MonthViewMultiAction.NextDay, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.Left, MonthViewMultiAction.PreviousDayKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.Right, MonthViewMultiAction.NextDayKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),

					// up, down arrows navigate up and down
					//
					new KeyActionMapping ( Keys.Up, MonthViewMultiAction.SameDayInPreviousWeek, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.Down, MonthViewMultiAction.SameDayInNextWeek, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.Up, MonthViewMultiAction.SameDayInPreviousWeekKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.Down, MonthViewMultiAction.SameDayInNextWeekKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),

					// Up and down with shift scroll the visible months
					//
					new KeyActionMapping ( Keys.Up, MonthViewMultiAction.ScrollPrevious, ( MonthViewMultiState ) 0, MonthViewMultiState.VisibleMonths, SpecialKeys.Alt, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.Down, MonthViewMultiAction.ScrollNext, ( MonthViewMultiState ) 0, MonthViewMultiState.VisibleMonths, SpecialKeys.Alt, SpecialKeys.Shift ),

					// Home and End keys
					//
					new KeyActionMapping ( Keys.Home, MonthViewMultiAction.FirstVisibleDayOfWeek, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.End, MonthViewMultiAction.LastVisibleDayOfWeek, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.Home, MonthViewMultiAction.FirstVisibleDayOfWeekKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.End, MonthViewMultiAction.LastVisibleDayOfWeekKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),

					new KeyActionMapping ( Keys.Home, MonthViewMultiAction.FirstDayOfMonth, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.End, MonthViewMultiAction.LastDayOfMonth, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.Home, MonthViewMultiAction.FirstDayOfMonthKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, 0, SpecialKeys.Ctrl | SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.End, MonthViewMultiAction.LastDayOfMonthKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, 0, SpecialKeys.Ctrl | SpecialKeys.Shift ),

					// PageUp and PageDown keys
					//
					new KeyActionMapping ( Keys.PageUp, MonthViewMultiAction.SameDayInPreviousMonth, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.PageDown, MonthViewMultiAction.SameDayInNextMonth, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl | SpecialKeys.Shift, 0 ),
					new KeyActionMapping ( Keys.PageUp, MonthViewMultiAction.SameDayInPreviousMonthKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.PageDown, MonthViewMultiAction.SameDayInNextMonthKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),

					new KeyActionMapping ( Keys.PageUp, MonthViewMultiAction.FirstVisibleDay, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.PageDown, MonthViewMultiAction.LastVisibleDay, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Ctrl, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.PageUp, MonthViewMultiAction.FirstVisibleDayKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, 0, SpecialKeys.Shift | SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.PageDown, MonthViewMultiAction.LastVisibleDayKeepSelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, 0, SpecialKeys.Shift | SpecialKeys.Ctrl ),

					// Tab and Shift+Tab
					//
					new KeyActionMapping ( Keys.Tab, MonthViewMultiAction.PreviousControl, ( MonthViewMultiState ) 0, ( MonthViewMultiState ) 0, SpecialKeys.Ctrl | SpecialKeys.Alt, SpecialKeys.Shift ),
					new KeyActionMapping ( Keys.Tab, MonthViewMultiAction.NextControl, ( MonthViewMultiState ) 0, ( MonthViewMultiState ) 0, SpecialKeys.All, 0 ),

					// Non navigation related keys
					// Space toggles the selection of the active day.
					//
					new KeyActionMapping ( Keys.Space, MonthViewMultiAction.ToggleDaySelection, ( MonthViewMultiState ) 0, MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths, SpecialKeys.Shift, SpecialKeys.Ctrl ),
					new KeyActionMapping ( Keys.Escape, MonthViewMultiAction.CloseMonthPopup, ( MonthViewMultiState ) 0, MonthViewMultiState.MonthPopupDisplayed, SpecialKeys.All, 0 ),
				};

			// Entries are added one by one in array order, so mappings that share a key keep the
			// sequence written above. Calling this on a list that already holds entries appends to
			// it without clearing it first.
			for ( int i = 0; i < actionMappings.Length; i++ )
				this.Add ( actionMappings[i] );
		} 

		/// <summary>
		/// Creates the action state mappings collection.
		/// </summary>
		/// <returns></returns>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection ( )
		{
			// The flag combinations are cast to long because ActionStateMapping takes its state
			// values as long. Combining ActiveDay with VisibleMonths gives the value that 26 of
			// the 30 actions use, matching the fourth argument they have in LoadDefaultMappings.
			long dayInVisibleMonths = (long) ( MonthViewMultiState.ActiveDay | MonthViewMultiState.VisibleMonths );
			// VisibleMonths alone is used only for ScrollPrevious and ScrollNext, the same way
			// their key mappings list only that flag.
			long visibleMonths = (long) MonthViewMultiState.VisibleMonths;
			// MonthPopupDisplayed is used only for CloseMonthPopup, mirroring the Escape mapping's
			// fourth argument.
			long monthPopupDisplayed = (long) MonthViewMultiState.MonthPopupDisplayed;

			// Each of the 30 actions bound in LoadDefaultMappings appears here exactly once,
			// grouped in the same order. Each entry has 0 as its second argument, and its third
			// argument repeats the fourth argument of that action's key mapping. PreviousControl
			// and NextControl get 0 for both, just as their Tab mappings carry no state flags.
			return new ActionStateMappingsCollection ( new ActionStateMapping []
				{
					new ActionStateMapping ( MonthViewMultiAction.PreviousDay, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.NextDay, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.PreviousDayKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.NextDayKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.SameDayInPreviousWeek, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInNextWeek, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInPreviousWeekKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInNextWeekKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.ScrollPrevious, 0, visibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.ScrollNext, 0, visibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.FirstVisibleDayOfWeek, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastVisibleDayOfWeek, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.FirstVisibleDayOfWeekKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastVisibleDayOfWeekKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.FirstDayOfMonth, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastDayOfMonth, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.FirstDayOfMonthKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastDayOfMonthKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.SameDayInPreviousMonth, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInNextMonth, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInPreviousMonthKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.SameDayInNextMonthKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.FirstVisibleDay, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastVisibleDay, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.FirstVisibleDayKeepSelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.LastVisibleDayKeepSelection, 0, dayInVisibleMonths ),

					new ActionStateMapping ( MonthViewMultiAction.PreviousControl, 0, 0 ),
					new ActionStateMapping ( MonthViewMultiAction.NextControl, 0, 0 ),

					new ActionStateMapping ( MonthViewMultiAction.ToggleDaySelection, 0, dayInVisibleMonths ),
					new ActionStateMapping ( MonthViewMultiAction.CloseMonthPopup, 0, monthPopupDisplayed )
				} );
		}

		#endregion // LoadDefaultKeyActionMappings

		#region KeyActionMappingEnumerator

		/// <summary>
		/// Enumerator used for KeyActionMappings collection.
		/// </summary>
		public class KeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="KeyActionMappingEnumerator"/> class.
			/// </summary>
			/// <param name="mappings">Key action mappings.</param>
			public KeyActionMappingEnumerator ( KeyActionMappings mappings ) : base ( mappings ) { }

			/// <summary>
			/// Returns current key action mapping to which the enumerator is pointing at.
			/// </summary>
			public KeyActionMapping Current
			{
				// This property hides the base enumerator's Current with a KeyActionMapping-typed
				// one. Callers that hold the enumerator by this type therefore get the typed value
				// without casting.
				get
				{
					// The value is read through the explicit IEnumerator.Current of the base
					// enumerator and then cast. Any element that is not a KeyActionMapping throws
					// InvalidCastException at this point.
					return (KeyActionMapping) ( (IEnumerator) this ).Current;
				}
			}
		}

		#endregion // KeyActionMappingEnumerator

		#region Base Class Overrides

		#region CopyTo

		#region CopyTo_KeyActionMappingsBaseArray

		/// <summary>
		/// <see cref="DisposableObjectCollectionBase.CopyTo(Array,int)"/>.
		/// </summary>
		/// <param name="array">Target array.</param>
		/// <param name="index">Index in the target array.</param>
		public void CopyTo( KeyActionMapping[] array, int index )
		{
			// The array is passed straight to the base CopyTo(Array,int), so this overload only
			// narrows the accepted parameter type to KeyActionMapping[]. The copying itself,
			// including its bounds checks, is done by the base method.
			base.CopyTo( array, index );
		}
		#endregion // CopyTo_KeyActionMappingsBaseArray

		#endregion // CopyTo

		#region GetEnumerator

		/// <summary>
		/// Returns enumerator object.
		/// </summary>
		/// <returns>Enumerator object</returns>
		public new KeyActionMappingEnumerator GetEnumerator ( )
		{
			// The load check runs before the enumerator is built. Because this method is declared
			// new, a foreach over a variable typed as KeyActionMappings binds to it and goes
			// through this check. A foreach over a base-typed variable binds to the base method
			// instead.
			VerifyMappingsAreLoaded ( );
			// A new enumerator is created over this collection on every call, so each loop gets
			// its own position in the list.
			return new KeyActionMappingEnumerator ( this );
		}

		#endregion // GetEnumerator

		#endregion // Base Class Overrides
	}
}
