/// <summary>
/// The kind of a puzzle grid tile; Boulder moves only onto Floor.
/// </summary>
public enum GridPuzzleTileType
{
	Floor,
	Wall
}
