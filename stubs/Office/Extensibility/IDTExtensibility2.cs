// Stand-in for Office's add-in connection interface (Extensibility.IDTExtensibility2): what a COM add-in implements so the host can start and stop it.
using System;

namespace Extensibility
{
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);

        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);

        void OnAddInsUpdate(ref Array custom);

        void OnStartupComplete(ref Array custom);

        void OnBeginShutdown(ref Array custom);
    }
}
