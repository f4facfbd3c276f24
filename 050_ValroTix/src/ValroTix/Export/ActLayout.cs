/*
 * Holds a named layout with its record type and data as text, and shows as its name.
 */
using ValroTix.Core;

namespace ValroTix.Export
{
  public class ActLayout
  {
    public string LayoutName { get; set; }

    public CRecordType LayoutType { get; set; }

    public string LayoutData { get; set; }

    public ActLayout()
    {
    }

    public override string ToString()
    {
      return LayoutName;
    }
  }
}
