using System.ComponentModel;
using ScratchPad.Common.Persistence;

namespace ScratchPad.Common.ViewModel
{
    /// <summary>
    /// The scratch pad behind the window: its text, read from the persistence service when made and kept there by
    /// Save, and sent to the CRM as a history, note, call, meeting or to-do.
    /// </summary>
    public class ScratchPadViewModel : INotifyPropertyChanged
    {
        private readonly IPersistenceService persistence;
        private readonly IACTConnect actConnect;
        private string text;

        public ScratchPadViewModel(IPersistenceService persistence, IACTConnect actConnect)
        {
            this.persistence = persistence;
            this.actConnect = actConnect;
            text = persistence.Load();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
                }
            }
        }

        /// <summary>Whether the window offers the connection settings; an edition with settings says so.</summary>
        public virtual bool AllowConfiguration
        {
            get { return false; }
        }

        public void Save()
        {
            persistence.Save(Text);
        }

        public bool SendHistory() => actConnect.ProcessHistory(Text);
        public bool SendNote() => actConnect.ProcessNote(Text);
        public bool SendCall() => actConnect.ProcessCall(Text);
        public bool SendMeeting() => actConnect.ProcessMeeting(Text);
        public bool SendTodo() => actConnect.ProcessTodo(Text);
    }
}
