/*
 * Moves the transform directly from input every frame. Jump raises it by one unit, and the
 * horizontal and vertical axes move it against the sign of their reading.
 */
using Scripts.InputManager.Abstract;
using UnityEngine;

namespace Scripts.InputManager
{
	public class MoveRight : MonoBehaviour
	{
		/// <summary>
		/// Serialized, so the inspector can remap which actions this component reads.
		/// </summary>
		[SerializeField] public InputAction horizontal = InputAction.Horizontal;
		[SerializeField] public InputAction vertical = InputAction.Vertical;
		[SerializeField] public InputAction lmb = InputAction.LeftMouseButton;
		[SerializeField] public InputAction rmb = InputAction.RightMouseButton;
		[SerializeField] public InputAction scroll = InputAction.MouseScrollWheel;
		[SerializeField] public InputAction jump = InputAction.Jump;
		[SerializeField] public InputAction interact = InputAction.Interact;
		[SerializeField] public InputAction menu = InputAction.Menu;
		[SerializeField] public InputAction climb = InputAction.Climb;

		private I_InputManager input;
		private float movementSpeed;

		private void Start()
		{
			// Relies on the input manager's Awake having registered the instance; for objects
			// loaded with the scene, Start runs after every Awake.
			input = Abstract_InputManager.instance;
		}

		private void Update()
		{
			if (input.GetButtonDown(jump))
			{
				transform.position += Vector3.up;
			}

			// movementSpeed is the size of the reading: -0.5 gives 0.5 and moves the object 0.5
			// units along +x this frame.
			if (input.GetAxis(horizontal) < 0)
			{
				movementSpeed = input.GetAxis(horizontal) * -1;
				transform.position += Vector3.right * movementSpeed;
			}
			else if (input.GetAxis(horizontal) > 0)
			{
				movementSpeed = input.GetAxis(horizontal);
				transform.position += Vector3.left * movementSpeed;
			}

			if (input.GetAxis(vertical) < 0)
			{
				movementSpeed = input.GetAxis(vertical) * -1;
				transform.position += Vector3.forward * movementSpeed;
			}
			else if (input.GetAxis(vertical) > 0)
			{
				movementSpeed = input.GetAxis(vertical);
				transform.position += Vector3.back * movementSpeed;
			}
		}
	}
}
