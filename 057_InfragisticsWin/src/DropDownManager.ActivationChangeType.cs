/*
 * Names which activation message an ActivationChangedEventArgs reports: WM_ACTIVATE,
 * WM_ACTIVATEAPP or WM_MDIACTIVATE.
 */
namespace Infragistics.Win 
{
	public partial class DropDownManager 
	{
        #region ActivationChangeType enum

        public enum ActivationChangeType
        {
            Activate,
            ActivateApp,
            MDIActivate
        }
        #endregion // ActivationChangeType enum
    }
}
