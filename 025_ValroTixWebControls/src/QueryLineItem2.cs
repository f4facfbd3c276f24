/*
 * Holds one condition line of a query (brackets, field, operator, value and an and/or joiner),
 * with a new Guid per instance and empty-string defaults for the text parts.
 */
using System;

namespace ValroTix.Web.Controls
{
	public class QueryLineItem2
	{
		#region EPs
		public Guid ID { get; private set; }
		public string LBracket { get; set; }
		public string FieldName { get; set; }
		public string OperatorObject { get; set; }
		public string Value { get; set; }
		public string RBracket { get; set; }
		public string AndOr { get; set; }
		#endregion

		public QueryLineItem2()
		{
			ID = Guid.NewGuid(); // Remember - put this here so it is serialised/deserialised
			LBracket = "";
			RBracket = "";
			Value = "";
			FieldName = "";
			// The and/or and operator defaults come from the index lookup, and the cast throws if
			// the lookup does not return a string.
			AndOr = (string)ResolveLiteral(398);
			OperatorObject = (string)ResolveLiteral(11788);
		}

		internal static object ResolveLiteral(int index)
		{
			return ResourceLookup.ResourceStrings.idw(index);
		}
	}
}
