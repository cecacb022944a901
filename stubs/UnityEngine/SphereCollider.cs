// Stand-in for the Unity engine: a sphere collider (its bounding box).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector3 Extents(Vector3 scale) => Vector3.one * radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
    }
}
