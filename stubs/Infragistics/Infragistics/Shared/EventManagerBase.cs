// Stand-in for the Infragistics.Shared event manager base: per event id, whether it is enabled and how deep it is in progress.
namespace Infragistics.Shared
{
    public abstract class EventManagerBase
    {
        private readonly bool[] disabled;
        private readonly int[] inProgress;

        protected EventManagerBase(int eventCount)
        {
            this.disabled = new bool[eventCount];
            this.inProgress = new int[eventCount];
            this.AllEventsEnabled = true;
        }

        /// <summary>False suspends every event, whatever each one's own setting.</summary>
        public bool AllEventsEnabled { get; set; }

        protected bool IsEnabled(int eventId)
        {
            return this.AllEventsEnabled && !this.disabled[eventId];
        }

        /// <summary>True when every event of the group is enabled.</summary>
        protected bool IsEnabled(int[] eventIds)
        {
            foreach (int id in eventIds)
                if (!this.IsEnabled(id))
                    return false;
            return true;
        }

        protected void SetEnabled(int eventId, bool enabled)
        {
            this.disabled[eventId] = !enabled;
        }

        protected void SetEnabled(int[] eventIds, bool enabled)
        {
            foreach (int id in eventIds)
                this.SetEnabled(id, enabled);
        }

        protected bool InProgress(int eventId)
        {
            return this.inProgress[eventId] > 0;
        }

        protected void IncrementInProgress(int eventId)
        {
            this.inProgress[eventId]++;
        }

        protected void DecrementInProgress(int eventId)
        {
            if (this.inProgress[eventId] > 0)
                this.inProgress[eventId]--;
        }
    }
}
