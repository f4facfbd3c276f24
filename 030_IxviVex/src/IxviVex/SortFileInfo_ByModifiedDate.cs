/*
 * Orders files by last write time in UTC, oldest first, ranking a null FileInfo before any real
 * file and treating two nulls as equal.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.IO;
using System.Runtime.CompilerServices;

namespace IxviVex
{	//--- sorts files (by Modified Date)
	internal class SortFileInfo_ByModifiedDate : IComparer<FileInfo>
	{
		public int Compare(FileInfo x, FileInfo y)
		{
			var result = 0;

			if (x == null && y == null)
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
				// UTC times are compared so that daylight saving shifts in local time cannot
				// reorder files.
				result = x.LastWriteTimeUtc.CompareTo(y.LastWriteTimeUtc);
			}

			return result;
		}


	}
}
