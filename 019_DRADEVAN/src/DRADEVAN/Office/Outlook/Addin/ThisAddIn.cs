extern alias Office;
using System;
using DalviDorDRADEVAN = DalviDorAPFW;

namespace DRADEVAN.Office.Outlook.Addin
{
    /// <summary>
    /// The add-in of the DRADEVAN flavour: at start-up it connects the shared add-in core (DalviDorDRADEVAN.Connect,
    /// the web flavour's), whose ribbon tab is the add-in's, and disconnects it at shut-down.
    /// </summary>
    public sealed partial class ThisAddIn
    {
        private DalviDorDRADEVAN.Connect _myConnect;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            _myConnect = new DalviDorDRADEVAN.Connect();
            Array custom = null;
            _myConnect.OnConnection(Application, Office::Extensibility.ext_ConnectMode.ext_cm_Startup, this, ref custom);
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            Array custom = null;
            _myConnect?.OnDisconnection(Office::Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        // Outlook asks the add-in for its ribbon after start-up: the core's ribbon tab is the add-in's.
        protected override Office::Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() => _myConnect;

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }
    }
}
