/*
 * Sorts opportunity products by CreateDate, oldest first, and ranks a null product before any
 * non-null one.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxviVex
{
	public class ProductSort_CreateDate : IComparer<Act.Framework.Opportunities.OpportunityProduct>
	{
		public int Compare(Act.Framework.Opportunities.OpportunityProduct x, Act.Framework.Opportunities.OpportunityProduct y)
		{
			var result = 0;

			// Both null, or x == y, gives 0, so each branch below sees at most one null.
			if (x == y)
			{
				result = 0;
			}
			else if (x == null)
			{
				result = -1;
			}
			else if (y == null)
			{
				result = 1;
			}
			else
			{
				result = x.CreateDate.CompareTo(y.CreateDate);
			}

			return result;
		}

	}
}
