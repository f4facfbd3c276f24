// Stand-in for the MAPI property value SPropValue (mapidefs.h): native memory, seen only through pointers.
public struct _SPropValue
{
}
