/*
 * Supplies the masked editor's default keyboard table and a matching table of the states that each
 * edit action goes with. LoadDefaultMappings builds a fixed array of key-to-action rows and
 * appends them to the collection in listing order. Each row pairs a key and a MaskedEditAction
 * with two MaskedEditState values and two SpecialKeys values. CreateActionStateMappingsCollection
 * builds a separate array that pairs actions with two state values cast to long, and most of those
 * pairs repeat the state columns of the key rows. The indexer and CopyTo give
 * KeyActionMapping-typed access over the storage held by the base collection.
 */
using System;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinMaskedEdit
{
    #region KeyActionMappings

    /// <summary>
    /// A collection class used to store <see cref="KeyActionMapping"/> objects.
    /// </summary>
    [Serializable()]
    public class KeyActionMappings : KeyActionMappingsBase
    {
        #region Constructor

        /// <summary>
        /// Initalizes a new instance of the <see cref="KeyActionMappings"/> class.
        /// </summary>
        public KeyActionMappings()
            : base(10)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Fills the collection with the built-in key table. A key may appear in several rows, and
        /// the modifier slots tell those rows apart. For example, Right maps to NextCharacter with
        /// Ctrl in the first SpecialKeys slot, and to NextSection and AfterLastCharacter with Ctrl
        /// in the second slot. The state slots then split those two Ctrl rows: NextSection lists
        /// LastSection and Character, while AfterLastCharacter lists None and LastSection.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Columns are key, action, first state, second state, first modifier set and second
            // modifier set. States can be combined with bitwise OR, as the second Backspace row
            // does with FirstCharacter | Selected; that row and the first Backspace row share key
            // and action but put Selected in opposite slots. Tab has two groups of three rows. One
            // group has Shift in the first modifier slot (NextSection, SetPivot, SelectSection),
            // and the other has Shift in the second slot (PrevSection, SetPivot, SelectSection).
            // Insert appears three times: ToggleInsertionMode with ShiftCtrl first, Copy with
            // Shift first and Ctrl second, and Paste with those two reversed.
            KeyActionMapping[] Maps = new KeyActionMapping[] {
                new KeyActionMapping( Keys.Right,   MaskedEditAction.NextCharacter,     MaskedEditState.None,       MaskedEditState.Character,              SpecialKeys.Ctrl,               SpecialKeys.None),
                new KeyActionMapping( Keys.Right,   MaskedEditAction.NextSection,       MaskedEditState.LastSection,MaskedEditState.Character,              SpecialKeys.None,               SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Right,   MaskedEditAction.AfterLastCharacter,MaskedEditState.None,       MaskedEditState.LastSection,            SpecialKeys.None,               SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Right,   MaskedEditAction.SetPivot,          MaskedEditState.UnInitialized,MaskedEditState.None,                 SpecialKeys.Shift,              SpecialKeys.None),

                new KeyActionMapping( Keys.Left,    MaskedEditAction.PrevCharacter,     MaskedEditState.FirstCharacter,     MaskedEditState.None,               SpecialKeys.Ctrl,               SpecialKeys.None),
                new KeyActionMapping( Keys.Left,    MaskedEditAction.PrevSection,       MaskedEditState.FirstSection,       MaskedEditState.None,               SpecialKeys.None,               SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Left,    MaskedEditAction.FirstCharacter,    MaskedEditState.FirstCharacter,     MaskedEditState.FirstSection,       SpecialKeys.None,               SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Left,    MaskedEditAction.SetPivot,          MaskedEditState.UnInitialized,MaskedEditState.None,                 SpecialKeys.Shift,              SpecialKeys.None),
            
                new KeyActionMapping( Keys.Home,    MaskedEditAction.FirstCharacter,    MaskedEditState.FirstCharacter,     MaskedEditState.None,               SpecialKeys.None,               SpecialKeys.None),
                new KeyActionMapping( Keys.Home,    MaskedEditAction.SetPivot,          MaskedEditState.UnInitialized,MaskedEditState.None,                 SpecialKeys.Shift,              SpecialKeys.None),

                new KeyActionMapping( Keys.End,     MaskedEditAction.AfterLastCharacter,MaskedEditState.AfterLastCharacter, MaskedEditState.None,           SpecialKeys.None,               SpecialKeys.None),
                new KeyActionMapping( Keys.End,     MaskedEditAction.SetPivot,          MaskedEditState.UnInitialized,MaskedEditState.None,                 SpecialKeys.Shift,              SpecialKeys.None),

                new KeyActionMapping( Keys.Tab,     MaskedEditAction.NextSection,       MaskedEditState.LastSection,MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.None),
                new KeyActionMapping( Keys.Tab,     MaskedEditAction.SetPivot,          MaskedEditState.LastSection,MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.None),
                new KeyActionMapping( Keys.Tab,     MaskedEditAction.SelectSection,     MaskedEditState.LastSection,MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.None),

                new KeyActionMapping( Keys.Tab,     MaskedEditAction.PrevSection,       MaskedEditState.FirstSection, MaskedEditState.None,                 SpecialKeys.None,               SpecialKeys.Shift),
                new KeyActionMapping( Keys.Tab,     MaskedEditAction.SetPivot,          MaskedEditState.FirstSection, MaskedEditState.None,                 SpecialKeys.None,               SpecialKeys.Shift),
                new KeyActionMapping( Keys.Tab,     MaskedEditAction.SelectSection,     MaskedEditState.FirstSection, MaskedEditState.None,                 SpecialKeys.None,               SpecialKeys.Shift),

                new KeyActionMapping( Keys.Delete,  MaskedEditAction.Delete,            MaskedEditState.None,       MaskedEditState.Selected,               SpecialKeys.Shift,              SpecialKeys.None),
                new KeyActionMapping( Keys.Delete,  MaskedEditAction.Delete,MaskedEditState.Selected,MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.None),
                new KeyActionMapping( Keys.Delete,  MaskedEditAction.Backspace,         MaskedEditState.Selected,   MaskedEditState.None,                   SpecialKeys.Ctrl,               SpecialKeys.Shift),
                new KeyActionMapping( Keys.Delete,  MaskedEditAction.AfterLastCharacter,MaskedEditState.Selected,   MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Delete,  MaskedEditAction.Delete,MaskedEditState.Selected,MaskedEditState.Character,              SpecialKeys.Shift,              SpecialKeys.Ctrl),
            
                new KeyActionMapping( Keys.Back,    MaskedEditAction.Backspace,MaskedEditState.None,MaskedEditState.Selected,                       SpecialKeys.None,              SpecialKeys.None),
                new KeyActionMapping( Keys.Back,    MaskedEditAction.Backspace,MaskedEditState.FirstCharacter | MaskedEditState.Selected, MaskedEditState.None,SpecialKeys.None,               SpecialKeys.None),

                new KeyActionMapping( Keys.C,       MaskedEditAction.Copy,              MaskedEditState.None,MaskedEditState.Selected,                      SpecialKeys.None,              SpecialKeys.Ctrl),        
                new KeyActionMapping( Keys.X,       MaskedEditAction.Cut,               MaskedEditState.None,MaskedEditState.Selected,                      SpecialKeys.None,              SpecialKeys.Ctrl),        
                new KeyActionMapping( Keys.V,       MaskedEditAction.Paste,MaskedEditState.None,MaskedEditState.None,                               SpecialKeys.None,              SpecialKeys.Ctrl),                        

                new KeyActionMapping( Keys.Insert,  MaskedEditAction.ToggleInsertionMode,        MaskedEditState.None,       MaskedEditState.None,           SpecialKeys.ShiftCtrl,          SpecialKeys.None),
                new KeyActionMapping( Keys.Up,      MaskedEditAction.UpKeyAction,                MaskedEditState.UnInitialized,MaskedEditState.None,             SpecialKeys.None,               SpecialKeys.None),
                new KeyActionMapping( Keys.Down,    MaskedEditAction.DownKeyAction,              MaskedEditState.UnInitialized,MaskedEditState.None,             SpecialKeys.None,               SpecialKeys.None),

                new KeyActionMapping( Keys.Insert,  MaskedEditAction.Copy,              MaskedEditState.UnInitialized,MaskedEditState.Selected,         SpecialKeys.Shift,              SpecialKeys.Ctrl),
                new KeyActionMapping( Keys.Insert,  MaskedEditAction.Paste,             MaskedEditState.UnInitialized,MaskedEditState.None,             SpecialKeys.Ctrl,               SpecialKeys.Shift),

                new KeyActionMapping( Keys.Delete,  MaskedEditAction.Cut,               MaskedEditState.UnInitialized,MaskedEditState.Selected,         SpecialKeys.Ctrl,               SpecialKeys.Shift),
            
            };

            // Appends all 34 rows through Add in array order. Among rows that share a key, their
            // order in the collection is therefore the order listed above; for example, the
            // Shift-first Tab group stays NextSection, SetPivot, SelectSection. Reordering rows in
            // the array changes that sequence.
            for (int i = 0; i < Maps.Length; i++)
                this.Add(Maps[i]);
        }


        #region Indexer. 

        /// <summary>
        /// Returns the <see cref="KeyActionMapping"/> at the specified index
        /// </summary>
        public new KeyActionMapping this[int index]
        {
            // Hides the base indexer with one typed as KeyActionMapping, so callers get mappings
            // back without casting themselves.
            get
            {
                // Reads through the base GetItem and casts the result. An item of another type
                // would make this cast throw InvalidCastException, while a null item comes back as
                // null.
                return (KeyActionMapping)this.GetItem(index);
            }

            // Writes go directly to the List storage, not through a helper that pairs with
            // GetItem. Because the value is typed KeyActionMapping, only mappings (or null) can be
            // assigned through this indexer.
            set { List[index] = value; }
        }

        #endregion Indexer

        /// <summary>
        /// Copies the elements of the <see cref="KeyActionMappingsBase"/> to an array, 
        /// starting at a particular array index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional array that is the destination of the elements copied
        /// from <see cref="KeyActionMappingsBase"/>. The array must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex">
        /// The zero-based index in <i>array</i> at which copying begins.
        /// </param>
        public void CopyTo(KeyActionMapping[] array, int arrayIndex)
        {
            // Forwards to the base CopyTo without checking anything here. Typing the array as
            // KeyActionMapping[] lets the compiler reject arrays of other element types at call
            // sites that use this overload.
            base.CopyTo(array, arrayIndex);
        }

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Creates the collection that maps each action to its required and disallowed states.
        /// </summary>
        /// <returns>A new collection of action state mappings.</returns>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Each entry pairs an action with two state values widened to long. For instance,
            // NextCharacter with None and Character repeats the states of the plain Right row. An
            // action can appear more than once with different pairs. Backspace appears three
            // times: Selected/None, None/Selected, and Selected|FirstCharacter/None. SetPivot
            // appears twice with UnInitialized/None and once with FirstSection/None. In the third
            // Backspace entry, the OR inside the cast combines the flags before widening, so it
            // yields the same bits as the key row's FirstCharacter | Selected.
            ActionStateMapping[] maps = new ActionStateMapping[] {  
                    new ActionStateMapping(MaskedEditAction.NextCharacter,				(long)MaskedEditState.None,	(long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.NextSection,				(long)MaskedEditState.LastSection,  (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter,			(long)MaskedEditState.None,           (long)MaskedEditState.LastSection),
                    new ActionStateMapping(MaskedEditAction.SetPivot,					(long)MaskedEditState.UnInitialized,			(long)MaskedEditState.None),

                    new ActionStateMapping(MaskedEditAction.PrevCharacter,				(long)MaskedEditState.FirstCharacter,(long)MaskedEditState.None),
                    new ActionStateMapping(MaskedEditAction.PrevSection,				(long)MaskedEditState.FirstSection, (long)MaskedEditState.None),
                    new ActionStateMapping(MaskedEditAction.FirstCharacter,				(long)MaskedEditState.FirstCharacter, (long)MaskedEditState.FirstSection),
                    new ActionStateMapping(MaskedEditAction.SetPivot,					(long)MaskedEditState.UnInitialized,		(long)MaskedEditState.None),
            
                    new ActionStateMapping(MaskedEditAction.FirstCharacter,				(long)MaskedEditState.FirstCharacter,        (long)MaskedEditState.None),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter,			(long)MaskedEditState.AfterLastCharacter,   (long)MaskedEditState.None),

                    new ActionStateMapping(MaskedEditAction.SelectSection,              (long)MaskedEditState.LastSection, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.SetPivot,                   (long)MaskedEditState.FirstSection, (long)MaskedEditState.None),
                    new ActionStateMapping(MaskedEditAction.SelectSection,              (long)MaskedEditState.FirstSection, (long)MaskedEditState.None),
            
                    new ActionStateMapping(MaskedEditAction.Delete,						(long)MaskedEditState.None, (long)MaskedEditState.Selected ),
                    new ActionStateMapping(MaskedEditAction.Delete,						(long)MaskedEditState.Selected, (long)MaskedEditState.Character ),
                    new ActionStateMapping(MaskedEditAction.Backspace,					(long)MaskedEditState.Selected, (long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter,			(long)MaskedEditState.Selected, (long)MaskedEditState.Character ),
                    new ActionStateMapping(MaskedEditAction.Backspace,					(long)MaskedEditState.None, (long)MaskedEditState.Selected),
                    new ActionStateMapping(MaskedEditAction.Backspace,					(long)(MaskedEditState.Selected| MaskedEditState.FirstCharacter), (long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.Copy,						(long)MaskedEditState.None, (long)MaskedEditState.Selected ),
                    new ActionStateMapping(MaskedEditAction.Cut,            (long)MaskedEditState.None, (long)MaskedEditState.Selected ),
                    new ActionStateMapping(MaskedEditAction.Paste,						(long)MaskedEditState.None,	(long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.ToggleInsertionMode,		(long)MaskedEditState.None, (long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.UpKeyAction,				(long)MaskedEditState.UnInitialized, (long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.DownKeyAction,				(long)MaskedEditState.UnInitialized, (long)MaskedEditState.None ),
                    new ActionStateMapping(MaskedEditAction.Copy,						(long)MaskedEditState.UnInitialized, (long)  (MaskedEditState.Selected)  ),
                    new ActionStateMapping(MaskedEditAction.Paste,						(long)MaskedEditState.UnInitialized, (long)MaskedEditState.None  ),
                    new ActionStateMapping(MaskedEditAction.Cut,						(long)MaskedEditState.UnInitialized, (long)MaskedEditState.Selected ),

            };

            // Builds a new array and a new collection on every call, so each caller receives its
            // own instance, with new ActionStateMapping objects inside.
            return new ActionStateMappingsCollection(maps);
        }

        #endregion CreateActionStateMappingsCollection
    }

    #endregion KeyActionMappings
}
