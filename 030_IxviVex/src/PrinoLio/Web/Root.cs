/*
 * Holds a flat record of account, credential, trial and contact values, each exposed as a plain
 * get/set property over a private field. No accessor validates, trims or converts anything, so any
 * rule about which values are legal is left to the code that fills and reads the object. A new
 * instance starts with every field at its type's default, which is null for each string and
 * nullable field. The constructor then passes the instance to InitializeInstance before returning.
 * As a result, whatever that call assigns is already in place by the time a caller first touches a
 * property.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PrinoLio.Web
{
    public partial class Root
    {
        /// <summary>
        /// Every backing field in this class carries DebuggerBrowsable Never. Debugger variable
        /// windows therefore list only the public property, not the field and the property side by
        /// side with the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _error;

        /// <summary>
        /// The field is read and written only through the mmKey property. Nothing here derives it
        /// from or checks it against _mmSecret, so the two can be set independently and may
        /// disagree.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mmKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mmSecret;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actUrl;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actSerial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actUserId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actUser;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actPass;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actDbName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _actServer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;

        /// <summary>
        /// A nullable bool has three states: null until assigned, then true or false. Code that
        /// tests isActive must decide how to treat null rather than assume it means false. The same
        /// holds for _processReplies, _isTrial and _isNFA.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _isActive;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _processReplies;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _company;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _contact;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _email;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _location;

        /// <summary>
        /// Stored as a string, not a date, so the object does no parsing or time zone handling. Any
        /// comparison made directly on the stored text is textual, not chronological.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _created;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _isTrial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trialStatus;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trialToken;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _isNFA;

        /// <summary>
        /// Kept as a string although the other flags beside it are nullable bools. The value is
        /// stored exactly as assigned, with no parsing to true or false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _isTrialAvailable;

        /// <summary>
        /// Like _trialExpiry, this is a string with no parsing. Nothing here enforces that the
        /// start comes before the expiry or that either is present.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trialStart;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trialExpiry;

        /// <summary>
        /// A nullable int, so null (never set) stays distinct from 0. A caller can therefore tell
        /// apart an account that has no credit figure from one that has zero credits left. The same
        /// applies to _maxSend.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _trialCredits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _maxSend;

        public string error
        {
            // Every accessor in this class is marked NoInlining, so the JIT keeps each get and set
            // as a real method call. Each access then shows as its own frame in stack traces and
            // profilers, at the cost of one call per read or write.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _error; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _error = value; }
        }

        /// <summary>
        /// The setter stores the value exactly as passed. Null, an empty string or surrounding
        /// spaces are all kept as they are, and nothing is checked until some caller uses the
        /// value.
        /// </summary>
        public string mmKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mmKey; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _mmKey = value; }
        }

        public string mmSecret
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mmSecret; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _mmSecret = value; }
        }

        public string actUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actUrl = value; }
        }

        public string actSerial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actSerial; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actSerial = value; }
        }

        public string actUserId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actUserId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actUserId = value; }
        }

        public string actUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actUser; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actUser = value; }
        }

        public string actPass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actPass; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actPass = value; }
        }

        public string actDbName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actDbName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actDbName = value; }
        }

        public string actServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _actServer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _actServer = value; }
        }

        /// <summary>
        /// Held as a string, unlike the Guid identifiers on sms. Any text is accepted, and nothing
        /// converts between the two forms.
        /// </summary>
        public string id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _id; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _id = value; }
        }

        public bool? isActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isActive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isActive = value; }
        }

        public bool? processReplies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _processReplies; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _processReplies = value; }
        }

        public string company
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _company; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _company = value; }
        }

        public string contact
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contact; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _contact = value; }
        }

        public string email
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _email; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _email = value; }
        }

        public string phone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _phone; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _phone = value; }
        }

        public string location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _location; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _location = value; }
        }

        public string created
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _created; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _created = value; }
        }

        public bool? isTrial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isTrial; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isTrial = value; }
        }

        public string trialStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialStatus = value; }
        }

        public string trialToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialToken = value; }
        }

        public bool? isNFA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isNFA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isNFA = value; }
        }

        public string isTrialAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isTrialAvailable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isTrialAvailable = value; }
        }

        public string trialStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialStart; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialStart = value; }
        }

        public string trialExpiry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialExpiry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialExpiry = value; }
        }

        /// <summary>
        /// The setter accepts any int or null, including negative numbers. Nothing here stops the
        /// credit count from going below zero or exceeding maxSend.
        /// </summary>
        public int? trialCredits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _trialCredits; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _trialCredits = value; }
        }

        public int? maxSend
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maxSend; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _maxSend = value; }
        }

        /// <summary>
        /// Object initializer assignments and derived-class constructors both run after this body.
        /// Values they set therefore replace anything InitializeInstance put in place, not the
        /// other way round.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Root()
        {
            InitializeInstance(this);
        }
    }
}
