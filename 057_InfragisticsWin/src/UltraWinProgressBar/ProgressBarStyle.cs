namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// Describes the appearance of the progress bar.
    /// </summary>
    public enum ProgressBarStyle
    {
        /// <summary>
        /// Cause the progress bar to draw a rectangle which fills from left to right according to the progress percentage.
        /// </summary>
        Continuous,

        /// <summary>
        /// Cause the progress bar to draw a zero or more segments (according to the progress percentage) starting from left to right.
        /// </summary>
        Segmented,

        /// <summary>
        /// Cause the progress bar to draw zero or more segments and partial seguments (according to the progress percentage) starting from left to right.
        /// </summary>
        SegmentedPartial,
    }
}
