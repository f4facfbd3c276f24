/*
 * Wraps one Outlook explorer window and subscribes to its folder-switch, selection-change and
 * close events; the first two handlers only write debug logs. Ribbon refresh goes through this
 * instance's own InvalidateControl event. RaiseInvalidateControl fires that event, and the handler
 * attached in the constructor asks the add-in's ribbon to redraw the named control. On close,
 * every subscription is removed before the Close event tells the owner to drop the wrapper.
 * Handlers catch and log their exceptions instead of letting them reach Outlook.
 */
namespace DalviDor
{
    using System;

    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Ribbon;
    using Act.WebAPI;

    /// <summary>
    /// Provides information about each explorer.
    /// </summary>
    public class OutlookExplorer
    {
        public class InvalidateEventArgs : EventArgs
        {
            private readonly string m_ControlID;

            public InvalidateEventArgs(string controlID)
            {
                m_ControlID = controlID;
            }

            /// <summary>
            /// Looked up from the global ribbon collection each time it is read rather than stored;
            /// it is null while that ribbon does not exist, and the handler's call is then skipped.
            /// </summary>
            public Microsoft.Office.Core.IRibbonUI RibbonUI => Globals.Ribbons.ActRibbon?.RibbonUI;

            public string ControlID => m_ControlID;
        }

        private const string LOG_SOURCE = "OutlookExplorer";

        private ILogSupport _log;
        /// <summary>
        /// The wrapped window; the Explorer, CurrentFolder and Selection members below read through
        /// to it on every access.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Explorer m_Explorer = null;

        public event EventHandler Close;

        /// <summary>
        /// This instance subscribes to its own event in the constructor, so raising it reaches the
        /// ribbon handler while the window is open; other listeners may attach as well.
        /// </summary>
        public event EventHandler<InvalidateEventArgs> InvalidateControl;

        /// <summary>
        /// Wraps an explorer window and follows its events until it closes.
        /// </summary>
        public OutlookExplorer(Microsoft.Office.Interop.Outlook.Explorer explorer)
        {
            // The logger is fetched from the shared service container instead of being passed in.
            _log = Act.Outlook.API.ServiceContainer.Current.Get<ILogSupport>();
            m_Explorer = explorer;
            m_Explorer.FolderSwitch += OutlookExplorer_FolderSwitch;
            // Close is subscribed next through ExplorerEvents_10_Event because the interop
            // Explorer has both a Close method and a Close event; the cast selects the event.
            m_Explorer.SelectionChange += OutlookExplorer_SelectionChange;
            ((ExplorerEvents_10_Event)m_Explorer).Close += OutlookExplorer_Close;
            InvalidateControl += OutlookExplorer_InvalidateControl;
        }

        /// <summary>
        /// Stops following the window and tells the owner it closed.
        /// </summary>
        private void OutlookExplorer_Close()
        {
            m_Explorer.FolderSwitch -= OutlookExplorer_FolderSwitch;
            // The handlers are detached in the same set the constructor attached, so the wrapper
            // gets no further window events after close.
            m_Explorer.SelectionChange -= OutlookExplorer_SelectionChange;
            ((ExplorerEvents_10_Event)m_Explorer).Close -= OutlookExplorer_Close;
            InvalidateControl -= OutlookExplorer_InvalidateControl;
            // Raised last, after cleanup, so the owner receives a wrapper with no live
            // subscriptions.
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Folder Switch event for the current Outlook folder.
        /// </summary>
        private void OutlookExplorer_FolderSwitch()
        {
            try
            {
                _log.LogDebug($">>OutlookExplorer_FolderSwitch({m_Explorer.GetHashCode()})");

                // CurrentFolder is a COM call that can throw; the catch below logs the message
                // instead of letting it propagate into Outlook.
                _log.LogDebug($"OutlookExplorer_FolderSwitch: CurrentFolder.Name = {m_Explorer.CurrentFolder.Name}");

                _log.LogDebug($"<<OutlookExplorer_FolderSwitch({m_Explorer.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"!!! OutlookExplorer_FolderSwitch: {ex.Message}");
            }
        }

        /// <summary>
        /// SelectionChange event for the current Outlook folder.
        /// </summary>
        private void OutlookExplorer_SelectionChange()
        {
            try
            {
                _log.LogDebug($">>OutlookExplorer_SelectionChange({m_Explorer.GetHashCode()})");

                _log.LogDebug($"OutlookExplorer_SelectionChange: Select.Count = {m_Explorer.Selection.Count}");

                _log.LogDebug($"<<OutlookExplorer_SelectionChange({m_Explorer.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"!!! OutlookExplorer_SelectionChange: {ex.Message}");
            }
        }

        /// <summary>
        /// Runs on each RaiseInvalidateControl of this instance; the ribbon is reached through e
        /// rather than through a field of this class.
        /// </summary>
        private void OutlookExplorer_InvalidateControl(object sender, InvalidateEventArgs e)
        {
            OutlookExplorer explorer = null;

            try
            {
                _log.LogDebug($">>OutlookExplorer_InvalidateControl({e.ControlID})");

                // Information has to be passed via sender and e
                // to avoid an exception that indicates that the ribbon
                // object has not yet been initialized.
                explorer = (OutlookExplorer)sender;
                _log.LogDebug($"OutlookExplorer_InvalidateControl({explorer?.GetHashCode()})");

                // The null-conditionals skip the call when e or the ribbon is null;
                // InvalidateControl makes Office query that control's callbacks again.
                e?.RibbonUI?.InvalidateControl(e.ControlID);

                _log.LogDebug($"<<OutlookExplorer_InvalidateControl({e.ControlID})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"!!! OutlookExplorer_InvalidateControl: {ex.Message}");
            }
            finally
            {
                explorer = null;
            }
        }

        public void RaiseInvalidateControl(string controlID)
        {
            try
            {
                _log.LogDebug($">>OutlookExplorer_RaiseInvalidateControl({m_Explorer.GetHashCode()}): {controlID}");

                // Fires with this instance as sender; after the window has closed, the built-in
                // handler is gone, and the call only reaches outside subscribers.
                InvalidateControl?.Invoke(this, new InvalidateEventArgs(controlID));

                _log.LogDebug($"<<OutlookExplorer_RaiseInvalidateControl({m_Explorer.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                _log.LogDebug($"OutlookExplorer_RaiseInvalidateControl: {ex.Message}");
            }
        }

        /// <summary>
        /// Gets the Outlook Explorer object.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Explorer Explorer => m_Explorer;

        /// <summary>
        /// Gets the Current folder.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Folder CurrentFolder => m_Explorer.CurrentFolder as
            Microsoft.Office.Interop.Outlook.Folder;

        /// <summary>
        /// Read live from the window, so it reflects the selection at the moment of the call.
        /// </summary>
        internal Selection Selection => m_Explorer.Selection;
    }
}
