/*
 * Holds the inputs for writing one text-history entry and fills in defaults before the entry is
 * written. Callers set the properties and then call ValidateAndNormalize once, which changes the
 * values in place. It throws when neither ContactId nor PhoneNumber is given; otherwise it fills a
 * blank type, subject, details and times so later code gets non-empty values.
 */
using System;

namespace Seldalin.CallManager
{
    /// <summary>
    ///     Data passed in from the CRM when requesting a text-history row be written.
    /// </summary>
    public class HistoryRequest
    {
        private string _ContactId;
        private string _PhoneNumber;
        private string _HistoryTypeName;
        private string _Subject;
        private string _Details;
        private DateTime _StartTimeUtc;
        private DateTime _EndTimeUtc;
        private bool _CreateForAllMatches;
        private bool _AttachCompanyIfFound;

        /// <summary>
        /// Both flags start true, so a request that never sets them asks for every match and for
        /// the company to be attached.
        /// </summary>
        public HistoryRequest() { CreateForAllMatches = true; AttachCompanyIfFound = true; }

        public string ContactId
        {
            get { return _ContactId; }
            set { _ContactId = value; }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }

        public string HistoryTypeName
        {
            get { return _HistoryTypeName; }
            set { _HistoryTypeName = value; }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string Details
        {
            get { return _Details; }
            set { _Details = value; }
        }

        public DateTime StartTimeUtc
        {
            get { return _StartTimeUtc; }
            set { _StartTimeUtc = value; }
        }

        public DateTime EndTimeUtc
        {
            get { return _EndTimeUtc; }
            set { _EndTimeUtc = value; }
        }

        public bool CreateForAllMatches
        {
            get { return _CreateForAllMatches; }
            set { _CreateForAllMatches = value; }
        }

        public bool AttachCompanyIfFound
        {
            get { return _AttachCompanyIfFound; }
            set { _AttachCompanyIfFound = value; }
        }

        /// <summary>
        ///     Sanity-checks and normalises the incoming request before it is written.
        /// </summary>
        public void ValidateAndNormalize()
        {
            // Text that is only whitespace counts as missing, so ContactId " " with a null
            // PhoneNumber still throws.
            if (string.IsNullOrWhiteSpace(ContactId) && string.IsNullOrWhiteSpace(PhoneNumber)) throw new ArgumentException("Either ContactId or PhoneNumber must be supplied.");

            if (string.IsNullOrWhiteSpace(HistoryTypeName)) HistoryTypeName = "To-do Done";

            // This runs after the type default, so when both are blank the subject also becomes
            // "To-do Done".
            if (string.IsNullOrWhiteSpace(Subject)) Subject = HistoryTypeName;

            // This keeps the line-ending Replace calls below from running on null.
            if (Details == null) Details = "";

            // A DateTime that was never set equals MinValue, so it counts as not supplied and
            // becomes the current UTC time.
            if (DateTime.Compare(StartTimeUtc, DateTime.MinValue) == 0) StartTimeUtc = DateTime.UtcNow;

            // This runs after the start time is filled in, so a missing end time equals the start
            // and gives a zero-length span.
            if (DateTime.Compare(EndTimeUtc, DateTime.MinValue) == 0) EndTimeUtc = StartTimeUtc;

            // Every "\n" becomes "\r\n"; text that already has "\r\n" keeps it, with no doubled "\r".
            Details = Details.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }
    }
}
