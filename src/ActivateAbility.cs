/*
 * Drives ability selection on the player. Pressing AbilitySwitch shows the ability menu, disables
 * camera control and eases game time down. Releasing it hides the menu, eases time back up and
 * activates the ability picked in the AbilityUISelect child. Only one ability is active at a time:
 * switching deactivates the previous one, and an ability with a positive effectLength is ended by
 * a timer coroutine.
 */
using System.Collections;
using Scripts.Audio;
using Scripts.Player.CameraSpace;
using Scripts.InputManager.Abstract;
using UnityEngine;

public class ActivateAbility : MonoBehaviour
{

	/// <summary>
	/// Currently running ability, or null; SetActiveAbility, ActivateAbilityNumber and the timer
	/// coroutine all read and clear it.
	/// </summary>
	private Ability activeAbility;
	/// <summary>
	/// Handle of the running TimedAddMultiplier, so a switch or a manual deactivation can cancel
	/// the pending timeout.
	/// </summary>
	private Coroutine abilityTimer;

	private I_InputManager input;

	private GameObject abilityUI;
	private GameObject[] activeAbilityUI;
	private CameraBehaviour cameraBehaviour;

	private AudioManager3D audioManager;

	public Ability[] abilities;

	private Coroutine slowRoutine;
	private Coroutine speedUpRoutine;
	public float slowedTimeSpeed = 0.2f;
	public float slowedTimeSpeedTime = 0.1f;

	void Start()
	{
		input = Abstract_InputManager.instance;

		var camera = GameObject.FindGameObjectWithTag("MainCamera");

		audioManager = GetComponent<AudioManager3D>();

		if (camera == null)
		{
			Debug.LogError("MainCamera tag not found");
		}

		else
		{
			cameraBehaviour = camera.GetComponent<CameraBehaviour>();
		}


		abilityUI = GameObject.FindGameObjectWithTag("AbilityUI");
		// The order here must match the abilities array, since ActivateAbilityNumber shows
		// activeAbilityUI[i] for abilities[i].
		activeAbilityUI = new GameObject[] {
			  GameObject.FindGameObjectWithTag("ActiveAbilityUI").transform.Find("Boar").gameObject,
			  GameObject.FindGameObjectWithTag("ActiveAbilityUI").transform.Find("Leopard").gameObject,
			  GameObject.FindGameObjectWithTag("ActiveAbilityUI").transform.Find("Monkey").gameObject
		  };

		foreach (var ui in activeAbilityUI)
		{
			ui.SetActive(false);
		}

		if (abilityUI == null)
		{
			Debug.LogError("No ability UI found (\"AblitiyUI\" Tag)");
		}
		else
		{
			abilityUI.SetActive(false);
		}

		// Each ability asset must be initialised with this player before Update can activate it.
		foreach (Ability ability in abilities)
		{
			ability.Init(gameObject);
		}
	}

	void Update()
	{
		if (input.GetButtonDown(InputAction.AbilitySwitch))
		{
			abilityUI.SetActive(true);
			cameraBehaviour.disabled = true;

			// Stops a running speed-up, so the two coroutines do not both write Time.timeScale.
			if (speedUpRoutine != null)
			{
				StopCoroutine(speedUpRoutine);
			}

			// Start SlowTime Coroutine and save it in a variable
			slowRoutine = StartCoroutine(SlowTime(1f, slowedTimeSpeed, slowedTimeSpeedTime));
			audioManager.PlaySound("AbilityMenu");
		}

		if (input.GetButtonUp(InputAction.AbilitySwitch))
		{
			abilityUI.SetActive(false);
			cameraBehaviour.disabled = false;

            if (slowRoutine != null)
            {
                StopCoroutine(slowRoutine);
            }

            speedUpRoutine = StartCoroutine(SpeedUpTime(slowedTimeSpeed, 1f, slowedTimeSpeedTime));

			// IndexOf gives -1 when no ability is active. The menu value is shifted down by one,
			// so a selected value of 0 gives -1 and deactivates, and a value of 2 picks
			// abilities[1].
			int index = System.Array.IndexOf(abilities, activeAbility);
			int uiIndex = (int)abilityUI.GetComponentInChildren<AbilityUISelect>().selected - 1;
			// Picking the ability that is already active does nothing, so its timer keeps running.
			if (index != uiIndex)
			{
				ActivateAbilityNumber(uiIndex);
			}
		}
	}

