/*
 * Declares two enums: KpiType with two kinds and SummaryFunction with five aggregate operations.
 */
using Act.UI;



namespace ValroTix.Controls.Classes

{
    public enum KpiType

    {

        Simple,

        Complex

    }

    public enum SummaryFunction

    {
        Count,

        Sum,

        Average,

        Min,

        Max

    }

}
