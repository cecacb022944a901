// Stand-in for the Unity engine: keeps which UI object is selected.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity also sends deselect and select events; this stub only stores the object.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        internal override void EngineOnEnable() => current = this;

        internal override void EngineOnDisable()
        {
            if (current == this) current = null;
        }

        internal static void ResetStatic() => current = null;
    }
}
