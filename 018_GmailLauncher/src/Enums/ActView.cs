/*
 * Lists four view choices; unnumbered members count from zero, Contact first.
 */
namespace GmailLauncher.Enums
{
    public enum ActView
    {
        Contact,
        Company,
        Group,
        Opportunity
    }
}
