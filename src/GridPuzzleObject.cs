/*
 * Base for grid puzzle pieces. By default a piece can't be moved, can't enter any tile and blocks
 * its own tile, and MoveToTile only stores the new grid position.
 */
using UnityEngine;


public abstract class GridPuzzleObject : MonoBehaviour
{
	public Vector2 objectPosition;

	public virtual bool CanObjectBeMoved()
	{
		return false;
	}
	
	public virtual bool CanMoveToTile(Vector2 newObjectPosition, GridPuzzleTileType newPositionType)
	{
		return false;
	}

	public virtual bool CanBeMovedOn()
	{
		return false;
	}
	
	public virtual void MoveToTile(Vector2 newObjectPosition, float timeToMove = 0, bool playSound = true)
	{
		this.objectPosition = newObjectPosition;
	}
}
