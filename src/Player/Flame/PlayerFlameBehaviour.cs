using UnityEngine;

namespace Player.Flame {

	 /// <summary>
	/// 
	/// When the player has the ActivateFlame Power-Up, he can activate some
	/// particle systems by pressing the B-key. /n
	/// Basically serves as a state machine.
	/// </summary>
public class PlayerFlameBehaviour : MonoBehaviour {
  // AccessInformation
    private bool _isActive;
    /// <summary>
    /// Read-only from outside; ActivateFlame and DeactivateFlame change the state instead.
    /// </summary>
    public bool isActive{
        get{ return _isActive; }
    }

	public string buttonName = "Activate Flame";
	
	public bool canBeUsed = true;
  
  private bool wasActiveLastFrame;

  private ParticleSystem[] particleSystems;
  
  // ---#--- MAIN METHODS ---#--- //
  // ---#--- START() ---#--- //
  void Start(){
    // Set the initial state
    _isActive = false;
    wasActiveLastFrame = false;

    // Cache all the children particle systems
    particleSystems = GetComponentsInChildren<ParticleSystem>();
  } // --- Start() --- //
  
  // --- UPDATE() --- //
  void Update(){
    // Listen to Input
    ProcessUserInput();

    // Control the Flame accordingly
    ControlFlame();
  } // --- Update() --- //

  // ---#--- CUSTOM METHODS ---#--- //
  public void  ActivateFlame(){
    _isActive = true;
  } // --- ActivateFlame() --- //

  public void   DeactivateFlame(){
    _isActive = false;
  } // --- DeactivateFlame() --- //

  // ---#--- HELPER METHODS ---#--- //
  // ---#--- ProcessUserInput() ---#--- //
  void ProcessUserInput(){
    // When disabled the button is ignored, but the methods below still work.
    if (!canBeUsed) return;
	  
    if (Input.GetButtonDown(buttonName)){
      // Each press toggles, so pressing twice in one session returns to the start state.
      _isActive = !_isActive;
    }
  } //--- ProcessUserInput() --- //
  
  // ---#--- ControlFlame() ---#--- //
  void ControlFlame(){

    // Check that the state has actually changed
    if (wasActiveLastFrame != _isActive) {
      // Light the particles up
      if (_isActive) { 
        PlayParticleSystems();
      }
      // Put them out
      else { 
        StopParticleSystems();
      }

      // Save the state
      wasActiveLastFrame = _isActive;      
    }
  } // --- ControlFlame() --- //

  // ---#--- PlayParticleSystems() ---#--- // 
  void PlayParticleSystems() {
    // Loop through all the systems
    foreach (ParticleSystem particleSystem in particleSystems) {
      particleSystem.Play();
    }
  } // --- PlayParticleSystems() --- //

    // ---#--- StopParticleSystems() ---#--- //
  void StopParticleSystems() {
    // Loop through all the systems
    foreach (var particleSystem in particleSystems) {
      particleSystem.Stop();
    }
  } // --- StopParticleSystems() --- //
} // --- PlayerFlameBehaviour Class --- //
}
