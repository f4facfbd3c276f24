// Stand-in for the MAPI sort order set SSortOrderSet (mapidefs.h): native memory, seen only through pointers.
public struct _SSortOrderSet
{
}
