// Stand-in for the Infragistics.Win masked edit term validator: the character of an empty mask position.
namespace Infragistics.Win.UltraWinMaskedEdit
{
    internal static class TermValidator
    {
        public const char NullChar = '\0';
    }
}
