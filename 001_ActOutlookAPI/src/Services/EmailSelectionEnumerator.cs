/*
 * Lets callers foreach over an Outlook selection while seeing only its mail items, each wrapped as
 * MailItemData with manualAttach set. Items are produced lazily as the caller advances. Dispose
 * releases the COM selection and clears the field, so a second Dispose returns early.
 */
using Act.Outlook.API.Services.Integration;

using Microsoft.Office.Interop.Outlook;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This eumrator only enumerates email items in the selection.  It
    /// allows you to foreach a selection.
    /// <code>
    /// foreach (var email in new EmailSelectionEnumerator(explorer.Selection) )
    /// {
    /// }
    /// </code>
    /// </summary>
    public class EmailSelectionEnumerator : IEnumerable<MailItemData>, IDisposable
    {
        private Selection _selection { get; set; }

        public EmailSelectionEnumerator(Selection selection)
        {
            _selection = selection;
        }

        public IEnumerator<MailItemData> GetEnumerator()
        {
            var application = ServiceContainer.Current.Get<IOutlookApplication>();
            // Outlook collections are 1-based, so i runs from 1 through Count inclusive.
            for (var i = 1; i < _selection.Count + 1; i++)
            {
                // Selected items of any other type are skipped silently.
                if (_selection[i] is MailItem item)
                {
                    var data = new MailItemData(application, item) { manualAttach = true };
                    // Because of yield, each wrapper is built only when the caller asks for the
                    // next item.
                    yield return data;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            if (this._selection == null) return;

            Marshal.ReleaseComObject(_selection);

            _selection = null;
        }
    }
}
