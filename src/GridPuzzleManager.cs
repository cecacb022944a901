/*
 * Runs a grid puzzle whose tile types are read from a texture, one pixel per tile. Moves go
 * through CanMoveToLocation, which checks the object, the bounds, the tile type and occupancy,
 * then records the old position on a stack before moving the object. RewindHistory replays that
 * stack backwards over historyRewindTime while player movement is disabled. Child pressure plates
 * report to this manager, and it raises an event whenever the exit's open state changes.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.Player;
using Scripts.Player.Movement;
using UnityEngine;


	public class GridPuzzleManager : MonoBehaviour
	{
		
		public Texture2D textureMap;
		

		public Vector2 gridScale = Vector2.one;

		public GridPuzzleSettings tileSettings;
		
		GridPuzzleTileType[,] tileMap;
		GridPuzzleObject[] tileObjects;

		Stack<GridPuzzleObjectHistoryPoint> history;
		private bool rewinding;

		//interactables
		public delegate void OnBoulderPuzzleExitOpen(bool state);
		public event OnBoulderPuzzleExitOpen OnBoulderPuzzleExitOpenHandler;
		public bool exitOpen;
		
		public float historyRewindTime = 2;


		private void Start()
		{
			history = new Stack<GridPuzzleObjectHistoryPoint>();
			
			// Collected once at start, so objects added later are not in this array and IsTileFree
			// never checks them.
			tileObjects = gameObject.transform.GetComponentsInChildren<GridPuzzleObject>();
			
			ConstructTileTypeMap();

			//register puzzle to preassurpressureplates
			var boulderPresurePlates = GetComponentsInChildren<BoulderPresurePlate>();
			foreach (var boulderPresurePlate in boulderPresurePlates)
			{
				boulderPresurePlate.OnBoulderPressurePlateTriggeredHandler += OnBoulderPressurePlateTriggered;
			}
			
			for (int x = 0; x < textureMap.width; x++)
			{
				for (int y = 0; y < textureMap.height; y++)
				{
					GridPositionToWorldPosition(new Vector2(x, y));
				}
			}

		}

		void OnBoulderPressurePlateTriggered(bool state)
		{
			// The passed state is ignored; every plate is checked again, so the exit opens only
			// when all child plates hold a boulder.
			var boulderPresurePlates = gameObject.GetComponentsInChildren<BoulderPresurePlate>();
			foreach (var boulderPresurePlate in boulderPresurePlates)
			{
				if (!boulderPresurePlate.boulderOnPressureplate)
				{
					BoulderPuzzleExitStateUpdated(false);
					return;
				}
			}
			BoulderPuzzleExitStateUpdated(true);
		}

		void BoulderPuzzleExitStateUpdated(bool state)
		{
			// The event fires only on a change, so repeated reports of the same state raise
			// nothing; exitOpen starts false, so an initial all-empty check is silent.
			if (OnBoulderPuzzleExitOpenHandler != null && exitOpen != state)
			{
				OnBoulderPuzzleExitOpenHandler(state);
			}

			this.exitOpen = state;
		}

		void ConstructTileTypeMap()
		{
			this.tileMap = new GridPuzzleTileType[textureMap.width, textureMap.height];

			for (int x = 0; x < textureMap.width; x++)
			{
				for (int y = 0; y < textureMap.height; y++)
				{
					// A pixel whose color matches no setting falls back to the first setting's
					// type.
					this.tileMap[x, y] = this.tileSettings.GetSettingFromTileColor(this.textureMap.GetPixel(x, y)).brushType;
				}
			}
		}

		public bool RewindHistory()
		{
			// The rewinding flag keeps a second rewind from starting while one is running.
			if (history.Count > 0 && !rewinding)
			{
				StartCoroutine(Rewind());
				StartCoroutine(DisableInputOnPuzzleReset());
				return true;
			}

			return false;
		}


		private IEnumerator Rewind()
		{
			rewinding = true;
			// Splits the total time among the recorded moves: 2 seconds over 4 points gives 0.5
			// seconds per step. The count is read before popping and is above zero because
			// RewindHistory checks it.
			float sleepTime = historyRewindTime / history.Count;
			while (history.Count > 0)
			{
				var point = history.Pop();
				// Moves are applied to the objects directly, not through CanMoveToLocation, so
				// rewinding pushes no new history; the latest move is undone first.
				point.gridObject.MoveToTile(point.gridPosition, sleepTime, false);
				yield return new WaitForSeconds(sleepTime);
			}
			rewinding = false;
		}

		private IEnumerator DisableInputOnPuzzleReset()
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
			{
				yield break;
			}
			
			// Movement stays off for the whole rewind time, running alongside the Rewind
			// coroutine.
			player.GetComponent<MovementBehaviour>().movementDisabled = true;
			yield return new WaitForSeconds(historyRewindTime);
			player.GetComponent<MovementBehaviour>().movementDisabled = false;

		}

		void GetRegionForGeneration()
		{
			
		}

		void PlaceGeneratedRegion()
		{
			
		}

		public Vector3 GridPositionToWorldPosition(Vector2 gridPosition)
		{
			// Centers the grid on the origin, with grid x growing toward negative world values:
			// with width 5 and scale 1, x 0 gives 2 and x 4 gives -2. No transform offset is
			// added.
			var xPosition = ((textureMap.width - 1f) / 2f) * gridScale.x - (gridPosition.x * gridScale.x);
			var zPosition = ((textureMap.height - 1f) / 2f) * gridScale.y - (gridPosition.y * gridScale.y);

			return new Vector3(xPosition, 0, zPosition);
		}

		public bool CanMoveToLocation(GridPuzzleObject objectToMove, Vector2 newLocation)
		{
			// Order matters: IsOnTileMap must pass before tileMap is indexed, and && stops at the
			// first false check.
			if (objectToMove.CanObjectBeMoved()		//can move the onject you are trying to move
				&& IsOnTileMap(newLocation)			//can move to the new position
				&& objectToMove.CanMoveToTile(newLocation, tileMap[(int)newLocation.x, (int)newLocation.y])    //new Tile is able to be moved to
				&& IsTileFree(newLocation))			//new Tile is free of other objects
			{
				// The position is pushed before the move so that a rewind restores the place the
				// object came from.
				history.Push(new GridPuzzleObjectHistoryPoint(objectToMove, objectToMove.objectPosition));
				objectToMove.MoveToTile(newLocation);
				
				return true;
			}

			return false;
		}

		bool IsOnTileMap(Vector2 newLocation)
		{
			if ((newLocation.x >= textureMap.width) ||
			    (newLocation.y >= textureMap.height) ||
			    (newLocation.x < 0) ||
			    (newLocation.y < 0))
			{
				return false;
			}
			return true;
		}

		bool IsTileFree(Vector2 newLocation)
		{
			foreach (var tileObject in tileObjects)
			{
				// Only the first object found on the tile decides; the tile counts as free if that
				// object can be moved onto.
				if (tileObject.objectPosition == newLocation)
				{
					return tileObject.CanBeMovedOn();
				}
			}

			return true;
		}
	}
