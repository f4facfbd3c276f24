// Stand-in for the CRM desktop program's command handler: called with the command (URN) that was run.
namespace Act.UI
{
    public delegate void CommandHandler(string command);
}
