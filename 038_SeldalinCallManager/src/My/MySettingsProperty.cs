// The VB project's My module that holds My.Settings.
namespace Seldalin.CallManager.My
{
    internal static class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }
}
