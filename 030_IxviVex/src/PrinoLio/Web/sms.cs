/*
 * Gathers everything one text message needs into a single object: account, message and database
 * user identifiers, database and web-API access values, the contact it is sent to, country and
 * phone number, the message body and a send status. Each value lives in a private field behind a
 * plain property with no checks. A caller builds the object, sets the values it has and hands it
 * on; the class itself sends and stores nothing. Unlike Root, its constructor runs no
 * initialization, so every field keeps its type default until assigned.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PrinoLio.Web
{
    public class sms
    {
        /// <summary>
        /// The three identifiers are nullable Guids, so null marks a value that was never assigned.
        /// Code that requires an id must check HasValue before using it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Guid? _accountId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Guid? _messageId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Guid? _dbUserId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trialToken;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _dbName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _dbUsername;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actWebApiToken;

        /// <summary>
        /// Unlike the Guid identifiers above, the contact and history ids are strings. They accept
        /// any text without format checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _contactId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _contactName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _contactCompany;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _historyId;

        /// <summary>
        /// A nullable int, so an unset type stays null rather than becoming 0. This keeps a missing
        /// type apart from any type coded as 0; the same applies to _replyTypeId.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _sentTypeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _replyTypeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _countryName;

        /// <summary>
        /// The only non-nullable number in the class, so an unset country code reads as 0, not
        /// null. Readers cannot tell a code that was never assigned from an explicit 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _countryCode;

        /// <summary>
        /// Kept apart from _countryCode and never joined with it here. Any full international
        /// number has to be composed by the caller from the two values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phoneNumber;

        /// <summary>
        /// The message body is stored unchanged. No length limit, splitting or character-set
        /// handling happens in this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _message;

        /// <summary>
        /// A free-form string. Nothing here limits it to a fixed set of values or updates it by
        /// itself; it changes only when a caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sendStatus;

        public System.Guid? accountId
        {
            // As in Root, every accessor here is marked NoInlining, so each get and set stays a
            // separate call that appears in stack traces.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accountId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _accountId = value; }
        }

        public System.Guid? messageId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _messageId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _messageId = value; }
        }

        public System.Guid? dbUserId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dbUserId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dbUserId = value; }
        }

        public string trialToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialToken = value; }
        }

        public string dbName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dbName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dbName = value; }
        }

        public string dbUsername
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dbUsername; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dbUsername = value; }
        }

        public string actWebApiToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actWebApiToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actWebApiToken = value; }
        }

        public string contactId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contactId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _contactId = value; }
        }

        public string contactName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contactName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _contactName = value; }
        }

        public string contactCompany
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contactCompany; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _contactCompany = value; }
        }

        public string historyId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _historyId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _historyId = value; }
        }

        public int? sentTypeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sentTypeId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sentTypeId = value; }
        }

        public int? replyTypeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _replyTypeId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _replyTypeId = value; }
        }

        public string countryName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _countryName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _countryName = value; }
        }

        /// <summary>
        /// The setter takes any int, including negatives and 0, with no range check. A value that
        /// is not a real dialing code is stored as given.
        /// </summary>
        public int countryCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _countryCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _countryCode = value; }
        }

        public string phoneNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _phoneNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _phoneNumber = value; }
        }

        public string message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _message; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _message = value; }
        }

        public string sendStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sendStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sendStatus = value; }
        }

        /// <summary>
        /// The body is empty, so after construction every string and nullable field is null and
        /// countryCode is 0. Each value must be set explicitly before the object is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sms()
        {
        }
    }
}
