using System;
using System.Collections;
using System.DirectoryServices.ActiveDirectory;

namespace NetworkEnumerator
{
	/// <summary>
	/// The domains of the forest this machine belongs to, by name. A machine outside a domain
	/// (or one where the directory cannot be reached) has none.
	/// </summary>
	public class DomainEnumerator : IEnumerable
	{
		private readonly ArrayList domains = new ArrayList();

		public DomainEnumerator()
		{
			try
			{
				foreach (Domain domain in Forest.GetCurrentForest().Domains)
					domains.Add(domain.Name);
			}
			catch (Exception)
			{
			}
		}

		public int Count
		{
			get { return domains.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return domains.GetEnumerator();
		}
	}
}
