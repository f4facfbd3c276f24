// Stand-in for the C++ standard library's container base std::_Container_base_aux: native memory, seen only through pointers.
namespace std
{
    public struct _Container_base_aux
    {
    }
}
