using EVLEVAN.OAuth.Events;

namespace EVLEVAN.OAuth;

public partial class OAuthFramework
{
    public delegate void OAuthCompletedEventHandler(object sender, OAuthCompletedEventArgs e);
}
