using System.Windows.Input;
using Act.Outlook.API.Services;
using Act.WebAPI;
using DalviDor.Commands;

namespace DalviDor
{
    /// <summary>
    /// The explorer ribbon's state: its log, the commands its buttons run, the database drop-down and the WPF dispatcher
    /// its dialogs are shown through.
    /// </summary>
    public partial class ActRibbon
    {
        private string TypeName => nameof(ActRibbon);

        private ILogSupport _log;

        private ICoreCommandService _events;

        private DatabaseComboWrapper _dbWrapper;

        /// <summary>
        /// The hidden WPF window made at load; its Dispatcher shows the dialogs on the UI thread.
        /// </summary>
        private System.Windows.Threading.DispatcherObject window;

        private ICommand ShowAddressBookCommand;
        private ICommand ShowMoreCommand;
        private ICommand CreateOutlookAppointment;
        private ICommand ChangePreferencesCommand;
        private ICommand ShowInformationCommand;
        private ICommand CreateContactCommand;
        private ICommand SynchronizeNowCommand;
    }
}
