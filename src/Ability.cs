/*
 * Base for player abilities stored as ScriptableObject assets. Init must run with the player
 * object before Activate or Deactivate, because it caches that object's OthliStatistics and
 * Animator, parents one AudioSource child per sound and finds the child named AbilityParticles.
 * The subclasses shown set statistics.activeAbility before calling the base Activate, and the base
 * Deactivate resets it to None.
 */
using Scripts.Audio;
using UnityEngine;

public abstract class Ability : ScriptableObject
{
	private ParticleSystem particleSystem;
	protected OthliStatistics statistics;
	protected Animator animator;

	//Effectlength 0 for passive abilities
	public float effectLength;

	public Sound activationSound;
	public Sound deactivationSound;

	public bool unlocked;
	public Color particleColor;

	public enum AbilityType { None, BoulderPushing, LeopardDash, WallClimb, Stoneskin }

	/// <summary>
	/// The asset is one shared object, so the cached components belong to whichever GameObject
	/// called Init last.
	/// </summary>
	public void Init(GameObject gameObject)
	{
		statistics = gameObject.GetComponent<OthliStatistics>();
		animator = gameObject.GetComponent<Animator>();

		//Create audio sources to play sounds through
		AddAudioSource(activationSound, gameObject);
        AddAudioSource(deactivationSound, gameObject);

        //Set up particles
        particleSystem = gameObject.transform.Find("AbilityParticles").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Creates a child object at the owner's position, so the sound follows the owner, and hands
    /// the new source to the Sound.
    /// </summary>
    private void AddAudioSource(Sound sound, GameObject gameObject)
    {
        GameObject sourceObject = new GameObject("Sound");
        sourceObject.transform.SetParent(gameObject.transform);
        sourceObject.transform.position = gameObject.transform.position;
        AudioSource source = sourceObject.AddComponent<AudioSource>();
        AudioManager3D.SetDefaultSoundOptions(source);
        sound.SetSource(source);
    }

    /// <summary>
    /// Stop and Clear first, so a repeat activation restarts the burst instead of adding to
    /// particles already alive; the color is written through the main module, which forwards to the
    /// system.
    /// </summary>
    protected void PlayParticles()
    {
        particleSystem.Stop();
        particleSystem.Clear();
        ParticleSystem.MainModule main = particleSystem.main;
        main.startColor = particleColor;
        particleSystem.Play();
    }

    public virtual void Activate()
	{
		if (unlocked)
		{
			animator.SetTrigger("ActivateAbility");
            PlayParticles();
            // A Sound without a clip is skipped rather than played.
            if (activationSound.clip != null)
            {
                activationSound.Play();
            }
        }
	}

    public virtual void Deactivate()
    {
        // Unlike Activate, this does not check unlocked, so the trigger fires and activeAbility
        // goes back to None for any ability.
        animator.SetTrigger("DeactivateAbility");
        statistics.activeAbility = AbilityType.None;
        if (deactivationSound.clip != null)
        {
            deactivationSound.Play();
        }
    }
}
