// Stand-in for the MAPI property tag array SPropTagArray (mapidefs.h): native memory, seen only through pointers.
public struct _SPropTagArray
{
}
