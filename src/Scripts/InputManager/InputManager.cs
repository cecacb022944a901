/*
 * Maps each InputAction to a Unity Input Manager axis name and answers button and axis queries for
 * the shared Abstract_InputManager instance. Awake registers the first instance and builds one
 * action-to-axis dictionary per player; a later instance disables itself instead. Every query
 * reads only player 0's dictionary and returns false or 0 while inputEnabled is off. Axis queries
 * can also zero out or negate the horizontal and vertical axes.
 */
using System.Collections.Generic;
using Scripts.InputManager.Abstract;
using UnityEngine;

namespace Scripts.InputManager
{
	public class InputManager : Abstract_InputManager
	{
		#region InputAxes
		[Header("Input Modifiers")]
		public bool inputEnabled = true;

		/// <summary>
		/// With an empty prefix every player uses the same axis names; a prefix "P" would make
		/// names such as P0Horizontal.
		/// </summary>
		private string playerAxisPrefix = string.Empty;
		/// <summary>
		/// Sets the size of the actions array built in Awake.
		/// </summary>
		private int maxNumberOfPlayers = 1;

		[Header("Axis Mappings")]
		[Tooltip("The names of these strings have to be equal to the axes in the Unity Input Manager. This manager can be accesed by goint to Edit > Project Settings > Input")]
		public string horizontalAxis = "Horizontal";
		public string verticalAxis = "Vertical";
		public string lmbAxis = "LeftMouseButton";
		public string rmbAxis = "RightMouseButton";
		public string scrollAxis = "MouseScrollWheel";
		public string jumpAxis = "Jump";
		public string interactAxis = "Interact";
		public string runAxis = "Run";
		public string menuAxis = "Menu";
		public string climbAxis = "Climb";
		public string mouseXAxis = "MouseX";
		public string mouseYAxis = "MouseY";
		public string ability1 = "Ability1";
		public string ability2 = "Ability2";
		public string ability3 = "Ability3";
		public string ability4 = "Ability4";
		public string dPadHorizontal = "DPadHorizontal";
		public string dPadVertical = "DPadVertical";
		public string abilitySwitch = "AbilitySwitch";
		#endregion

		public bool inverseInputHorizontal;
		public bool inverseInputVertical;
		public bool disableInputHorizontal;
		public bool disableInputVertical;

		/// <summary>
		/// One dictionary per player, keyed by the InputAction value cast to int.
		/// </summary>
		private Dictionary<int, string>[] actions;

		protected override void Awake()
		{
			base.Awake();

			// base.Awake runs first; if an instance is already registered, this one is disabled
			// and never builds its dictionaries.
			if ((Abstract_InputManager)instance != null)
			{
				isEnabled = false;
				return;
			}

			Abstract_InputManager.SetInstance(this);


			actions = new Dictionary<int, string>[maxNumberOfPlayers];

			for (int j = 0; j < maxNumberOfPlayers; j++)
			{
				Dictionary<int, string> playerActions = new Dictionary<int, string>();
				actions[j] = playerActions;
				string profileString;

				if (!string.IsNullOrEmpty(playerAxisPrefix))
				{
					profileString = playerAxisPrefix + j;
				}
				else
				{
					profileString = string.Empty;
				}

				AddAction(InputAction.Horizontal, profileString + horizontalAxis, playerActions);
				AddAction(InputAction.Vertical, profileString + verticalAxis, playerActions);
				AddAction(InputAction.LeftMouseButton, profileString + lmbAxis, playerActions);
				AddAction(InputAction.RightMouseButton, profileString + rmbAxis, playerActions);
				AddAction(InputAction.MouseScrollWheel, profileString + scrollAxis, playerActions);
				AddAction(InputAction.Jump, profileString + jumpAxis, playerActions);
				AddAction(InputAction.Interact, profileString + interactAxis, playerActions);
				AddAction(InputAction.Run, profileString + runAxis, playerActions);
				AddAction(InputAction.Menu, profileString + menuAxis, playerActions);
				AddAction(InputAction.Climb, profileString + climbAxis, playerActions);
				AddAction(InputAction.MouseX, profileString + mouseXAxis, playerActions);
				AddAction(InputAction.MouseY, profileString + mouseYAxis, playerActions);
				AddAction(InputAction.Ability1, profileString + ability1, playerActions);
				AddAction(InputAction.Ability2, profileString + ability2, playerActions);
				AddAction(InputAction.Ability3, profileString + ability3, playerActions);
				AddAction(InputAction.Ability4, profileString + ability4, playerActions);
				AddAction(InputAction.DPadHorizontal, profileString + dPadHorizontal, playerActions);
				AddAction(InputAction.DPadVertical, profileString + dPadVertical, playerActions);
				AddAction(InputAction.AbilitySwitch, profileString + abilitySwitch, playerActions);
			}
		}

