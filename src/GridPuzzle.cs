/*
 * Draws an editor gizmo grid of columns by rows tiles, centered on the object's position in the XZ
 * plane. The grid shows only while the object is selected, and the component also runs in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridPuzzle : MonoBehaviour
{
	MeshRenderer meshRenderer;

	[HideInInspector] public Material material;
	[HideInInspector] public int columns = 5;
	[HideInInspector] public int rows = 5;
	[SerializeField] public int tileWidth = 1;
	[SerializeField] public int tileHeight = 1;

	[HideInInspector] public int mapWidth = 5;
	[HideInInspector] public int mapHeight = 5;

	void OnDrawGizmosSelected()
	{
		// The map size is recomputed on every draw so that it follows inspector edits; for
		// example, 5 columns of width 1 give mapWidth 5.
		mapWidth = columns * tileWidth;
		mapHeight = rows * tileHeight;

		// Shifting back by half the map size centers the grid: with mapWidth 5, the left edge sits
		// 2.5 units left of the object.
		var startPosition = transform.position - new Vector3(mapWidth / 2f, 0, mapHeight / 2f);

		Gizmos.color = Color.white;
		Gizmos.DrawLine(startPosition, startPosition + new Vector3(mapWidth, 0, 0));
		Gizmos.DrawLine(startPosition, startPosition + new Vector3(0, 0, mapHeight));
		Gizmos.DrawLine(startPosition + new Vector3(mapWidth, 0, 0), startPosition + new Vector3(mapWidth, 0, mapHeight));
		Gizmos.DrawLine(startPosition + new Vector3(0, 0, mapHeight), startPosition + new Vector3(mapWidth, 0, mapHeight));

		Gizmos.color = Color.grey;

		// Starting at 1 and stopping before columns draws only the inner lines, because the border
		// is drawn above; 5 columns give 4 lines.
		for (float i = 1; i < columns; i++)
		{
			Gizmos.DrawLine(startPosition + new Vector3(i * tileWidth, 0, 0), startPosition + new Vector3(i * tileWidth, 0, mapHeight));
		}

		for (float i = 1; i < rows; i++)
		{
			Gizmos.DrawLine(startPosition + new Vector3(0, 0, i * tileHeight), startPosition + new Vector3(mapWidth, 0, i * tileHeight));
		}
	}
}
