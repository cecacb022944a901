using Scripts.InputManager.Abstract;
using UnityEngine;

/// <summary>
/// The choice made in the ability menu. Ability1 to Ability3 pick Boar, Leopard and Monkey while the
/// menu is open; each opening starts at None.
/// </summary>
public class AbilityUISelect : MonoBehaviour
{
	// Same order as ActiveAbilityUI's children and ActivateAbility's abilities array, after None.
	public enum SelectedAbility { None, Boar, Leopard, Monkey }

	public SelectedAbility selected;

	void OnEnable()
	{
		selected = SelectedAbility.None;
	}

	void Update()
	{
		I_InputManager input = Abstract_InputManager.instance;

		if (input.GetButtonDown(InputAction.Ability1))
		{
			selected = SelectedAbility.Boar;
		}
		else if (input.GetButtonDown(InputAction.Ability2))
		{
			selected = SelectedAbility.Leopard;
		}
		else if (input.GetButtonDown(InputAction.Ability3))
		{
			selected = SelectedAbility.Monkey;
		}
	}
}
