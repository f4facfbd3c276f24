namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// Describes extended properties of the ProgressBarControl.
    /// </summary>
    public interface IProgressBarInfoEx : IProgressBarInfo 
    {
        /// <summary>
        /// Gets the percent settings collection.
        /// </summary>
        PercentSettingsCollection PercentSettings { get; }
    }
}
