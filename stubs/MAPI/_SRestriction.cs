// Stand-in for the MAPI restriction SRestriction (mapidefs.h): native memory, seen only through pointers.
public struct _SRestriction
{
}
