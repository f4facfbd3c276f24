using System;
using System.Threading.Tasks;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
	/// <summary>
	/// Records call interactions as history rows on contacts. It is independent
	/// of the HTTP layer and delegates the Act SDK work to ActSdkHistoryWriter.
	/// </summary>
	[StandardModule]
	public sealed class ActHistoryService
	{
		public static async Task CreateHistoryAsync(HistoryRequest req)
		{
			if (req == null)
			{
				throw new ArgumentNullException("req");
			}

			// Normalising first matters because the writer reads Subject and both times as set
			// here. Validation errors reach the caller.
			req.ValidateAndNormalize();
			await new ActSdkHistoryWriter().CreateHistoryAsync(req).ConfigureAwait(false);
		}
	}
}
