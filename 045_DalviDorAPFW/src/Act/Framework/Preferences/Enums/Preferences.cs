/*
 * Two enums whose members have explicit integer values counting up from zero.
 */
namespace Act.Framework.Preferences.Enums
{
    public enum EmailHistoryReceiveFormatOptions
    {
        SubjectOnly = 0,
        SubjectAndMessage = 1,
        AttachContact = 2
    }

    public enum EmailHistoryReceiveContactType {
        From = 0,
        FromTo = 1,
        FromCC = 2,
        /// <summary>
        /// Last member, so values here run from 0 to 3.
        /// </summary>
        AllContacts = 3		
    }	
}
