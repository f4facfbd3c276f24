/*
 * Shared scratch pad view model for the web build, differing only in that it enables
 * configuration; Unity supplies both constructor arguments from the startup registrations.
 */
using ScratchPad;
using ScratchPad.Common.Persistence;
using ScratchPad.Common.ViewModel;

namespace ScratchPadWeb.ViewModel
{
    public class WebScratchPadViewModel : ScratchPadViewModel
    {
        public WebScratchPadViewModel(IPersistenceService persistence, IACTConnect actConn)
            : base(persistence, actConn)
        {
        }


        public override bool AllowConfiguration
        {
            get
            {
                return true;
            }
        }

    }
}
