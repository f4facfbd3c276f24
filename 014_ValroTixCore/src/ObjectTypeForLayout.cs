/*
 * Lists the seven value kinds a layout object can hold.
 */
using System;

namespace ValroTix.Core
{
    public enum ObjectTypeForLayout
    {
        SingleText,
        ComboText,
        Memo,
        Number,
        Decimal,
        DateTime,
        YesNo
    }

}
