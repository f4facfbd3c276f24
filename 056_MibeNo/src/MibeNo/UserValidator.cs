/*
 * Checks that credentials entered by the user log on to a given ACT database and belong to an
 * administrator. Validate shows a Login dialog up to three times and passes each attempt to
 * ASyncIsActAdminUser, which runs IsActAdminUser on a pool thread and shows a modal Wait dialog if
 * the logon takes more than about a second. The worker writes its outcome into validateResult and
 * closes the dialog through CloseWaitDialog, which marshals to the parent form's thread. Once
 * ShowDialog returns, the UI thread reads validateResult, shows the matching message box and
 * decides whether to ask again.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using Act.Framework;
using Act.Framework.Features;
using Act.Data;

namespace MibeNo
{
	/// <summary>
    /// Summary description for UserValidator.
	/// </summary>
	public class UserValidator
	{
		private ActFramework framework;
		/// <summary>
		/// Kept in a field so AdminUserCallback can call EndInvoke on the same delegate instance
		/// that began the call, as the async delegate pattern requires.
		/// </summary>
		private IsAdminUser isAdminDelegate;
        private ResourceManager resMan;
		/// <summary>
		/// Null until the current Wait dialog has been shown; the worker and the callback test it
		/// before closing.
		/// </summary>
		private Wait waitDlg;
        /// <summary>
        /// Shared between the worker thread, which writes each attempt's outcome, and the UI
        /// thread, which returns it after the wait.
        /// </summary>
        private LogonResult validateResult = LogonResult.InvalidLogon;
        private Form parent;

		public UserValidator(ActFramework fw, Form parentForm)
		{
			framework = fw;
            this.parent = parentForm;

			resMan = new ResourceManager("MibeNo.Strings", typeof(UserValidator).Module.Assembly);
		}

        /// <summary>
        /// Returns the last attempt's outcome, with NotAnAdmin reported as InvalidLogon; a cancel
        /// or three rejected attempts give InvalidLogon. userName and password keep the last
        /// confirmed entries, or stay null if the first dialog was cancelled.
        /// </summary>
        public LogonResult Validate(bool showErrorMsg, string host, string dbName, out string userName, out string password)
		{
            LogonResult result = LogonResult.InvalidLogon;
            userName = null;
            password = null;

            // IsCurrentDb always returns false, so every call goes through the login dialog.
            if (IsCurrentDb(dbName, host))
            {
                result = LogonResult.Success;
            }
            else
            {
                bool cont = true;
                // At most three attempts; the loop also stops on cancel, or as soon as an attempt
                // yields anything but InvalidLogon, so a version or database error is not retried.
                for (int i = 0; (i < 3) && (cont) && (result == LogonResult.InvalidLogon); i++)
                {
                    Login login = new Login(dbName);
                    if (login.ShowDialog() != DialogResult.OK)
                    {
                        cont = false;
                        break;
                    }
                    userName = login.UserName;
                    password = login.Password;
                    // Blocks the UI thread until the worker finishes, possibly inside the modal
                    // Wait dialog.
                    result = this.ASyncIsActAdminUser(userName, password, host, dbName);
                    switch (result)
                    {
                        case LogonResult.InvalidLogon:
                            MessageBox.Show(parent, resMan.GetString("CantLogonACTDatabase"), resMan.GetString("AppName"));
                            break;
                        case LogonResult.MissingDatabase:
                        case LogonResult.WrongVersion:
                            if (showErrorMsg)
                            {
                                MessageBox.Show(parent, resMan.GetString("ProductVersionMismatchException"), resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                            }
						    break;
                        case LogonResult.NotAnAdmin:
                            // Turned into InvalidLogon so the loop asks again, up to the
                            // three-attempt limit.
                            result = LogonResult.InvalidLogon;
                            MessageBox.Show(parent, resMan.GetString("NotAnAdmin"), resMan.GetString("AppName"));
						    break;
                    }
                }
            }
            return result;
		}

		public void CloseWaitDialog()
		{
			// On the worker thread the close is marshalled through the parent, which must then be
			// an AdminPanel, and this validator is passed as the argument; on the UI thread the
			// dialog is closed directly.
			if ( waitDlg.InvokeRequired )
			{
                AdminPanel.CloseWaitDialog waitDlgDelegate = new AdminPanel.CloseWaitDialog(((AdminPanel)parent).CloseWaitDlg);
				parent.Invoke( waitDlgDelegate, new object[] {this} );
			}
			else if ( waitDlg != null )
			{
				waitDlg.Close();
			}
		}

        private bool IsCurrentDb( string dbName, string dbHost )
        {
            return false;
        }

        private LogonResult ASyncIsActAdminUser( string userName, string password, string host, string dbName )
        {
            this.isAdminDelegate = new IsAdminUser(this.IsActAdminUser);
            AsyncCallback cb = new AsyncCallback(this.AdminUserCallback);

            IAsyncResult res = isAdminDelegate.BeginInvoke(userName, password, host, dbName, cb, null);
            // Completion is checked twice, at once and after one second, so a fast logon returns
            // without flashing the Wait dialog.
            if (res.IsCompleted)
            {
                return this.validateResult;
            }

            Thread.Sleep(1000);
            if (res.IsCompleted)
            {
                return this.validateResult;
            }

            Wait dlg = new Wait();
            // The dialog is handed to the worker only once it is shown, and closed at once if the
            // worker already ended, so a close cannot come before ShowDialog.
            dlg.Shown += delegate
            {
                this.waitDlg = dlg;
                if (res.IsCompleted)
                {
                    dlg.Close();
                }
            };
            // Modal; returns once the worker or the callback closes it, after which validateResult
            // holds this attempt's outcome.
            dlg.ShowDialog(parent);
            return this.validateResult;
        }

        private void IsActAdminUser(string userName, string password, string host, string dbName)
        {
            // Unknown marks that no exception was caught: any catch below replaces it, and only a
            // run that throws nothing reaches the role check.
            validateResult = LogonResult.Unknown;
            ActFramework fw = new ActFramework();
            try
            {
                // Lock, access, inactive-user and user-count failures and missing databases map to
                // MissingDatabase. Language, SQL and version mismatches and any unlisted exception
                // map to WrongVersion. Only InvalidLogonException maps to InvalidLogon.
                fw.LogOn(userName, password, host, dbName);
            }
            catch (UnauthorizedAccessException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (LockedDatabaseException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (PendingLockDatabaseException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (InactiveUserException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (InvalidLogonException)
            {
                validateResult = LogonResult.InvalidLogon;
            }
            catch (LanguageMismatchException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (SQLVersionException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (CumulativeUserCountException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (SQLMissingLoginException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (MaximumActiveUsersException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (SuspiciousMasterUserException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (ProductVersionMismatchException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (SchemaVersionMismatchException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (FrameworkVersionMismatchException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (MissingDatabaseException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (MissingMasterDatabaseException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (DatabaseAccessException)
            {
                validateResult = LogonResult.MissingDatabase;
            }
            catch (ActVersionMismatchException)
            {
                validateResult = LogonResult.WrongVersion;
            }
            catch (Exception)
            {
                validateResult = LogonResult.WrongVersion;
            }

            if (validateResult != LogonResult.Unknown)
            {
                if (waitDlg != null)
                {
                    this.CloseWaitDialog();
                }
                return;
            }

            if (validateResult == LogonResult.InvalidLogon && !fw.IsLoggedOn)
            {
                validateResult = LogonResult.InvalidLogon;
                if (waitDlg != null)
                {
                    this.CloseWaitDialog();
                }
                return;
            }

            // The user counts as an administrator if the role grants Database_ManageInfrastructure
            // or is the built-in administrator role; the temporary framework logs off only on this
            // path.
            if (!fw.CurrentUser.Role.CanI(FeatureManager.Database_ManageInfrastructure) && 
                !(fw.CurrentUser.Role == fw.Roles.Role_Administrator))
            {
                validateResult = LogonResult.NotAnAdmin;
            }
            else
            {
                validateResult = LogonResult.Success;
            }

            fw.LogOff();
            if (waitDlg != null)
            {
                this.CloseWaitDialog();
            }
        }

		private void AdminUserCallback(IAsyncResult result)
		{
			// Ends the call on the delegate that began it; closing here as well covers a dialog
			// that was set after the worker made its own check.
			this.isAdminDelegate.EndInvoke( result );
			if (waitDlg != null)
			{
				this.CloseWaitDialog();
			}
		}

        private delegate void IsAdminUser(string userName, string password, string host, string dbName);
	}
}
