/*
 * Lists the kinds of custom field in declared order, from Activity (0) to Link (21); URL and
 * Relationship are aliases sharing the values of Url (6) and Link.
 */
namespace ValroTix.Core
{
    using System;

    public enum CustomFieldType
    {
        Activity,
        Character,
        Uppercase,
        Lowercase,
        Memo,
        Picture,
        Url,
        Email,
        YesNo,
        Date,
        DateTime,
        Time,
        Decimal,
        Number,
        Currency,
        Phone,
        Calculated,
        InitialCaps,
        AnnualEvent,
        TinyInt,
        Progress,
        Link,
        // The same types under the names 025's pages use.
        URL = Url,
        Relationship = Link
    }
}
