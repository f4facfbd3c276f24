/*
 * Defines the default keyboard shortcuts for the single-month view and the state rules that decide
 * when each of its actions may run. LoadDefaultMappings builds a fixed array of KeyActionMapping
 * entries and adds them to this collection in order. Each entry pairs a key and an action with two
 * state sets and two modifier-key sets. CreateActionStateMappingsCollection builds a matching
 * action-to-state table that carries the same state sets per action. The typed indexer and
 * GetEnumerator call the base VerifyMappingsAreLoaded before touching the list, and
 * KeyActionMappingEnumerator casts the base enumerator's items to KeyActionMapping.
 */
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// A collection of action mappings
    /// </summary>
    public class KeyActionMappings : KeyActionMappingsBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="KeyActionMappings"/>
        /// </summary>
        public KeyActionMappings()
            : base(75)
        {
        }

        #endregion //Constructor

        #region LoadDefaultMappings

        /// <summary>
        /// Loads the default mappings.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // The argument order can be read from the Tab pair. Tab excludes Alt and Shift in the
            // fifth argument and requires nothing in the sixth. Shift+Tab excludes only Alt and
            // requires Shift. So the third and fourth arguments are the states that must be off
            // and on, and the fifth and sixth are the modifiers that must be up and down. Likewise
            // Escape requires ActivityInEditMode, while the arrow keys exclude it, so arrow
            // navigation is ignored while an activity is being edited.
            KeyActionMapping[] mappings = new KeyActionMapping[]
                {
                    
                    // Arrow Keys
                    //
                    // Primary Day Surface activities
                    new KeyActionMapping(Keys.Right,
                         UltraMonthViewSingleAction.NextDay,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

                    new KeyActionMapping(Keys.Left,
                         UltraMonthViewSingleAction.PreviousDay,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

                    new KeyActionMapping(Keys.Up,
                         UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

                    new KeyActionMapping(Keys.Down,
                         UltraMonthViewSingleAction.SameDayOfWeekInNextWeek,
							UltraMonthViewSingleState.ActivityInEditMode,
                            UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

					// Day Surface activities with other constraints
					new KeyActionMapping(Keys.Home,
						 UltraMonthViewSingleAction.FirstDayInWeek,
							UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.DayFirstInWeek,
							UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

					new KeyActionMapping(Keys.End,
						 UltraMonthViewSingleAction.LastDayInWeek,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day,
                            SpecialKeys.Alt,
                            0),

					
					// Tab
					//
					// Tab -- go to the next activity.
					//
					new KeyActionMapping(Keys.Tab,
						 UltraMonthViewSingleAction.NextActivityByTab,
							UltraMonthViewSingleState.None,
							UltraMonthViewSingleState.Day,
							SpecialKeys.Alt | SpecialKeys.Shift,
							0),

					// Shift+Tab -- go to the previous activity.
					//
					new KeyActionMapping(Keys.Tab,
						 UltraMonthViewSingleAction.PreviousActivityByTab,
							UltraMonthViewSingleState.None,
							UltraMonthViewSingleState.Day,
							SpecialKeys.Alt,
							SpecialKeys.Shift),


					// SPACE
					//
					new KeyActionMapping(Keys.Space,
						 UltraMonthViewSingleAction.ToggleDaySelection,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day,
							SpecialKeys.Alt | SpecialKeys.Shift,
							SpecialKeys.Ctrl),


					// F2
					//
					new KeyActionMapping(Keys.F2,
						 UltraMonthViewSingleAction.EnterEditMode,
							UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.ActivityIsLocked,
							UltraMonthViewSingleState.Day,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0),


					// ESC
					//
					new KeyActionMapping(Keys.Escape,
						 UltraMonthViewSingleAction.ExitEditModeAndCancelChanges,
							UltraMonthViewSingleState.None,
							UltraMonthViewSingleState.ActivityInEditMode,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0),


					// ENTER
					//
					new KeyActionMapping(Keys.Return,
						 UltraMonthViewSingleAction.DisplayAppointmentDialog,
							UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay,
							UltraMonthViewSingleState.PivotItemIsActivity | UltraMonthViewSingleState.SelectedAppointments | UltraMonthViewSingleState.AutoAppointmentDialogEnabled,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0),

					new KeyActionMapping(Keys.Return,
						 UltraMonthViewSingleAction.ExitEditModeAndSaveChanges,
							UltraMonthViewSingleState.None,
							UltraMonthViewSingleState.ActivityInEditMode,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0),

					new KeyActionMapping(Keys.Return,
						 UltraMonthViewSingleAction.AddNewAppointment,
							UltraMonthViewSingleState.ActivityInEditMode,
							UltraMonthViewSingleState.Day | UltraMonthViewSingleState.NoSelectedActivities,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0),

					// DELETE
					//
					new KeyActionMapping(Keys.Delete,
						 UltraMonthViewSingleAction.RemoveSelectedActivities,
							UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay,
							UltraMonthViewSingleState.PivotItemIsActivity,
							SpecialKeys.Alt | SpecialKeys.Ctrl | SpecialKeys.Shift,
							0)
				};

            // Entries go in array order, so the collection keeps the order written above,
            // including the three Return entries in sequence.
            for (int i = 0; i < mappings.Length; i++)
            {
                // Each mapping goes through the base Add, the same path any mapping added by
                // callers would take.
                this.Add(mappings[i]);
            }
        }

        #endregion //LoadDefaultMappings

        #region this (indexer)

        /// <summary>
        /// The KeyActionMapping accessor.
        /// </summary>
        public KeyActionMapping this[int index]
        {
            // Typed read access over the base list.
            get
            {
                // The base check runs before the lookup, so the index refers to the list as it
                // stands after that check.
                this.VerifyMappingsAreLoaded();
                // GetItem returns an untyped item. The cast throws InvalidCastException if a
                // non-KeyActionMapping object was placed in the list.
                return (KeyActionMapping)this.GetItem(index);
            }
            // Typed write access that replaces the entry at the given position rather than
            // inserting a new one.
            set
            {
                // The check runs first, so a replacement targets the list as it stands after that
                // check, not one that changes afterward.
                this.VerifyMappingsAreLoaded();
                // Writes through the base List directly, replacing the entry without going through
                // Add.
                this.List[index] = value;
            }
        }
        #endregion //this (indexer)

        #region GetEnumerator

        /// <summary>
        /// Returns an enumerator for the collection.
        /// </summary>
        /// <returns>Return an enumerator that allows enumerating the items in this collection.</returns>
        public new KeyActionMappingEnumerator GetEnumerator()
        {
            // Declared with new, so foreach over a variable typed as KeyActionMappings binds to
            // this typed enumerator. A variable typed as the base class still gets the base
            // enumerator.
            this.VerifyMappingsAreLoaded();
            // The enumerator is built over this collection itself, so it walks the live list after
            // the check above.
            return new KeyActionMappingEnumerator(this);
        }

        #endregion //GetEnumerator

        #region CopyTo

        /// <summary>
        /// The method that copies one collection into another.
        /// </summary>
        /// <param name="array">The array into which the collection will be copied.</param>
        /// <param name="index">The requested starting index.</param>
        public void CopyTo(KeyActionMapping[] array, int index)
        {
            // Gives a KeyActionMapping[]-typed signature and forwards unchanged to the base copy,
            // with the same index semantics.
            base.CopyTo(array, index);
        }

        #endregion // CopyTo

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Returns a collection of ActionStateMappings
        /// (i.e.: the mappings that map an action to a state).
        /// </summary>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Each entry is action, states that must be off, then states that must be on, all as
            // long bit masks. Currently every action here carries the same two state sets as its
            // key mapping above, so changing a rule in one table means changing it in the other to
            // keep them consistent. Combining flags before or after the cast gives the same bits.
            // For example, DisplayAppointmentDialog casts each flag to long and then ORs them,
            // which equals casting their OR. ScrollUpByLargeChange and ScrollDownByLargeChange
            // appear here although no default key maps to them, so their state rules exist even
            // without a default shortcut.
            KeyActionMappingsBase.ActionStateMapping[] actionStateMappings = new KeyActionMappingsBase.ActionStateMapping[]
										{
											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.NextDay,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.PreviousDay,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.SameDayOfWeekInNextWeek,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.FirstDayInWeek,
												(long)(UltraMonthViewSingleState.DayFirstInWeek | UltraMonthViewSingleState.ActivityInEditMode),	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.LastDayInWeek,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.ScrollUpByLargeChange,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.ScrollDownByLargeChange,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.NextActivityByTab,
												(long)UltraMonthViewSingleState.None,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.PreviousActivityByTab,
												(long)UltraMonthViewSingleState.None,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.ToggleDaySelection,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.EnterEditMode,
												(long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.ActivityIsLocked),	
												((long)UltraMonthViewSingleState.Day)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.ExitEditModeAndCancelChanges,
												(long)UltraMonthViewSingleState.None,	
												((long)UltraMonthViewSingleState.ActivityInEditMode)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.DisplayAppointmentDialog,
												(long)(UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay),	
												((long)UltraMonthViewSingleState.PivotItemIsActivity | (long)UltraMonthViewSingleState.SelectedAppointments | (long)UltraMonthViewSingleState.AutoAppointmentDialogEnabled)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.ExitEditModeAndSaveChanges,
												(long)UltraMonthViewSingleState.None,	
												((long)UltraMonthViewSingleState.ActivityInEditMode)),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.AddNewAppointment,
												(long)UltraMonthViewSingleState.ActivityInEditMode,	
												((long)(UltraMonthViewSingleState.Day | UltraMonthViewSingleState.NoSelectedActivities))),

											new KeyActionMappingsBase.ActionStateMapping(
												UltraMonthViewSingleAction.RemoveSelectedActivities,
												(long) (UltraMonthViewSingleState.ActivityInEditMode | UltraMonthViewSingleState.PivotItemIsDay),	
												((long)UltraMonthViewSingleState.PivotItemIsActivity)),
										};
        
            // A fresh ActionStateMappingsCollection is built from the array on every call.
            return new ActionStateMappingsCollection(actionStateMappings);
        }

        #endregion // CreateActionStateMappingsCollection

        #region KeyActionMapping enumeration class

        /// <summary>
        /// Enumerates the items in a KeyActionMappings collection.
        /// </summary>
        public class KeyActionMappingEnumerator : DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Initializes a new <see cref="KeyActionMappingEnumerator"/>
            /// </summary>
            /// <param name="mappings">The collection to enumerate.</param>
            public KeyActionMappingEnumerator(KeyActionMappings mappings)
                :
            base(mappings)
            {
            }

            /// <summary>
            /// Returns the current mapping.
            /// </summary>
            public KeyActionMapping Current
            {
                // Hides the untyped base Current with a typed one, so foreach loops see
                // KeyActionMapping items directly.
                get
                {
                    // Casts whatever the base enumerator currently points at. A foreign item in
                    // the list would make this cast throw.
                    return (KeyActionMapping)base.Current;
                }
            }
        }

        #endregion // KeyActionMapping enumeration class	
    }
}
