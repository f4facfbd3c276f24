using System;
using System.DirectoryServices.AccountManagement;
using AdminLogger;

namespace MibeNo
{
	/// <summary>
	/// Checks a Windows account's password against this machine (for a local account) or against
	/// its domain.
	/// </summary>
	public class NetworkAuthentication
	{
		public static bool IsValidUser(string userName, string password, string domain, Logger log)
		{
			log.AddLog("Validating Windows account " + domain + "\\" + userName);

			// The machine's own name stands for its local accounts, as in the account page's list.
			bool local = domain == null || domain.Length == 0 || string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
			using (PrincipalContext context = local ? new PrincipalContext(ContextType.Machine) : new PrincipalContext(ContextType.Domain, domain))
			{
				bool valid = context.ValidateCredentials(userName, password);
				log.AddLog(valid ? "Account valid" : "Account not valid");
				return valid;
			}
		}
	}
}
