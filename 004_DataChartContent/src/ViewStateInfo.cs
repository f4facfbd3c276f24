/*
 * Wraps a Hashtable as a string-keyed bag; the setter adds or overwrites, and reading a missing
 * key returns null.
 */
using System.Collections;

namespace DataChartContent
{
	public class ViewStateInfo
	{
		private Hashtable myHash;

		internal ViewStateInfo()
		{
			this.myHash = new Hashtable();
		}

		public object this[ string key ]
		{
			set
			{
				if ( this.myHash.ContainsKey( key ) )
				{
					this.myHash[ key ] = value;
				}
				else
				{
					this.myHash.Add( key, value );
				}
			}
			get
			{
				return this.myHash[ key ];
			}
		}

		public void Clear()
		{
			this.myHash.Clear();
		}
	}
}
