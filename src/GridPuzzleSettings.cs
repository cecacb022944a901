/*
 * Maps tile types and paint colors to tile settings. Each lookup returns the first matching entry
 * and otherwise falls back to the first entry, so the array must not be empty.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "GridPuzzle2Settings_Data", menuName = "EvdeVik Tools/GridPuzzle2Settings")]
public class GridPuzzleSettings : ScriptableObject
{
	public GridPuzzleSetting[] settings;

	public GridPuzzleSetting GetSettingFromTileType(GridPuzzleTileType tileType)
	{
		foreach (var setting in settings)
		{
			if (setting.brushType.Equals(tileType))
				return setting;
		}

		return settings[0];
	}

	public GridPuzzleSetting GetSettingFromTileColor(Color color)
	{
		foreach (var setting in settings)
		{
			// Color equality is exact per channel, so a texture pixel must match the paint color
			// precisely.
			if (setting.paintColor.Equals(color))
				return setting;
		}

		return settings[0];
	}
}

[System.Serializable]
public class GridPuzzleSetting
{
	public GridPuzzleTileType brushType;
	public Color paintColor;
	public GameObject prefabToPlace;
}
