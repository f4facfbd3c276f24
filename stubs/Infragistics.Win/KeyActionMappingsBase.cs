// Stand-in for the Infragistics.Win key action mappings: the key mappings of a control and the states each action needs.
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public abstract class KeyActionMappingsBase : SubObjectsCollectionBase
    {
        private readonly int initialCapacity;
        private ActionStateMappingsCollection actionStateMappings;
        private bool loaded;

        protected KeyActionMappingsBase(int initialCapacity)
        {
            this.initialCapacity = initialCapacity;
        }

        protected override int InitialCapacity { get { return this.initialCapacity; } }

        public override bool IsReadOnly { get { return false; } }

        /// <summary>Adds the control's default mappings; run once, before the first lookup.</summary>
        public abstract void LoadDefaultMappings();

        protected abstract ActionStateMappingsCollection CreateActionStateMappingsCollection();

        protected override ArrayList List
        {
            get
            {
                ArrayList list = base.List;
                if (!this.loaded)
                {
                    this.loaded = true;
                    this.LoadDefaultMappings();
                }
                return list;
            }
        }

        /// <summary>Loads the default mappings if they are not loaded yet.</summary>
        protected void VerifyMappingsAreLoaded()
        {
            ArrayList list = this.List;
        }

        public int Add(KeyActionMappingBase mapping)
        {
            return this.InternalAdd(mapping);
        }

        /// <summary>The mappings of the key that apply in the state with the modifier keys, in the order they were added.</summary>
        public KeyActionMappingBase[] GetActionMappings(Keys keyCode, long currentState, SpecialKeys specialKeys)
        {
            ArrayList found = new ArrayList();
            foreach (KeyActionMappingBase mapping in this.List)
                if (mapping.Matches(keyCode, currentState, specialKeys))
                    found.Add(mapping);
            return (KeyActionMappingBase[])found.ToArray(typeof(KeyActionMappingBase));
        }

        /// <summary>True when the key, with the modifiers it carries, has a mapping in the state.</summary>
        public bool IsKeyMapped(Keys keyData, long currentState)
        {
            SpecialKeys specialKeys = SpecialKeys.None;
            if ((keyData & Keys.Shift) == Keys.Shift)
                specialKeys |= SpecialKeys.Shift;
            if ((keyData & Keys.Control) == Keys.Control)
                specialKeys |= SpecialKeys.Ctrl;
            if ((keyData & Keys.Alt) == Keys.Alt)
                specialKeys |= SpecialKeys.Alt;
            return this.GetActionMappings(keyData & Keys.KeyCode, currentState, specialKeys).Length > 0;
        }

        /// <summary>True when the action has no state mapping, or one of its state mappings holds in the state.</summary>
        public bool IsActionAllowed(Enum actionCode, long currentState)
        {
            if (this.actionStateMappings == null)
                this.actionStateMappings = this.CreateActionStateMappingsCollection();
            return this.actionStateMappings == null || this.actionStateMappings.IsActionAllowed(actionCode, currentState);
        }

        /// <summary>The states an action needs on and off.</summary>
        public class ActionStateMapping
        {
            public ActionStateMapping(Enum actionCode, long stateDisallowed, long stateRequired)
            {
                this.ActionCode = actionCode;
                this.StateDisallowed = stateDisallowed;
                this.StateRequired = stateRequired;
            }

            public Enum ActionCode { get; private set; }
            public long StateDisallowed { get; private set; }
            public long StateRequired { get; private set; }
        }

        public class ActionStateMappingsCollection
        {
            private readonly ActionStateMapping[] mappings;

            public ActionStateMappingsCollection(ActionStateMapping[] mappings)
            {
                this.mappings = mappings ?? new ActionStateMapping[0];
            }

            public bool IsActionAllowed(Enum actionCode, long currentState)
            {
                bool mapped = false;
                foreach (ActionStateMapping mapping in this.mappings)
                {
                    if (!object.Equals(mapping.ActionCode, actionCode))
                        continue;
                    mapped = true;
                    if ((currentState & mapping.StateRequired) == mapping.StateRequired && (currentState & mapping.StateDisallowed) == 0)
                        return true;
                }
                return !mapped;
            }
        }
    }
}
