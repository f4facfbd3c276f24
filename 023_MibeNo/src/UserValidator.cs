/*
 * Prompts for database credentials and checks on a background thread that they log on and hold an
 * administrator role. While the check runs, the UI thread shows a Wait dialog if it takes longer
 * than about a second. Validate loops over at most three login prompts, each calling
 * ASyncIsActAdminUser, which starts IsActAdminUser through a delegate and returns the shared
 * validateResult field. The worker and its completion callback close the dialog through
 * CloseWaitDialog, which passes the close to the parent form's thread when needed.
 */
using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Data;
using Features = Act.Framework.Features;
using System.Resources;
using System.Threading;
using System.Reflection;

namespace MibeNo
{
	public class UserValidator
	{
		private ActFramework framework;
		private IsAdminUser isAdminDelegate;
		private ResourceManager resMan;
		private Wait waitDlg;
		private LogonResult validateResult;
		private Form parent;
		
		public UserValidator(ActFramework fw, Form parentForm)
		{
			this.validateResult = LogonResult.InvalidLogon;
			this.framework = fw;
			this.parent = parentForm;
			resMan = new ResourceManager( "MibeNo.Strings",typeof(UserValidator).Module.Assembly );
		}
		
		/// <summary>
		/// Prompts at most three times while the result stays InvalidLogon, and cancelling a prompt
		/// stops at once. NotAnAdmin is turned back into InvalidLogon so the user is asked again,
		/// while Success, MissingDatabase and WrongVersion end the loop. userName and password hold
		/// the last values entered, or null if no prompt was confirmed.
		/// </summary>
		public LogonResult Validate(bool showErrorMsg, string host, string dbName, out string userName, out string password)
		{
			LogonResult result = LogonResult.InvalidLogon;
			userName = null;
			password = null;
			
			if (IsCurrentDb(dbName, host))
			{
				result = LogonResult.Success;
			}
			else
			{
				for (int i = 0; i < 3 && result == LogonResult.InvalidLogon; i++)
				{
					Login login = new Login(dbName);
					if (DialogResult.OK != login.ShowDialog())
					{
						break;
					}

					userName = login.UserName;
					password = login.Password;

					result = ASyncIsActAdminUser(userName, password, host, dbName);
					
					switch(result)
					{
						case LogonResult.InvalidLogon:
							MessageBox.Show(parent, resMan.GetString("CantLogonACTDatabase"), resMan.GetString("AppName"));
							break;
						// Both failure kinds share one message, which is shown only when
						// showErrorMsg is set.
						case LogonResult.MissingDatabase:
						case LogonResult.WrongVersion:
							if (showErrorMsg)
								MessageBox.Show(parent, resMan.GetString("ProductVersionMismatchException"), resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						case LogonResult.NotAnAdmin:
							result = LogonResult.InvalidLogon;
							MessageBox.Show(parent, resMan.GetString("NotAnAdmin"), resMan.GetString("AppName"));
							break;
					}
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Can be called from the worker thread. When waitDlg belongs to another thread, the close
		/// is sent through Invoke to the parent AdminPanel's CloseWaitDlg; otherwise the dialog is
		/// closed directly. waitDlg must be non-null because its InvokeRequired is read first, and
		/// every caller checks this.
		/// </summary>
		public void CloseWaitDialog()
		{
			if (this.waitDlg.InvokeRequired)
			{
				AdminPanel.CloseWaitDialog addr = new AdminPanel.CloseWaitDialog(((AdminPanel)this.parent).CloseWaitDlg);
				this.parent.Invoke(addr, new Object[] { this });
			}
			else
			{
				if (waitDlg != null)
					waitDlg.Close();
			}
		}

		private bool IsCurrentDb(string dbName, string dbHost)
		{
			return false;
		}
		
		/// <summary>
		/// No dialog appears if the check finishes at once or within one second. Otherwise a modal
		/// Wait dialog blocks here until the worker or the callback closes it. waitDlg is set only
		/// once the dialog is shown, and the Shown handler closes it at once if the work finished
		/// in between.
		/// </summary>
		private LogonResult ASyncIsActAdminUser(string userName, string password, string host, string dbName)
		{
			isAdminDelegate = new IsAdminUser(IsActAdminUser);
			AsyncCallback callback = new AsyncCallback(AdminUserCallback);
			IAsyncResult wait = isAdminDelegate.BeginInvoke(userName, password, host, dbName, callback, null);

			if (wait.IsCompleted)
				return validateResult;
			Thread.Sleep(1000);
			if (wait.IsCompleted)
				return validateResult;

			// Show Waiting dialog
			Wait dlg = new Wait();
			dlg.Shown += delegate
			{
				waitDlg = dlg;
				if (wait.IsCompleted)
					dlg.Close();
			};
			dlg.ShowDialog(parent);


			return validateResult;

		}
		private delegate void IsAdminUser(string userName, string password, string host, string dbName);
		/// <summary>
		/// Runs on a pool thread. It logs on with a new ActFramework, stores the outcome in
		/// validateResult and logs off after the role check. A user counts as an administrator when
		/// the role can use Database_ManageInfrastructure or is Role_Administrator.
		/// </summary>
		private void IsActAdminUser(string userName, string password, string host, string dbName)
		{
			// Unknown means no exception has decided the result yet. Each catch below maps one
			// logon failure to MissingDatabase, InvalidLogon or WrongVersion, and any other
			// exception counts as WrongVersion.
			validateResult = LogonResult.Unknown;
			ActFramework fw = new ActFramework();
			try
			{
				fw.LogOn(userName, password, host, dbName);
			}
			catch (System.UnauthorizedAccessException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.LockedDatabaseException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.PendingLockDatabaseException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.InactiveUserException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.InvalidLogonException e)
			{
				validateResult = LogonResult.InvalidLogon;
			}
			catch(Act.Framework.LanguageMismatchException e)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.SQLVersionException e)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.CumulativeUserCountException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.SQLMissingLoginException e)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.MaximumActiveUsersException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.SuspiciousMasterUserException e)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.ProductVersionMismatchException e)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.SchemaVersionMismatchException)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.FrameworkVersionMismatchException)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch(Act.Framework.MissingDatabaseException)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Framework.MissingMasterDatabaseException)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch(Act.Data.DatabaseAccessException)
			{
				validateResult = LogonResult.MissingDatabase;
			}
			catch (Act.Framework.ActVersionMismatchException)
			{
				validateResult = LogonResult.WrongVersion;
			}
			catch (Exception e)
			{
				validateResult = LogonResult.WrongVersion;
			}
			// if not logged in
			if (validateResult != LogonResult.Unknown)
			{
				if (waitDlg != null)
					CloseWaitDialog();
				return;
			}

			// No exception but not logged on is treated as invalid credentials.
			if (validateResult == 0 && !fw.IsLoggedOn)
			{
				validateResult = LogonResult.InvalidLogon;
				if (waitDlg != null)
					CloseWaitDialog();
				return;
			}

			// if not admin
			if (!fw.CurrentUser.Role.CanI(Features.FeatureManager.Database_ManageInfrastructure) && fw.CurrentUser.Role != fw.Roles.Role_Administrator)
			{
				validateResult = LogonResult.NotAnAdmin;
			}
			else
			{
				validateResult = LogonResult.Success;
			}
			fw.LogOff();

			if (waitDlg != null)
				CloseWaitDialog();

		}

		/// <summary>
		/// Completion callback for the delegate. It ends the asynchronous call and closes the
		/// dialog again if one has been set.
		/// </summary>
		private void AdminUserCallback(IAsyncResult result)
		{
			isAdminDelegate.EndInvoke(result);
			
			if (waitDlg != null)
				CloseWaitDialog();
		}
		


	}
}
