// Stand-in for the CRM SDK's lookup operators (callers spell several of them two ways; each spelling is kept).
namespace Act.Framework.Lookups
{
    public enum OperatorEnum
    {
        Equal, EqualTo, ItemIsEqualTo, Contains, Like, StartsWith, IsNotEmpty, opcIsNotEmpty, Some,
        GreaterThan, Higher, After, GreaterOrEqualThan, Lower, Before, LessOrEqualThan
    }
}
