using UnityEngine;

namespace Climbing
{
	
	public class Ledge : MonoBehaviour
	{

		// Remove mesh from mesh filter when running the game
		void Start()
		{

			// Ledge volumes are seen only by the physics casts; clearing the mesh hides them in
			// play while keeping the collider.
			MeshFilter meshFilter = GetComponent<MeshFilter>();
			// Set the meshFilters mesh to null
			meshFilter.mesh = null;
		}
	}
}
