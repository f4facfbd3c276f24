namespace EVLEVAN.OAuth.Enums
{
    public enum OAuthType
    {
        /// <summary>
        /// Implicit values are Office365 = 0, Google = 1, Tables4 = 2; reordering changes them.
        /// </summary>
        Office365, Google, Tables4
    }
}
