// Stand-in for the Unity engine: a data asset script, made with CreateInstance.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var asset = (T)System.Activator.CreateInstance(typeof(T), true);
            Serializer.FillIn(asset, 0);
            Messages.Send(asset, "Awake");
            return asset;
        }
    }
}
