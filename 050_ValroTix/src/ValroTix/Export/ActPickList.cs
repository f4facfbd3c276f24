/*
 * Describes a pick list by name, with flags for editing and auto-adding items, plus its values.
 */
using System.Collections.Generic;
using ValroTix.Core;

namespace ValroTix.Export
{
  public class ActPickList
  {
    public string PicklistName { get; set; }

    public bool AllowEdit { get; set; }

    public bool AutomaticallyAddItems { get; set; }

    public List<PickListItemValue> Items { get; set; }

    public ActPickList()
    {
      // Items starts empty, not null, so callers can add to it directly.
      Items = new List<PickListItemValue>();
    }
  }
}
