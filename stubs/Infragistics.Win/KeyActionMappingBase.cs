// Stand-in for the Infragistics.Win key action mapping: a key, the action it runs, and the states and modifier keys that must be on or off.
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class KeyActionMappingBase
    {
        public KeyActionMappingBase(Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired,
            SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            this.KeyCode = keyCode;
            this.ActionCode = actionCode;
            this.StateDisallowed = stateDisallowed;
            this.StateRequired = stateRequired;
            this.SpecialKeysDisallowed = specialKeysDisallowed;
            this.SpecialKeysRequired = specialKeysRequired;
        }

        public Keys KeyCode { get; set; }
        public Enum ActionCode { get; set; }
        public long StateDisallowed { get; set; }
        public long StateRequired { get; set; }
        public SpecialKeys SpecialKeysDisallowed { get; set; }
        public SpecialKeys SpecialKeysRequired { get; set; }

        /// <summary>True for the key when every required state and modifier is on and every disallowed one is off.</summary>
        public bool Matches(Keys keyCode, long currentState, SpecialKeys specialKeys)
        {
            return this.KeyCode == keyCode
                && (currentState & this.StateRequired) == this.StateRequired
                && (currentState & this.StateDisallowed) == 0
                && (specialKeys & this.SpecialKeysRequired) == this.SpecialKeysRequired
                && (specialKeys & this.SpecialKeysDisallowed) == 0;
        }
    }
}
