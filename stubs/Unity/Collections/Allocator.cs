// Stand-in for the Unity engine: Unity.Collections. The game only names the namespace, and a
// namespace reaches another assembly only through a type in it, hence this internal one.
namespace Unity.Collections
{
    internal enum Allocator { }
}
