// Stand-in for the Windows window handle type behind HWND (windef.h): an opaque handle.
public struct HWND__
{
}
