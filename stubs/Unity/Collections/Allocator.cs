// Stand-in for the Unity engine: Unity.Collections, only named by the game (a type makes the namespace).
namespace Unity.Collections
{
    internal enum Allocator { }
}
