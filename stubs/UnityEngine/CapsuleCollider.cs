// Stand-in for the Unity engine: an upright capsule collider (its bounding box).
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;

        internal override Vector3 Extents(Vector3 scale) => CapsuleExtents(radius, height, scale);

        internal static Vector3 CapsuleExtents(float radius, float height, Vector3 scale)
        {
            float r = radius * Mathf.Max(scale.x, scale.z);
            return new Vector3(r, Mathf.Max(height * scale.y / 2, r), r);
        }
    }
}
