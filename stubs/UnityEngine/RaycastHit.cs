// Stand-in for the Unity engine: what a cast hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }
}
