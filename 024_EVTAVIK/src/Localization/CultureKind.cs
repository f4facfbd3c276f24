namespace Localization
{
    /// <summary>
    /// Which of the three text variants the UI language selects.
    /// </summary>
    internal enum CultureKind
    {
        Primary,
        Secondary,
        Default
    }
}
