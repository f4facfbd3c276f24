using System.Collections.Generic;

namespace ValroTix.Web.Controls
{
	public class WebQueryConfig
	{
		#region EPs
		public string TableName { get; set; }
		public List<QueryLineItem2> QueryLineItems { get; set; }
		#endregion

		public WebQueryConfig()
		{
			// Created here so a new or deserialised config never has a null list; an empty list
			// means no conditions.
			QueryLineItems = new List<QueryLineItem2>(); // Remember - put this here so it is serialised/deserialised
		}
	}
}
