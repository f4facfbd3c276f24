/*
 * Declares a byte-sized enumeration of field data kinds, numbered implicitly from YesNo as 0
 * through Phone as 17.
 */
using System;
using Microsoft.Win32;

namespace ValroTix.Web.Interop {
    public enum FieldDataType : byte {
        YesNo,
        Character,
        InitialCaps,
        Lowercase,
        Uppercase,
        Memo,
        Url,
        Number,
        Currency,
        Decimal,
        Date,
        Time,
        DateTime,
        AnnualEvent,
        Picture,
        Calculated,
        Email,
        Phone,
        /// <summary>
        /// TinyInt's value is fixed at 102, so adding members above it renumbers only the implicit
        /// members.
        /// </summary>
        TinyInt = 102,
    }
}
