namespace App.State
{
    /// <summary>
    /// What the log-on worker hands to its completion: Ready marks a failed log-on and Label holds its message;
    /// otherwise Note holds the server's (still encrypted) reply.
    /// </summary>
    public class StateHolder
    {
        private bool ready;

        private string label;

        private string note;

        public bool GetReady()
        {
            return ready;
        }

        public void SetReady(bool value)
        {
            ready = value;
        }

        public string GetLabel()
        {
            return label;
        }

        public void SetLabel(string value)
        {
            label = value;
        }

        public string GetNote()
        {
            return note;
        }

        public void SetNote(string value)
        {
            note = value;
        }
    }
}
