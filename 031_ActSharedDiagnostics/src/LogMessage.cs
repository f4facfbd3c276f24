/*
 * Value type holding one log record as strings: severity, type, category, date, time, message,
 * error type and stack trace, plus loc fields.
 */
using System;

namespace Act.Shared.Diagnostics {
    internal struct LogMessage {
        public String severity;
        public String type;
        public String date;
        public String time;
        public String message;
        public String errortype;
        public String stacktrace;
        public String category;
        public String locsev;
        public String loccat;
        public String loctype;
    } // struct
} // namespace
