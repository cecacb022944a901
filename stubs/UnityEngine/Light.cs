// Stand-in for the Unity engine: a light (nothing is lit).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
