/*
 * Adds a command to the host's Tools command bar after each logon and removes it at logoff or
 * unload; the command opens a CopyForm dialog for the record type of the current view. OnLoad
 * hooks logon and logoff, and OnAfterLogon hooks view events and builds the button through
 * AddMenuItem, which registers OnCommand under the menu path. Each loaded view enables the button
 * only when the view control's Tag equals one of a fixed set of resource strings. OnCommand
 * chooses contact, company, group or opportunity field descriptors from the current view name. All
 * handlers share m_actApp, which OnUnLoad clears and RemoveMenuItem checks.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.UI;
using Act.UI.Core;
using Localization;
using Resources;
using StringTableHost;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace EVTAVIK.Concatenator
{
    public class ActPlugin : IPlugin
    {
        private ActApplication m_actApp;
        /// <summary>
        /// Holds the last button built by AddMenuItem so that OnViewLoaded can toggle its Enabled
        /// state.
        /// </summary>
        private CommandBarButton mButton;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLoad(ActApplication actApp)
        {
            // Fails fast on a null host, so later handlers can use m_actApp without checking it
            // while the plugin is loaded.
            m_actApp = actApp ?? throw new ArgumentNullException(nameof(actApp));

            // The menu is built per logon session rather than at load time, so it exists only
            // while a user is logged on.
            actApp.AfterLogon += OnAfterLogon;
            actApp.BeforeLogoff += OnBeforeLogoff;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUnLoad()
        {
            // Makes a call before OnLoad, or a second call, a no-op.
            if (m_actApp == null)
                return;

            m_actApp.AfterLogon -= OnAfterLogon;
            m_actApp.BeforeLogoff -= OnBeforeLogoff;

            // Removal errors are swallowed so that m_actApp is still cleared afterwards.
            try
            {
                RemoveMenuItem(StringResources.GetMenuItemPath());
            }
            catch (Exception)
            {
            }

            m_actApp = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAfterLogon(object sender, EventArgs e)
        {
            Icon menuIcon = null;

            m_actApp.ViewLoaded += OnViewLoaded;
            m_actApp.ViewUnloaded += OnViewUnloaded;

            menuIcon = StringResources.GetIcon();

            AddMenuItem(StringResources.GetMenuItemPath(), LocalizedStrings.GetMenuCaption(), menuIcon, false, OnCommand);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewUnloaded(object sender, ViewEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewLoaded(object sender, ViewEventArgs e)
        {
            // Runs on every view load, so the button state follows the view most recently loaded.
            mButton.Enabled = IsEligibleView(e.View);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsEligibleView(object view)
        {
            // Views that are not WinForms controls are never eligible. A control whose Tag is null
            // is compared as an empty string.
            if (!(view is Control control)) 
                return false;

            var selectedTagString = string.Empty;

            if (control.Tag != null)
                 selectedTagString = control.Tag.ToString();

            // string.Equals is ordinal and case-sensitive, so a Tag must match a resource string
            // exactly. The first match returns true.
            if (string.Equals(selectedTagString, GetResourceString(746))) return true;
            if (string.Equals(selectedTagString, GetResourceString(800))) return true;
            if (string.Equals(selectedTagString, GetResourceString(854))) return true;
            if (string.Equals(selectedTagString, GetResourceString(904))) return true;
            if (string.Equals(selectedTagString, GetResourceString(954))) return true;
            if (string.Equals(selectedTagString, GetResourceString(1004))) return true;
            if (string.Equals(selectedTagString, GetResourceString(1054))) return true;
            if (string.Equals(selectedTagString, GetResourceString(1238))) return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetResourceString(int id)
        {
            // Casts the looked-up resource object to string, so the entry for each id must hold a
            // string.
            return (string)ResourceStrings.GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBeforeLogoff(object sender, EventArgs e)
        {
            try
            {
                RemoveMenuItem(StringResources.GetMenuItemPath());
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMenuItem(string path, string caption, Icon icon, bool hasSeparator, CommandHandler handler)
        {
            try
            {
                // Removing an existing item first means a repeated logon replaces the button
                // rather than adding a duplicate.
                if (MenuItemExists(path))
                {
                    RemoveMenuItem(path);
                }

                // The parent is the path minus its last segment; for "A/B/C" the lookup key is
                // "A/B".
                var parent = m_actApp.Explorer.CommandBarCollection["Tools"].ControlCollection[GetNameFromPath(path)];

                // The button gets no click handler of its own; clicks reach OnCommand through
                // RegisterCommand under the same path.
                var button = new CommandBarButton(caption, caption, (EventHandler)null, path, (Image)null, (Image)null);
                button.DisplayStyle = CommandBarControl.ItemDisplayStyle.IconAndText;
                button.HasSeparator = hasSeparator;
                mButton = button;

                if (icon != null)
                    mButton.Icon = icon;

                m_actApp.RegisterCommand(path, handler, default(RegisterType));

                // Any failure in this method is caught and ignored, so the menu item may simply
                // not appear.
                parent.AddSubItem(mButton);
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool MenuItemExists(string path)
        {
            return m_actApp.Explorer.CommandBarCollection["Tools"].ControlCollection[path] != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetNameFromPath(string key)
        {
            // For "A/B/C", LastIndexOf gives 3 and the result is "A/B". "abc" gives -1 and "/x"
            // gives 0, and both throw, so a path needs a non-empty parent segment.
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("1.1 empty key is not allowed.", nameof(key));

            var index = key.LastIndexOf('/');
            if (index <= 0)
                throw new ArgumentException("1.2 '" + key + "' key is not allowed.", nameof(key));

            return key.Substring(0, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveMenuItem(string path)
        {
            if (m_actApp == null)
                return;

            if (!MenuItemExists(path))
                return;

            // The command is revoked before the item is detached. If the parent lookup then fails,
            // the command stays revoked but the item remains in place.
            m_actApp.RevokeCommand(path);

            var menuItem = m_actApp.Explorer.CommandBarCollection["Tools"].ControlCollection[path];

            var parent = m_actApp.Explorer.CommandBarCollection["Tools"].ControlCollection[GetNameFromPath(path)];
            if (parent == null)
                return;

            parent.RemoveSubItem(menuItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCommand(string command)
        {
            Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] mutableEntityeFieldDescriptors;
            RecordType recordType;

            // A null view name becomes empty, matches no record type, and the method returns
            // without showing anything.
            var viewName = m_actApp.CurrentViewName ?? string.Empty;

            // The record types are tested in a fixed order, and the first match decides both
            // recordType and the descriptor source.
            if (LocalizedStrings.MatchesRecordType(RecordType.Contact, viewName))
            {
                recordType = RecordType.Contact;
                mutableEntityeFieldDescriptors = m_actApp.ActFramework.Contacts.GetContactFieldDescriptors();
            }
            else if (LocalizedStrings.MatchesRecordType(RecordType.Company, viewName))
            {
                recordType = RecordType.Company;
                mutableEntityeFieldDescriptors = m_actApp.ActFramework.Companies.GetCompanyFieldDescriptors();
            }
            else if (LocalizedStrings.MatchesRecordType(RecordType.Group, viewName))
            {
                recordType = RecordType.Group;
                mutableEntityeFieldDescriptors = m_actApp.ActFramework.Groups.GetGroupFieldDescriptors();
            }
            else if (LocalizedStrings.MatchesRecordType(RecordType.Opportunity, viewName))
            {
                recordType = RecordType.Opportunity;
                mutableEntityeFieldDescriptors = m_actApp.ActFramework.Opportunities.GetMutableEntityFieldDescriptors();
            }
            else
            {
                return;
            }

            var f = new CopyForm(m_actApp,
                mutableEntityeFieldDescriptors,
                recordType);

            // ShowDialog is modal; the finally block disposes the form even if showing it throws.
            try
            {
                f.ShowDialog();
            }
            finally
            {
                f.Dispose();
            }
        }
    }
}
