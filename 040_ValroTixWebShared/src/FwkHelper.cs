using System;
using Act.Framework;
using System.Web.SessionState;

namespace ValroTix.Web.Shared
{
	[Serializable]
	public sealed partial class FwkHelper
	{
		private static readonly FwkHelper _instance = new FwkHelper();
		private static ActFramework _fwk = null;
		private static HttpSessionState _session = null;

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
			return _fwk;
		}

		public void Initialize(ActFramework o)
		{
			_fwk = o;
		}

		public void SetActSession(HttpSessionState o)
		{
			_session = o;
		}

		public HttpSessionState GetActSession()
		{
			return _session;
		}
	}
}
