// Stand-in for the CRM SDK's link from one lookup criterion to the next (End or None closes the list).
namespace Act.Framework.Lookups
{
    public enum LogicalOperator
    {
        None, And, Or, End,
        // Other spellings callers use.
        AND = And, Null = None
    }
}
