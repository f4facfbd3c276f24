/*
 * Stores and reads an ActFramework and an HttpSessionState in the current request's session under
 * two fixed keys. Every caller shares one instance, yet each user's session keeps its own objects.
 * Both getters return null when nothing was stored or the entry has another type, and every call
 * needs HttpContext.Current with a session.
 */
using System;
using System.Web;
using Act.Framework;
using System.Web.SessionState;

namespace ValroTix.Web.Shared
{
	[Serializable]
	public sealed partial class FwkHelper
	{
		private static readonly FwkHelper _instance = new FwkHelper();
		private const string FwkKey = "FwkHelper.ActFwk";
		private const string SessionKey = "FwkHelper.ActSession";

		public static FwkHelper GetInstance
		{
			get { return _instance; }
		}

		private FwkHelper()
		{
			Constructor(this);
		}

		public ActFramework GetActFwk()
		{
			return HttpContext.Current.Session[FwkKey] as ActFramework;
		}

		public void Initialize(ActFramework o)
		{
			HttpContext.Current.Session[FwkKey] = o;
		}

		public void SetActSession(HttpSessionState o)
		{
			HttpContext.Current.Session[SessionKey] = o;
		}

		public HttpSessionState GetActSession()
		{
			return HttpContext.Current.Session[SessionKey] as HttpSessionState;
		}
	}
}
