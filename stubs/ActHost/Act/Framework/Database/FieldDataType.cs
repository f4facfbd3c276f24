// Stand-in for the CRM SDK's field data types: the kind of value a field holds (E-mail is 16, as callers cast it).
namespace Act.Framework.Database
{
    public enum FieldDataType
    {
        Character,
        Currency,
        Date,
        DateTime,
        Decimal,
        InitialCaps,
        Lowercase,
        Memo,
        Number,
        Phone,
        ftPhone = Phone,
        Picture,
        Time,
        Uppercase,
        URL,
        YesNo,
        AnnualEvent,
        Email = 16,
        Binary,
        Boolean,
        /// <summary>A field whose value the database calculates from a formula.</summary>
        Calculate
    }
}
