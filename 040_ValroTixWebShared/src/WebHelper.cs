using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using Act.Shared.Collections;
using Act.Shared;
using System.Collections.Generic;
using Act.Framework;
using A = Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared.Licensing;

namespace ValroTix.Web.Shared
{
	public static class WebHelper
	{
		/// <summary>The session key of the query being edited (the query editor keeps its WebQueryConfig there).</summary>
		public const string SES_MODEL_SCOPE = "QueryConfig";
		/// <summary>The page-refresh value that asks the opening page for no refresh.</summary>
		public const string REFRESH_NONE = "0";
		/// <summary>
		/// Returns true if the current user's Role is acting as an Administrator.
		/// </summary>
		public static bool IsAdmin(ActFramework f, LicenseManager lm)
		{
			// Throws unless the tier is Premium and the serial is Premium Plus. A Manager counts
			// as an administrator here.
			if (lm.ProductTier == ProductTier.Premium)
			{
				if (!lm.IsSerialPremiumPlus)
				{
					throw new Exception(GetResourceString(24));
				}
				else
				{
					return ((f.CurrentUser.Role == f.Roles.Role_Administrator ||
					         f.CurrentUser.Role == f.Roles.Role_Manager));
				}
			}
			else
			{
				throw new Exception(GetResourceString(24));
			}
		}

		/// <summary>
		/// Returns true if the user's Role is Standard. Admin's are automatically
		/// considered a user with Standard or greater rights to record data.
		/// </summary>
		public static bool IsStdUserOrHigher(ActFramework f, LicenseManager lm)
		{
			// Uses the same licence checks as IsAdmin; any role other than these three returns
			// false.
			if (lm.ProductTier != ProductTier.Premium)
			{
				throw new Exception(GetResourceString(24));
			}
			else
			{
				if (!lm.IsSerialPremiumPlus)
				{
					throw new Exception(GetResourceString(24));
				}
				else
				{
					if (f.CurrentUser.Role == f.Roles.Role_Administrator ||
					    f.CurrentUser.Role == f.Roles.Role_Manager ||
					    f.CurrentUser.Role == f.Roles.Role_Standard)
					{
						return true;
					}
					return false;
				}
			}
		}

		/// <summary>
		/// This method may be used to examine an HttpRequest during Page_Load().
		/// Some requests may include tokens or flags in the QueryString or Form
		/// that are picked up in the Request by this method.
		/// </summary>
		public static string GetRequestVariable(Page o, string caller)
		{
			try
			{
				// The indexer searches the query string, form, cookies and server variables, and
				// yields null when the name is absent. "" comes back only when the lookup throws.
				return o.Request[caller];
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Returns the amount of pixels width that a given width in characters would
		/// display.
		/// </summary>
		public static int CalculateLabelWidth(int characters)
		{
			// 5 px per character plus 3, so 10 characters give 53.
			return characters * 5 + 3;
		}

		/// <summary>
		/// Returns the amount of pixels width that a given width in characters would
		/// display.
		/// </summary>
		public static int CalculateLabelWidth2(int characters)
		{
			// 8 px per character with no padding, so 10 characters give 80.
			return characters * 8;
		}

		public static ContactList GetContactsByIDs(ActFramework f, List<Guid> ids)
		{
			return f.Contacts.GetContactsByID(new SortCriteria[] {}, ids.ToArray());
		}

		public static CompanyList GetCompaniesByIDs(ActFramework f, List<Guid> ids)
		{
			return f.Companies.GetCompaniesByID(new SortCriteria[] {}, ids.ToArray());
		}

		public static GroupList GetGroupsByIDs(ActFramework f, List<Guid> ids)
		{
			return f.Groups.GetGroupsByID(new SortCriteria[] {}, ids.ToArray());
		}

		public static OpportunityList GetOpportunitiesByIDs(ActFramework f, List<Guid> ids)
		{
			return f.Opportunities.GetOpportunitiesByID(new SortCriteria[] {}, ids.ToArray());
		}

		internal static Activity FindActivityById(object framework,
		                                          object activityId)
		{
			try
			{
				// A null or non-Guid id makes Parse throw; that is caught, and null is returned.
				Guid id = Guid.Parse(activityId == null ? "" : activityId.ToString());

				foreach (Activity o in ((ActFramework)framework).Activities
					                       .GetActivityInstancesByActivityId(new Guid[] { id }))
				{
					// Returns the first instance not yet cleared, or null if every one is cleared.
					if (o.IsCleared)
						continue;
					return o;
				}
			}
			catch
			{
			}
			return null;
		}

		public static string RemoveTemplateFilesFolderFromPath(string path)
		{
			int i = path.IndexOf('\\');
			// Drops everything up to and including the first backslash, so "a\b\c" gives "b\c".
			// With no backslash, i is -1 and the whole path is returned.
			return path.Substring(i + 1, path.Length - i - 1);
		}

		public static string GetMainSupplementalFolder(string path)
		{
			int i;
			if (path.EndsWith(GetResourceString(102)))
			{
				path = path.TrimEnd('\\');
			}
			// Cuts at the last backslash, so "x\y\z" gives "x\y". A path without a backslash
			// throws ArgumentOutOfRangeException.
			i = path.LastIndexOf('\\');
			return path.Substring(0, i);
		}

		public static string GetSupplementalFolder(ActFramework f, SupplementalType t)
		{
			string path;
			path = f.SupplementalFileManager.Workgroup.GetTypePath(t, true);
			// An empty path throws here.
			if (path.Substring(path.Length - 1, 1).Equals(GetResourceString(102))
				== false)
			{
				path = path + GetResourceString(102);
			}
			return path;
		}

		//A method for accessing the HttpSessionState class
		//It includes catch all exceptions.
		public static string GetSessionVariableString(HttpSessionState session,
		                                              string key)
		{
			try
			{
				// A missing key gives null, whose ToString throws and is caught, so missing and
				// failing lookups both return "".
				return session[key].ToString();
			}
			catch
			{
			}
			return "";
		}

		//A method for accessing the HttpSessionState class
		//It includes catch all exceptions.
		public static object GetSessionVariable(HttpSessionState session,
		                                        string key)
		{
			try
			{
				return session[key];
			}
			catch
			{
			}
			return null;
		}

		//A method for adding or setting session variables to the Current HttpSessionState class
		public static void AddOrSetSessionVariable(HttpSessionState session,
		                                           string key,
		                                           object obj)
		{
			// Unlike the getters, nothing here is caught, so a null session throws.
			if (session[key] == null)
			{
				session.Add(key, obj);
			}
			else
			{
				session[key] = obj;
			}
		}

		public static string GetObjectValue(object o)
		{
			if (o != null)
			{
				return o.ToString();
			}
			return "";
		}

		internal static string GetResourceString(int index)
		{
			return c.LabelStore.GetString(index) as string;
		}
	}
}
