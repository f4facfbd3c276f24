using System;
using System.Threading.Tasks;

namespace Seldalin.CallManager
{
    /// <summary>
    ///     Facade for creating a Text history in Act from a HistoryRequest.
    ///     Validates the request and delegates the work to ActSdkHistoryWriter.
    /// </summary>
    public static class ActHistoryService
    {
        /// <summary>
        /// Throws ArgumentNullException for a null request. Validation errors from
        /// ValidateAndNormalize propagate to the caller.
        /// </summary>
        public static async Task CreateHistoryAsync(HistoryRequest req)
        {
            if (req == null) throw new ArgumentNullException(nameof(req));

            // Normalising must happen first, because the writer assumes a non-null type name,
            // subject and details.
            req.ValidateAndNormalize();

            await new ActSdkHistoryWriter().CreateHistoryAsync(req).ConfigureAwait(false);
        }
    }
}
