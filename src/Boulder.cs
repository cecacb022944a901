using System.Collections;
using Scripts.InputManager.Abstract;
using UnityEngine;

/// <summary>
/// A child of its GridPuzzleManager. The player, within reach and with the boulder pushing ability
/// active, pushes it one tile onto a floor tile with Interact. Nothing can be moved onto it.
/// </summary>
public class Boulder : GridPuzzleObject
{
	public float reach = 1.5f;

	private GridPuzzleManager puzzle;
	private Transform player;
	private OthliStatistics statistics;
	private AudioSource audioSource;
	private Coroutine glide;

	void Start()
	{
		puzzle = transform.parent.GetComponent<GridPuzzleManager>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		statistics = player.GetComponent<OthliStatistics>();
		audioSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		if (!Abstract_InputManager.instance.GetButtonDown(InputAction.Interact)
			|| Vector3.Distance(player.position, transform.position) > reach)
		{
			return;
		}

		// In the puzzle's space: the axis is the one the player faces most, the direction away
		// from the player. Grid x and y run against local x and z (see GridPositionToWorldPosition).
		Quaternion toPuzzle = Quaternion.Inverse(puzzle.transform.rotation);
		Vector3 facing = toPuzzle * player.forward;
		Vector3 away = toPuzzle * (transform.position - player.position);
		bool alongX = Mathf.Abs(facing.x) > Mathf.Abs(facing.z);

		// Only a boulder ahead of the player on that axis answers, not one beside or behind it.
		if (alongX != Mathf.Abs(away.x) > Mathf.Abs(away.z) || (alongX ? facing.x * away.x : facing.z * away.z) <= 0)
		{
			return;
		}

		Vector2 step = alongX
			? new Vector2(away.x > 0 ? -1 : 1, 0)
			: new Vector2(0, away.z > 0 ? -1 : 1);

		puzzle.CanMoveToLocation(this, objectPosition + step);
	}

	public override bool CanObjectBeMoved()
	{
		return statistics.activeAbility == Ability.AbilityType.BoulderPushing;
	}

	public override bool CanMoveToTile(Vector2 newObjectPosition, GridPuzzleTileType newPositionType)
	{
		return newPositionType == GridPuzzleTileType.Floor;
	}

	public override void MoveToTile(Vector2 newObjectPosition, float timeToMove = 0, bool playSound = true)
	{
		base.MoveToTile(newObjectPosition, timeToMove, playSound);

		// A glide still running (e.g. from a rewind) must not pull the boulder back to its target.
		if (glide != null)
		{
			StopCoroutine(glide);
		}
		glide = StartCoroutine(Glide(puzzle.GridPositionToWorldPosition(newObjectPosition), timeToMove));

		if (playSound)
		{
			audioSource.Play();
		}
	}

	IEnumerator Glide(Vector3 target, float timeToMove)
	{
		Vector3 start = transform.localPosition;

		for (float t = 0; t < timeToMove; t += Time.deltaTime)
		{
			transform.localPosition = Vector3.Lerp(start, target, t / timeToMove);
			yield return null;
		}

		transform.localPosition = target;
	}
}
