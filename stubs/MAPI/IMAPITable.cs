// Stand-in for the MAPI table interface IMAPITable (mapidefs.h): a native COM object, seen only through pointers.
public struct IMAPITable
{
}
