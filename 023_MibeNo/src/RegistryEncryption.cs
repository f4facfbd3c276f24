using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace MibeNo
{
	/// <summary>
	/// Reads the account the web site impersonates, as aspnet_setreg stores it: the values userName
	/// ("DOMAIN\user") and password under HKLM\Software\AspNetProcess\ASPNET_SETREG, each
	/// protected with the machine's data protection key.
	/// </summary>
	public class RegistryEncryption
	{
		private const string SETREG_KEY = @"Software\AspNetProcess\ASPNET_SETREG";

		/// <summary>
		/// Returns false, with empty values, when the key or a value is missing or cannot be
		/// decrypted.
		/// </summary>
		public static bool GetImpersonatingUserAndPassword(out string domain, out string userName, out string password)
		{
			domain = "";
			userName = "";
			password = "";
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SETREG_KEY))
				{
					if (key == null)
						return false;
					string account = Unprotect(key.GetValue("userName") as byte[]);
					string secret = Unprotect(key.GetValue("password") as byte[]);
					if (account == null || secret == null)
						return false;

					// A name without a domain part is a local account of this machine.
					int slash = account.LastIndexOf('\\');
					domain = slash < 0 ? Environment.MachineName : account.Substring(0, slash);
					userName = account.Substring(slash + 1);
					password = secret;
					return true;
				}
			}
			catch (Exception)
			{
				domain = userName = password = "";
				return false;
			}
		}

		/// <summary>
		/// aspnet_setreg writes the text as UTF-16 with a closing null character.
		/// </summary>
		private static string Unprotect(byte[] data)
		{
			if (data == null)
				return null;
			byte[] plain = ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
			return Encoding.Unicode.GetString(plain).TrimEnd('\0');
		}
	}
}
