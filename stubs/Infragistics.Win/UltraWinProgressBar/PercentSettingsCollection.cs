// Stand-in for the Infragistics.Win.UltraWinProgressBar percent settings: the type a progress bar's percent settings are given as; nothing here keeps any.
namespace Infragistics.Win.UltraWinProgressBar
{
    public class PercentSettingsCollection
    {
    }
}
