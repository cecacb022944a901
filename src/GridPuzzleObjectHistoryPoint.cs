/*
 * Pairs a puzzle object with the grid position it held before a move, so the move can be rewound.
 */
using UnityEngine;

public class GridPuzzleObjectHistoryPoint
{
	public GridPuzzleObject gridObject;
	public Vector2 gridPosition;

	public GridPuzzleObjectHistoryPoint(GridPuzzleObject gridObject, Vector2 gridPosition)
	{
		this.gridObject = gridObject;
		this.gridPosition = gridPosition;
	}
}
