// Stand-in for the Windows module handle type behind HINSTANCE (windef.h): an opaque handle.
public struct HINSTANCE__
{
}
