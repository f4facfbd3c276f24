namespace Infragistics.Win.UltraWinSchedule
{
    #region UltraCalendarComboDesigner

    /// <summary>
    /// Designer for UltraCalendarCombo.
    /// </summary>
    public class UltraCalendarComboDesigner : UltraControlDesigner
    {
        #region Properties

        /// <summary>
        /// Gets the selection capabilities of a designed control.
        /// </summary>
        /// <returns>An object with bitwise flags that represent all the selection capabilities of a designer.</returns>
        public override System.Windows.Forms.Design.SelectionRules SelectionRules
        {
            get
            {                
                // Only an UltraCalendarCombo with AutoSize on loses vertical sizing; any other
                // control, or a null Control, falls through to the base rules.
                UltraCalendarCombo calendarcombo = this.Control as UltraCalendarCombo;
                if (calendarcombo != null &&
                    calendarcombo.AutoSize)
                {
                    // Only the top and bottom grab handles are masked out, so width can still be
                    // changed while the height follows the control's own sizing.
                    return base.SelectionRules &
                           ~System.Windows.Forms.Design.SelectionRules.TopSizeable &
                           ~System.Windows.Forms.Design.SelectionRules.BottomSizeable;
                }

                return base.SelectionRules;
            }
        }

        #endregion Properties
    }

    #endregion UltraCalendarComboDesigner
}