	/// <summary>
	/// The step comes from slowedTimeSpeedTime, not the speed parameter. With the defaults it is (1
	/// - 0.2) * 0.04 / 0.1 = 0.32, so the scale goes 1, 0.68, 0.36 over three physics steps and
	/// stops there. fixedDeltaTime is scaled with it so physics steps stay in proportion to game
	/// time.
	/// </summary>
	IEnumerator SlowTime(float from, float to, float speed)
	{
		// Calculate slow time length
		float step = (from - to) * 0.04f / slowedTimeSpeedTime;

		// Decrease time each fixed update, till it reaches to (approximately by the given timestep)
		for (float t = from; t >= to; t -= step)
		{
			Time.timeScale = t;
			Time.fixedDeltaTime = 0.02F * t;
			yield return new WaitForFixedUpdate();
		}
	}

	/* Increase the time scale modifier from slow time (n) (from) till it reaches 1f (can be set to slow time (n)),
	   Creates a smooth bullet time effect. */
	IEnumerator SpeedUpTime(float from, float to, float speed)
	{
		// Calculate slow time length
		float step = (from - to) * 0.04f / slowedTimeSpeedTime;

		// Here from is below to, so the step is negative (-0.32 with the defaults) and subtracting
		// it raises the scale. Starting at 0.36 the loop sets 0.36, 0.68 and about 1.0, and the
		// lines after the loop pin the scale to exactly to.
		for (float f = Time.timeScale; f <= to; f -= step)
		{
			Time.timeScale = f;
			Time.fixedDeltaTime = 0.02F * f;
			yield return new WaitForFixedUpdate();
		}

		Time.timeScale = to;
		Time.fixedDeltaTime = 0.02F * to;
	}

	/// <summary>
	/// A negative i means no ability and clears the active one. A non-negative index activates
	/// abilities[i] only if that entry exists and is unlocked; otherwise nothing changes.
	/// </summary>
	private void ActivateAbilityNumber(int i)
	{
		// Deactivates the ability
		if (i < 0)
		{
			if (activeAbility)
			{
				activeAbility.Deactivate();
				activeAbility = null;

				if (abilityTimer != null)
				{
					StopCoroutine(abilityTimer);
				}

				foreach (var ui in activeAbilityUI)
				{
					ui.SetActive(false);
				}
			}
			return;
		}

		// Length >= i + 1 is the bounds check for index i.
		if (abilities.Length >= i + 1 && abilities[i].unlocked)
		{
			SetActiveAbility(abilities[i], abilities[i].effectLength);

			foreach (var ui in activeAbilityUI)
			{
				ui.SetActive(false);
			}

			activeAbilityUI[i].SetActive(true);
		}
	}

	/// <summary>
	/// Deactivates the previous ability first, which removes any multipliers it added, and cancels
	/// its timer before the new one starts. An effectLength of 0 leaves the ability on until it is
	/// switched.
	/// </summary>
	private void SetActiveAbility(Ability ability, float effectLength = 0)
	{
		if (activeAbility)
		{
			activeAbility.Deactivate();
		}

		if (abilityTimer != null)
		{
			StopCoroutine(abilityTimer);
		}

		ability.Activate();

		activeAbility = ability;

		if (effectLength > 0)
		{
			abilityTimer = StartCoroutine(TimedAddMultiplier(effectLength));
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so slowed time stretches the effect; afterwards the
	/// ability is cleared and all active icons are hidden.
	/// </summary>
	IEnumerator TimedAddMultiplier(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		activeAbility.Deactivate();
		activeAbility = null;

		foreach (var ui in activeAbilityUI)
		{
			ui.SetActive(false);
		}
	}
}
