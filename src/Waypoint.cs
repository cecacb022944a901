/*
 * Clears the meshes of the first child and of that child's first child at start, which hides those
 * markers' visuals.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // GetChild throws if these children are missing.
        transform.GetChild(0).GetComponent<MeshFilter>().mesh = null;
        transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = null;
    }
}
