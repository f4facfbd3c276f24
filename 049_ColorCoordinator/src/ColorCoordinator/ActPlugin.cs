/*
 * Adds a menu button for the plugin to the host application once a user logs on, and only if that
 * user's role is allowed to use it. OnLoad keeps the application and its framework, then
 * subscribes to logon, logoff and view load and unload events. After logon, OnAfterLogon builds a
 * path under the workgroup folder, passes it to the activity store, decides the permission flag
 * and places the button in a named menu. Matching views get the same button on their first
 * toolbar, and clicking it opens FormMain as a modal dialog. The permission flag and button fields
 * link the handlers, logoff clears them, and each host API call goes through a small static helper
 * that takes object arguments and casts them.
 */
using System;
using System.Linq;

namespace ColorCoordinator
{
    public partial class ActPlugin : Act.UI.IPlugin
    {
        /// <summary>
        /// Set in OnLoad and used for every command-bar lookup; RemovePluginsMenu does nothing
        /// while it is still null.
        /// </summary>
        internal Act.UI.ActApplication Application;
        /// <summary>
        /// Taken from Application in OnLoad; IsUserAllowed returns false while it is null, and it
        /// is the framework passed to LoadFile and ActivityStore.ApplyAll.
        /// </summary>
        internal Act.Framework.ActFramework Framework;
        /// <summary>
        /// Replaced by a new button on each CreatePluginsMenu call and set to null at logoff;
        /// OnViewLoaded returns early while it is null, so toolbars get a button only after the
        /// menu has been built.
        /// </summary>
        private Act.UI.Core.CommandBarButton _mainMenuButton;
        /// <summary>
        /// After the first matching view loads, this holds the same object as _mainMenuButton.
        /// Logoff does not clear it, so OnViewUnloaded can still act on the button from an earlier
        /// session.
        /// </summary>
        private Act.UI.Core.CommandBarButton _toolbarButton;
        /// <summary>
        /// The workgroup folder combined with a resource-string file name, set at logon and cleared
        /// to null at logoff; TryLoadFile reads its current value.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Worked out once per logon by IsUserAllowed; OnMenuClick and OnViewLoaded do nothing
        /// while it is false.
        /// </summary>
        private bool _isPluginExecutionEnabled;
        #region • Fields (Read-Only) •

        /// <summary>
        /// Parsed from a resource string in the static constructor and compared with the user's
        /// role ID as the final test in IsUserAllowed. A string that is not in GUID format makes
        /// new Guid throw, and the type then fails to initialise.
        /// </summary>
        private readonly static Guid gu_ApplicationRoleID;

        #endregion • Fields (Read-Only) •

