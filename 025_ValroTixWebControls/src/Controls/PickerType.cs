/*
 * Defines the five picker kinds as a plain enum.
 */
namespace ValroTix.Web.Controls.Controls
{
    public enum PickerType
    {
        /// <summary>
        /// Value 0, so an unset PickerType reads as Contact.
        /// </summary>
        Contact,
        Group,
        Company,
        Opp,
        Activity
    }
}
