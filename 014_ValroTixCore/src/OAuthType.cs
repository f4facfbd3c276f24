/*
 * Names the two OAuth providers: Office365 (0) and Google (1).
 */
namespace ValroTix.Core
{
    public enum OAuthType
    {
        Office365,
        Google
    }
}
