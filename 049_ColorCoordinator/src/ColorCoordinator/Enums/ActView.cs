/*
 * Defines four enum values, numbered 0 to 3 in declared order.
 */
namespace ColorCoordinator.Enums
{
    public enum ActView
    {
        /// <summary>
        /// Reordering these changes their underlying numbers.
        /// </summary>
        Contact,Company,Group,Opportunity,
    }
}
