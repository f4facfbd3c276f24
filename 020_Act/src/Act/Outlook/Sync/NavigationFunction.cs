/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
namespace Act.Outlook.Sync
{
    public delegate void NavigationFunction();
}