        /// <summary>
        /// Returns the path built in OnAfterLogon, or null before the first logon and after logoff.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetFilePath()
        {
            return _filePath;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActPlugin()
        {
            // The static constructor has already run InitializeAssembly before any instance
            // exists, so creating the first instance calls Bootstrapper.Initialize at least twice.
            InitializeAssembly();
            InitializeInstance(this);
        }

        #region • IPlugin Members •

        /// <summary>
        /// Host entry point. Nothing is built here, because the menu depends on the logged-on
        /// user's role, which is only known after the AfterLogon event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLoad(Act.UI.ActApplication actApp)
        {
            this.Application = actApp;

            // The cast fixes the field's type, and the other instance methods use this field from
            // then on.
            Framework = (Act.Framework.ActFramework)GetFramework(Application);

            AddAfterLogonHandler(Application, new EventHandler(OnAfterLogon));
            AddBeforeLogoffHandler(Application, new EventHandler(OnBeforeLogoff));

            AddViewLoadedHandler(Application, new Act.UI.ViewEventHandler(OnViewLoaded));
            AddViewUnloadedHandler(Application, new Act.UI.ViewEventHandler(OnViewUnloaded));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnUnLoad()
        {
        }

        #endregion • IPlugin Members •

        #region --- Private Members for Methods ---

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAfterLogon(object sender, EventArgs e)
        {
            // Reads the framework again from Application rather than from the Framework field.
            // Path.Combine returns the second part alone if it is rooted, and throws if either
            // part is null, which would stop the rest of this handler.
            _filePath = (string)CombinePaths(GetWorkgroupPath(GetWorkgroup(GetSupplementalFileManager(GetFramework(Application)))), GetResourceString(0));

            // The result of LoadFile is discarded and any exception is swallowed, so logon always
            // goes on to the role check, and that check alone decides whether the menu appears.
            try
            {
                LoadFile(Framework, _filePath);
            }
            catch
            { }

            // Recomputed on every logon, so a different user logging on in the same session gets
            // their own result.
            _isPluginExecutionEnabled = IsUserAllowed();

            if (_isPluginExecutionEnabled == false) { return; }

            // Only reached for allowed users; denied users get no menu button, so no toolbar
            // button follows either.
            CreatePluginsMenu();
        }

        /// <summary>
        /// Checks run in this order: no framework, no current user or a null role gives false. A
        /// role whose real name equals any of three resource strings, ignoring case, gives true.
        /// Otherwise the answer is whether the role ID equals gu_ApplicationRoleID. Any exception
        /// along the way also gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsUserAllowed()
        {
            if (null == Framework)
                return false;

            try
            {
                if (GetCurrentUser(Framework) == null) { return false; }

                // Uses the == operator on Role against null, through AreRolesEqual.
                if (AreRolesEqual(GetUserRole(GetCurrentUser(Framework)), null)) { return false; }

                Act.Framework.Roles.Role cUserRole = (Act.Framework.Roles.Role)GetUserRole(GetCurrentUser(Framework));

                // A null or non-string real name becomes an empty string, so the comparisons below
                // never receive null.
                var cRoleName = GetRoleRealName(cUserRole) as string ?? string.Empty;

                // OrdinalIgnoreCase means a role name that differs from a listed name only in
                // letter case still matches.
                if (AreStringsEqualIgnoreCase(cRoleName, GetResourceString(18), StringComparison.OrdinalIgnoreCase)
                || AreStringsEqualIgnoreCase(cRoleName, GetResourceString(48), StringComparison.OrdinalIgnoreCase)
                || AreStringsEqualIgnoreCase(cRoleName, GetResourceString(96), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Used only when no name matched, so a renamed role can still qualify through its
                // fixed ID.
                return AreGuidsEqual(GetRoleId(cUserRole), gu_ApplicationRoleID);
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Calls LoadFile again with the current path. Any exception becomes false, so callers
        /// cannot tell a thrown error from a false result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool TryLoadFile()
        {
            try
            {
                return LoadFile(Framework, _filePath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the items and the framework to ActivityStore.ApplyAll and returns its count. Any
        /// exception turns into 0, which looks the same as a run that applied nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int RunForItems(System.Collections.Generic.IEnumerable<App.Records.Entry> items)
        {
            try
            {
                return Services.ActivityStore.ApplyAll(Framework, items);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Removes the previous button, builds a new one named after the product, wires its click
        /// and icon, then places it at position 6 of a named control inside a named command bar.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreatePluginsMenu()
        {
            // Remove previous menu (if any).
            RemovePluginsMenu();

            // Create menu and add it to the new Plugins menu.
            _mainMenuButton = new Act.UI.Core.CommandBarButton((string)GetProductName(), (string)GetProductName(), (EventHandler)null, (string)GetResourceString(128), string.Empty);

            // The click handler is attached to this new button; the previous button is dropped
            // without its handler being detached.
            AddClickHandler(_mainMenuButton, new Act.UI.Core.CommandBarControl.ItemClicked(OnMenuClick));

            // Set up the Plugin Assembly's main menu item icon.
            try
            {
                // A failure here only shows a message box, and the menu is still added without an
                // icon.
                SetIcon(_mainMenuButton, GetMenuIcon());
            }
            catch (Exception ex)
            {
                // The text is a localized prefix followed by the exception message, and the
                // caption is also localized.
                ShowMessage(Application, ConcatStrings(Localize(GetResourceString(232)), GetExceptionMessage(ex)), Localize(GetResourceString(258)));
            }

            {
                // Same bar and control names as RemovePluginsMenu, so the two methods work on the
                // same menu.
                var cCommandBar = (Act.UI.Core.CommandBarControl)GetControl(GetControlCollection(GetCommandBar(GetCommandBarCollection2(GetExplorer(Application)), GetResourceString(272))), GetResourceString(306));

                // RemovePluginsMenu removes only the exact previous instance; this check also
                // catches any other sub-item carrying the same command string.
                if (HasSubItem(cCommandBar, GetCommand(_mainMenuButton)))
                {
                    var cEnumerator = (System.Collections.IEnumerator)GetArrayEnumerator(GetSubItems(cCommandBar));
                    ResetEnumerator(cEnumerator);

                    while (AdvanceEnumerator(cEnumerator))
                    {
                        // Sub-items that are not CommandBarButton are skipped.
                        if ((GetCurrent(cEnumerator) as Act.UI.Core.CommandBarButton) is Act.UI.Core.CommandBarButton cControl)
                        {
                            if (AreStringsEqual(GetCommand(cControl), GetCommand(_mainMenuButton)))
                            {
                                // Stops after the first match, so each call removes at most one
                                // duplicate button.
                                RemoveSubItem2(cCommandBar, cControl);
                                break;
                            }
                        }
                    }
                }

                // Add item to the plugins menu.
                AddSubItem2(cCommandBar, _mainMenuButton, 6);
            }
        }

        /// <summary>
        /// Returns early before OnLoad or before any menu exists. Removal targets the stored button
        /// instance, and any error is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemovePluginsMenu()
        {
            if (Application == null || _mainMenuButton == null)
                return;

            // If there was a plugin menu, then clear it out.
            try
            {
                // Same path as in CreatePluginsMenu: explorer, then command bar by name, then
                // control by name.
                var plugins = (Act.UI.Core.CommandBarControl)GetControl(GetControlCollection(GetCommandBar(GetCommandBarCollection2(GetExplorer(Application)), GetResourceString(272))), GetResourceString(306));

                if (HasSubItem(plugins, GetCommand(_mainMenuButton)))
                {
                    RemoveSubItem2(plugins, _mainMenuButton);
                }
            }
            catch
            { }
        }

        // This is the method that handles the menu click event.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMenuClick(object sender, EventArgs e)
        {
            // Checked again because the button can outlive a change in the permission flag.
            if (_isPluginExecutionEnabled == false) { return; }

            // The form receives this plugin instance, and it is disposed once the modal dialog
            // returns.
            var cFormMain = new FormMain(this);
            ShowFormDialog(cFormMain);
            DisposeComponent(cFormMain);
        }

        #endregion --- Private Members for Methods ---

        /// <summary>
        /// Resolves the name again on each read rather than caching it.
        /// </summary>
        public string ProductName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetProductName();
            }
        }

        /// <summary>
        /// RemovePluginsMenu needs _mainMenuButton to still be set, so it must run before the field
        /// is cleared. Clearing the flag and path then stops the click and view handlers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnBeforeLogoff(object sender, EventArgs e)
        {
            RemovePluginsMenu();
            _mainMenuButton = null;
            _isPluginExecutionEnabled = false;
            _filePath = null;
        }

        /// <summary>
        /// True only for a Windows Forms control whose Tag text exactly equals one of eight
        /// resource strings, using case-sensitive ordinal ==. A non-control sender or a null Tag
        /// gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool CheckTargetView(object sender)
        {
            System.Windows.Forms.Control cControl = (sender as System.Windows.Forms.Control);

            if (cControl == null)
            {
                return false;
            }

            if (GetControlTag(cControl) == null)
            {
                return false;
            }

            string sControlTag = GetControlTag(cControl).ToString();

            // ToString on some types can return null, and that also counts as no match.
            if (sControlTag == null)
            {
                return false;
            }

            return AreStringsEqual(sControlTag, GetResourceString(880))
                || AreStringsEqual(sControlTag, GetResourceString(388))
                || AreStringsEqual(sControlTag, GetResourceString(442))
                || AreStringsEqual(sControlTag, GetResourceString(496))
                || AreStringsEqual(sControlTag, GetResourceString(546))
                || AreStringsEqual(sControlTag, GetResourceString(596))
                || AreStringsEqual(sControlTag, GetResourceString(646))
                || AreStringsEqual(sControlTag, GetResourceString(696));
        }

        /// <summary>
        /// Adds the menu's button object to the explorer command bar that shares its name with the
        /// view's first command bar, then records it for removal on unload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnViewLoaded(object sender, Act.UI.ViewEventArgs e)
        {
            if (_isPluginExecutionEnabled == false) { return; }

            if (_mainMenuButton == null) { return; }

            if (!IsTargetView(GetView(e))) { return; }

            // Only element 0 is used; an empty collection throws IndexOutOfRangeException here,
            // and this handler does not catch it.
            Act.UI.Core.CommandBar commandBar = (Act.UI.Core.CommandBar)((object[])GetCommandBars(GetView(e)))[0];

            object cCommandBar = GetCommandBar(GetCommandBarCollection2(GetExplorer(Application)), GetCommandBarName(commandBar));
            AddControl(GetControlCollection(cCommandBar), _mainMenuButton);
            // Remembered so that OnViewUnloaded removes the same object that was added.
            _toolbarButton = _mainMenuButton;
            // Hiding and then showing the bar leaves it visible, whatever its state before.
            SetVisible(cCommandBar, false);
            SetVisible(cCommandBar, true);
        }

        /// <summary>
        /// Depends only on _toolbarButton, not on the permission flag, so it still removes the
        /// button after logoff.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnViewUnloaded(object sender, Act.UI.ViewEventArgs e)
        {
            // Before any matching view has loaded, there is nothing to remove.
            if (_toolbarButton == null) { return; }

            if (!IsTargetView(GetView(e))) { return; }

            Act.UI.Core.CommandBar commandBar = (Act.UI.Core.CommandBar)((object[])GetCommandBars(GetView(e)))[0];

            // Finds the bar with the same name lookup as OnViewLoaded.
            RemoveControl(GetControlCollection(GetCommandBar(GetCommandBarCollection2(GetExplorer(Application)), GetCommandBarName(commandBar))), _toolbarButton);
        }

        /// <summary>
        /// Runs once per application domain, before the first instance or static member is used, so
        /// the role GUID is ready before any logon.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ActPlugin()
        {
            InitializeAssembly();
            gu_ApplicationRoleID = new Guid((string)GetResourceString(1232));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeAssembly()
        {
            Bootstrap.Bootstrapper.Initialize();
        }

        /// <summary>
        /// Each helper below casts its object arguments to the host or library type and makes one
        /// call or member access. An argument of another type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFramework(object application)
        {
            return ((Act.UI.ActApplication)application).ActFramework;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAfterLogonHandler(object application, object handler)
        {
            ((Act.UI.ActApplication)application).AfterLogon += (EventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddBeforeLogoffHandler(object application, object handler)
        {
            ((Act.UI.ActApplication)application).BeforeLogoff += (EventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddViewLoadedHandler(object application, object handler)
        {
            ((Act.UI.ActApplication)application).ViewLoaded += (Act.UI.ViewEventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddViewUnloadedHandler(object application, object handler)
        {
            ((Act.UI.ActApplication)application).ViewUnloaded += (Act.UI.ViewEventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSupplementalFileManager(object framework)
        {
            return ((Act.Framework.ActFramework)framework).SupplementalFileManager;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWorkgroup(object fileManager)
        {
            return ((Act.Framework.SupplementalFiles.SupplementalFileManager)fileManager).Workgroup;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWorkgroupPath(object workgroup)
        {
            return ((Act.Framework.SupplementalFiles.Workgroup)workgroup).Path;
        }

        /// <summary>
        /// Returns object, and callers cast it to string where a string is needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int index)
        {
            return ResourceProvider.StringTable.XTaM86g4HX(index);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object path1, object path2)
        {
            return System.IO.Path.Combine((string)path1, (string)path2);
        }

        /// <summary>
        /// Returns whatever ActivityStore.IsUserAuthorized reports for this framework and path;
        /// this method does not read the file itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LoadFile(object framework, object filePath)
        {
            return Services.ActivityStore.IsUserAuthorized(framework, filePath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentUser(object framework)
        {
            return ((Act.Framework.ActFramework)framework).CurrentUser;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserRole(object user)
        {
            return ((Act.Framework.Users.User)user).Role;
        }

        /// <summary>
        /// Both sides are cast first, so comparing with null works as long as the cast succeeds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreRolesEqual(object left, object right)
        {
            return (Act.Framework.Roles.Role)left == (Act.Framework.Roles.Role)right;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRoleRealName(object role)
        {
            return ((Act.Framework.Roles.Role)role).RealName;
        }

        /// <summary>
        /// Despite the name, how strings are compared depends only on the comparison argument
        /// passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqualIgnoreCase(object left, object right, StringComparison comparison)
        {
            return string.Equals((string)left, (string)right, comparison);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetRoleId(object role)
        {
            return ((Act.Framework.Roles.Role)role).RoleID;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreGuidsEqual(Guid left, Guid right)
        {
            return left == right;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetProductName()
        {
            return ProductInfo.StringResolver.ResolveText();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Act.UI.Core.CommandBarControl)control).Click += (Act.UI.Core.CommandBarControl.ItemClicked)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMenuIcon()
        {
            return ColorCoordinator.Properties.Resources.S8rf5Mng62();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIcon(object control, object icon)
        {
            ((Act.UI.Core.CommandBarControl)control).Icon = (System.Drawing.Icon)icon;
        }

        /// <summary>
        /// Passes the resource key object straight to the localization helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Localize(object key)
        {
            return Localization.LocalizationHelper.TranslateKey(key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(object owner, object text, object caption)
        {
            return System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)owner, (string)text, (string)caption);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExplorer(object application)
        {
            return ((Act.UI.ActApplication)application).Explorer;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommandBarCollection2(object explorer)
        {
            return ((Act.UI.Core.Explorer)explorer).CommandBarCollection;
        }

        /// <summary>
        /// Looks up the bar by name through the collection's string indexer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommandBar(object commandBars, object name)
        {
            return ((Act.UI.Core.CommandBars)commandBars)[(string)name];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlCollection(object commandBar)
        {
            return ((Act.UI.Core.CommandBar)commandBar).ControlCollection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControl(object controls, object name)
        {
            return ((Act.UI.Core.CommandBarControls)controls)[(string)name];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommand(object control)
        {
            return ((Act.UI.Core.CommandBarControl)control).Command;
        }

        /// <summary>
        /// Matches on the command string, not on object identity.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasSubItem(object control, object command)
        {
            return ((Act.UI.Core.CommandBarControl)control).ContainsSubItem((string)command);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSubItems(object control)
        {
            return ((Act.UI.Core.CommandBarControl)control).SubItems;
        }

        /// <summary>
        /// SubItems must be an Array for this cast to succeed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetArrayEnumerator(object array)
        {
            return ((System.Array)array).GetEnumerator();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResetEnumerator(object enumerator)
        {
            ((System.Collections.IEnumerator)enumerator).Reset();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Ordinal and case-sensitive; two nulls count as equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object left, object right)
        {
            return (string)left == (string)right;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveSubItem2(object control, object subItem)
        {
            ((Act.UI.Core.CommandBarControl)control).RemoveSubItem((Act.UI.Core.CommandBarControl)subItem);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AdvanceEnumerator(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// The index sets where the button goes among the sub-items; CreatePluginsMenu passes 6.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSubItem2(object control, object subItem, int index)
        {
            ((Act.UI.Core.CommandBarControl)control).AddSubItem((Act.UI.Core.CommandBarControl)subItem, index);
        }

        /// <summary>
        /// Blocks until the form closes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowFormDialog(object form)
        {
            return ((System.Windows.Forms.Form)form).ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((System.ComponentModel.Component)component).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object control)
        {
            return ((System.Windows.Forms.Control)control).Tag;
        }

        /// <summary>
        /// Throws NullReferenceException for a null string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException for any index outside 0 to Length - 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetView(object eventArgs)
        {
            return ((Act.UI.ViewEventArgs)eventArgs).View;
        }

        /// <summary>
        /// Forwards the view object as the sender, so only views that are Windows Forms controls
        /// can match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsTargetView(object view)
        {
            return CheckTargetView(view);
        }

        /// <summary>
        /// The caller casts the result to object[] and reads element 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommandBars(object view)
        {
            return ((Act.UI.IView)view).GetCommandBarCollection();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommandBarName(object commandBar)
        {
            return ((Act.UI.Core.CommandBar)commandBar).Name;
        }

        /// <summary>
        /// The int returned by Add is ignored by OnViewLoaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddControl(object controls, object control)
        {
            return ((Act.UI.Core.CommandBarControls)controls).Add((Act.UI.Core.CommandBarControl)control);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVisible(object commandBar, bool isVisible)
        {
            ((Act.UI.Core.CommandBar)commandBar).IsVisible = isVisible;
        }

        /// <summary>
        /// Removes by object reference, matching the button added in OnViewLoaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveControl(object controls, object control)
        {
            ((Act.UI.Core.CommandBarControls)controls).Remove((Act.UI.Core.CommandBarControl)control);
        }
    }
}
