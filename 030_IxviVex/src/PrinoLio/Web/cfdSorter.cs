/*
 * Orders ContactFieldDescriptor objects for sorting by comparing their DisplayName values, placing
 * null descriptors before any non-null one.
 */
using Act.Framework.Contacts;
using System;
using System.Collections.Generic;

namespace PrinoLio.Web
{
    /// <summary>
    /// Sorts contact field descriptors by DisplayName
    /// </summary>
    internal class cfdSorter : IComparer<ContactFieldDescriptor>
    {
        public int Compare(ContactFieldDescriptor x, ContactFieldDescriptor y)
        {
            int Result = 0;

            // The same reference on both sides, including two nulls, counts as equal, so the null
            // checks below only see one null.
            if (ReferenceEquals(x, y))
            {
                Result = 0;
            }
            else if (x == null)
            {
                // A null x sorts first, giving -1.
                Result = -1;
            }
            else if (y == null)
            {
                Result = 1;
            }
            else
            {
                Result = x.DisplayName.CompareTo(y.DisplayName);
            }

            return Result;

        }
    }
}
