/*
 * A component with no members, so only its presence on an object can matter.
 */
using UnityEngine;

namespace Scripts.Common.Triggers
{
    public class BeforeCutsceneOnePlays : MonoBehaviour
    {
    }
}
