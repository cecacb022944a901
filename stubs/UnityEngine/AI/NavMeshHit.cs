// Stand-in for the Unity engine: the result of a NavMesh query.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }
}
