/*
 * Tests characters for equality regardless of letter case by lowering both with char.ToLower,
 * which follows the current culture.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.CompilerServices;

namespace IxviVex
{ 
	internal class CaseInsensitiveComparer : IEqualityComparer<char>
	{
		public bool Equals(char x, char y)
		{
			bool t_Return = false;
			try
			{
				t_Return = char.ToLower(x) == char.ToLower(y);
			}
			catch {  }
			return t_Return;
		}

		public int GetHashCode(char obj)
		{
			return this.GetHashCode();
		}

	}
}
