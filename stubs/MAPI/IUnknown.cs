// Stand-in for the COM base interface IUnknown (unknwn.h): a native object, seen only through pointers.
public struct IUnknown
{
}
