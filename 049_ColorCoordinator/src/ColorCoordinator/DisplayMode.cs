namespace ColorCoordinator
{
    /// <summary>
    /// What the main form lists: users or activity types, and the colour and by-user modes it checks for.
    /// </summary>
    public enum DisplayMode
    {
        Users,
        ActivityTypes,
        Color,
        ByUser
    }
}
