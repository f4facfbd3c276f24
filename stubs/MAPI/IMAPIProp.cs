// Stand-in for the MAPI property interface IMAPIProp (mapidefs.h): a native COM object, seen only through pointers.
public struct IMAPIProp
{
}
