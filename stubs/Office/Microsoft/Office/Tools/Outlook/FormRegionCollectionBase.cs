// Stand-in for VSTO's form-region collection (Microsoft.Office.Tools.Outlook.FormRegionCollectionBase): a read-only list of form regions.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Office.Tools.Outlook
{
    public abstract class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        protected FormRegionCollectionBase(IList<IFormRegion> list)
            : base(list)
        {
        }
    }
}