		private static void AddAction(InputAction action, string actionName,
			Dictionary<int, string> actions)
		{
			// A null name leaves the action unmapped, so a later lookup of it throws
			// KeyNotFoundException. Add throws if one action is registered twice in the same
			// dictionary.
			if (actionName == null)
			{
				return;
			}

			actions.Add((int)action, actionName);
		}

		/// <summary>
		/// Looks up the axis name in player 0's map and asks Unity's Input for the button state.
		/// </summary>
		public override bool GetButton(InputAction action)
		{
			if (inputEnabled)
			{
				return Input.GetButton(actions[0][(int)action]);
			}

			return false;
		}

		public override bool GetButtonDown(InputAction action)
		{
			if (inputEnabled)
			{
				return Input.GetButtonDown(actions[0][(int)action]);
			}

			return false;
		}

		public override bool GetButtonUp(InputAction action)
		{
			if (inputEnabled)
			{
				return Input.GetButtonUp(actions[0][(int)action]);
			}

			return false;
		}

		public override float GetAxis(InputAction action)
		{
			if (inputEnabled)
			{
				// Disabling an axis takes priority over inverting it, so a disabled axis reads 0.
				if ((disableInputHorizontal && action == InputAction.Horizontal) || (disableInputVertical && action == InputAction.Vertical))
				{
					return 0;
				}

				// With no inversion set, the mapped axis is returned unchanged for every action.
				if (!inverseInputHorizontal && !inverseInputVertical)
				{
					return Input.GetAxis(actions[0][(int)action]);
				}
				else
				{
					if (inverseInputHorizontal || inverseInputVertical)
					{
						// With some inversion set, horizontal and vertical are negated only when
						// their own flag is on. With only inverseInputVertical set, a vertical
						// reading of 0.5 returns -0.5 while horizontal stays unchanged. Other
						// actions such as MouseX fall through to the plain reading.
						if (action == InputAction.Horizontal && inverseInputHorizontal && !disableInputHorizontal)
						{
							return Input.GetAxis(actions[0][(int)InputAction.Horizontal]) * -1f;
						}

						if (action == InputAction.Vertical && !inverseInputVertical && !disableInputVertical)
						{
							return Input.GetAxis(actions[0][(int)InputAction.Vertical]);
						}

						if (action == InputAction.Vertical && inverseInputVertical && !disableInputVertical)
						{
							return Input.GetAxis(actions[0][(int)InputAction.Vertical]) * -1f;
						}

						if (action == InputAction.Horizontal && !inverseInputHorizontal && !disableInputHorizontal)
						{
							return Input.GetAxis(actions[0][(int)InputAction.Horizontal]);
						}

						if (inverseInputHorizontal || inverseInputVertical)
						{
							return Input.GetAxis(actions[0][(int)action]);
						}
						else if (!inverseInputHorizontal || !inverseInputVertical)
						{
							return Input.GetAxis(actions[0][(int)action]);
						}
					}
				}
			}

			return 0;
		}		

		public override float GetAxisRaw(InputAction action)
		{
			if (inputEnabled)
			{
				// Applies the same disable and inversion rules as GetAxis to Unity's unsmoothed
				// reading, checking the flags directly without a no-inversion shortcut.
				if (disableInputHorizontal && action == InputAction.Horizontal || (disableInputVertical && action == InputAction.Vertical))
				{
					return 0;
				}

				if (action == InputAction.Horizontal && inverseInputHorizontal && !disableInputHorizontal)
				{
					return Input.GetAxisRaw(actions[0][(int)InputAction.Horizontal]) * -1f;
				}

				if (action == InputAction.Vertical && !inverseInputVertical && !disableInputVertical)
				{
					return Input.GetAxisRaw(actions[0][(int)InputAction.Vertical]);
				}

				if (action == InputAction.Vertical && inverseInputVertical && !disableInputVertical)
				{
					return Input.GetAxisRaw(actions[0][(int)InputAction.Vertical]) * -1f;
				}

				if (action == InputAction.Horizontal && !inverseInputHorizontal && !disableInputHorizontal)
				{
					return Input.GetAxisRaw(actions[0][(int)InputAction.Horizontal]);
				}

				if (inverseInputHorizontal || inverseInputVertical)
				{
					return Input.GetAxisRaw(actions[0][(int)action]);
				}
				else if (!inverseInputHorizontal || !inverseInputVertical)
				{
					return Input.GetAxisRaw(actions[0][(int)action]);
				}
			}
			return 0;
		}
	}
}
