namespace ScratchPad
{
    /// <summary>
    /// Sends the scratch-pad text to the CRM as a record of each kind. True when it was handed on; false when it
    /// could not be sent.
    /// </summary>
    public interface IACTConnect
    {
        bool ProcessHistory(string text);
        bool ProcessNote(string text);
        bool ProcessCall(string text);
        bool ProcessMeeting(string text);
        bool ProcessTodo(string text);
    }
}
