/*
 * Carries the data for one interaction to be written as Act history and brings it into a writable
 * shape. Callers fill in the properties, then call ValidateAndNormalize, which checks that a
 * contact can be identified and fills blank values with defaults. ActHistoryService does this
 * before passing the request to ActSdkHistoryWriter. Times are kept in UTC and converted to local
 * time only when written.
 */
using System;

namespace Seldalin.CallManager
{
    /// <summary>
    /// A call interaction to be recorded on a contact.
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
        /// Both flags start true, so a request built with this constructor asks for every match and
        /// for company attachment unless a caller clears them.
        /// </summary>
        public HistoryRequest()
        {
            CreateForAllMatches = true;
            AttachCompanyIfFound = true;
        }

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
        /// Applies defaults and validation before writing to Act: a contact must
        /// be identifiable, and a missing type falls back to "Todo/Done".
        /// </summary>
        public void ValidateAndNormalize()
        {
            // Whitespace-only values count as missing, and only one of the two identifiers is
            // needed.
            if (string.IsNullOrWhiteSpace(ContactId) && string.IsNullOrWhiteSpace(PhoneNumber))
            {
                throw new ArgumentException("Either ContactId or PhoneNumber must be supplied.");
            }
            if (string.IsNullOrWhiteSpace(HistoryTypeName))
            {
                HistoryTypeName = Language.ActTypeTodoDone();
            }
            if (string.IsNullOrWhiteSpace(Subject))
            {
                Subject = HistoryTypeName;
            }
            if (Details == null)
            {
                Details = "";
            }
            // DateTime.MinValue is the value of a DateTime that was never assigned, so it is read
            // as unset, and the start becomes the current UTC time.
            if (DateTime.Compare(StartTimeUtc, DateTime.MinValue) == 0)
            {
                StartTimeUtc = DateTime.UtcNow;
            }
            // The end is checked after the start has been defaulted, so a request with no end gets
            // a zero-length interaction at the start time.
            if (DateTime.Compare(EndTimeUtc, DateTime.MinValue) == 0)
            {
                EndTimeUtc = StartTimeUtc;
            }
            // Collapsing CRLF to LF first keeps existing CRLF pairs from being doubled. For
            // example, "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc". A lone carriage
            // return is left as it is.
            Details = Details.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }
    }
}
