// Stand-in for the MAPI row set SRowSet (mapidefs.h): native memory, seen only through pointers.
public struct _SRowSet
{
}
