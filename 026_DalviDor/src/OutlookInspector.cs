/*
 * Wraps one Outlook inspector, the window that shows a single item. The constructor reads that
 * item once and keeps it as a mail, appointment or contact reference; each of these is null unless
 * the item is of that kind. Only the window's close event is followed, and closing detaches the
 * handlers before raising Close for the owner. Ribbon refresh works as in the explorer wrapper:
 * RaiseInvalidateControl fires this instance's InvalidateControl event, whose built-in handler
 * invalidates the named control on the add-in's ribbon.
 */
namespace DalviDor
{
    using System;

    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Ribbon;
    using Office = Microsoft.Office.Core;
    using Act.WebAPI;

    /// <summary>
    /// Provides information about each inspector.
    /// </summary>
    public class OutlookInspector
    {
        public class InvalidateEventArgs : EventArgs
        {
            private readonly string m_ControlID;

            public InvalidateEventArgs(string controlID)
            {
                m_ControlID = controlID;
            }

            /// <summary>
            /// Read from the global ribbon collection each time it is accessed, and null before
            /// that ribbon exists.
            /// </summary>
            public Office.IRibbonUI RibbonUI => Globals.Ribbons.ActRibbon?.RibbonUI;

            public string ControlID => m_ControlID;
        }

        private const string LOG_SOURCE = "OutlookInspector";

        private ILogSupport _log;
        private Microsoft.Office.Interop.Outlook.Inspector m_Inspector = null;
        private readonly MailItem m_Mail = null;
        private readonly AppointmentItem m_Appointment = null;
        private readonly ContactItem m_Contact = null;
        private readonly ContactItem m_Task = null;

        public event EventHandler Close;

        public event EventHandler<InvalidateEventArgs> InvalidateControl;

        /// <summary>
        /// Wraps an item window (its mail, appointment or contact) and follows it until it closes.
        /// </summary>
        public OutlookInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            _log = Act.Outlook.API.ServiceContainer.Current.Get<ILogSupport>();
            m_Inspector = inspector;
            // CurrentItem is read only here; the item fields are not refreshed afterwards.
            object item = inspector.CurrentItem;
            m_Mail = item as MailItem;
            m_Appointment = item as AppointmentItem;
            // The cast on the next line subscribes to the Close event, which shares its name with
            // the Inspector's Close method.
            m_Contact = item as ContactItem;
            ((InspectorEvents_10_Event)m_Inspector).Close += OutlookInspector_Close;
            InvalidateControl += OutlookInspector_InvalidateControl;
        }

        /// <summary>
        /// Stops following the window and tells the owner it closed.
        /// </summary>
        private void OutlookInspector_Close()
        {
            ((InspectorEvents_10_Event)m_Inspector).Close -= OutlookInspector_Close;
            // Removing the self-subscription means later RaiseInvalidateControl calls on a closed
            // wrapper no longer reach the ribbon.
            InvalidateControl -= OutlookInspector_InvalidateControl;
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Any exception is caught and logged at debug level, including the NullReferenceException
        /// from a null e on the first line, so a ribbon failure does not reach the raiser.
        /// </summary>
        private void OutlookInspector_InvalidateControl(object sender, InvalidateEventArgs e)
        {
            OutlookInspector inspector = null;

            try
            {
                _log.LogDebug($">>OutlookInspector_InvalidateControl({e.ControlID})");

                // Information has to be passed via sender and e
                // to avoid an exception that indicates that the ribbon
                // object has not yet been initialized.
                inspector = (OutlookInspector)sender;
                _log.LogDebug($"OutlookInspector_InvalidateControl({inspector?.GetHashCode()}): {e.ControlID}");

                // The null-conditionals skip the invalidation while the ribbon is not yet
                // available.
                e?.RibbonUI?.InvalidateControl(e.ControlID);

                _log.LogDebug($"<<OutlookInspector_InvalidateControl({inspector?.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"!!! OutlookInspector_InvalidateControl: {ex.Message}");
            }
            finally
            {
                inspector = null;
            }
        }

        public void RaiseInvalidateControl(string controlID)
        {
            try
            {
                _log.LogDebug($">>OutlookInspector.RaiseInvalidateControl({m_Inspector.GetHashCode()}): {controlID}");

                // The sender is this wrapper, which the handler casts back to OutlookInspector.
                InvalidateControl?.Invoke(this, new InvalidateEventArgs(controlID));

                _log.LogDebug($"<<OutlookInspector.RaiseInvalidateControl({m_Inspector.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"!!! OutlookInspector.RaiseInvalidateControl: {ex.Message}");
            }
        }

        /// <summary>
        /// Gets the Outlook Inspector object.
        /// </summary>
        internal Microsoft.Office.Interop.Outlook.Inspector Inspector => m_Inspector;
    }
}
