using System;
using UnityEngine;

/// <summary>
/// Tells its puzzle when a boulder comes onto (true) or leaves (false) its trigger.
/// </summary>
public class BoulderPresurePlate : MonoBehaviour
{
	public bool boulderOnPressureplate;

	public event Action<bool> OnBoulderPressurePlateTriggeredHandler;

	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Boulder>())
		{
			SetBoulderOnPressureplate(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.GetComponent<Boulder>())
		{
			SetBoulderOnPressureplate(false);
		}
	}

	// Set before the event is raised, because the puzzle reads boulderOnPressureplate of every plate.
	void SetBoulderOnPressureplate(bool state)
	{
		boulderOnPressureplate = state;

		if (OnBoulderPressurePlateTriggeredHandler != null)
		{
			OnBoulderPressurePlateTriggeredHandler(state);
		}
	}
}
