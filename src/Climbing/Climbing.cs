using Scripts.Audio;
using Scripts.Extensions;
using Scripts.InputManager.Abstract;
using Scripts.Player.Movement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Climbing
{

	/// <summary>
	/// Drives ledge climbing as a state machine stepped once per Update; movements are queued
	/// positions lerped by coroutines, and actionDone is the handshake that lets a waiting state
	/// return to Idle.
	/// </summary>
	public class Climbing : MonoBehaviour
	{
		// public enums
		#region

		/// <summary>
		/// Represent the steps of the climbing process.
		/// </summary>
		enum ClimbState
		{
			Idle,
			DirectClimb,
			GrabLedge,
			HangOnLedge,
			ClimbToPlatform,
			LetGo,
            JumpBackwards,
		}

        /// <summary>
        /// Represent a movement in a certain direction.
        /// </summary>
        enum Moving
        {
            Left,
            Right,
        }

		#endregion

		// private values
		#region

		UnityEngine.Coroutine lastMovementRoutine = null;
		UnityEngine.Coroutine LastInverseKinematicsWeightRoutine = null;

		private bool debugStates, debugClimbing;

		// For physics:
		protected Animator animator;
		private I_InputManager input;
		private OthliStatistics othliStatistics;

		private float inverseKinematicsWeight = 0;

		// For ledge detection:
		private bool ledgeRight = false;
		private bool ledgeLeft = false;
		private float grabLedgeFixTimer = 0;
		private Vector3 ledgeRightHit = Vector3.zero;
        private Vector3 ledgeLeftHit = Vector3.zero;
		private bool actionDone = false;

		// For movement:
		private bool movementDone = false;
		private bool movementQueueReady = false;
		private int movementQueueIndex = 0;
        private List<Movement> movements = new List<Movement>();

        // For autoClimb
        private float autoClimbCooldownTimer = 0f;

		#endregion

		// public values
		#region

		[Header("AutoClimbing:")]
        public bool autoClimb; // enables automatic climbing while holding movement keyboards
        public bool autoClimbWithShift; // Enables automatic climbing while holding shift
		public Vector2 hangingHandOffset; // correct position offset for Othli when hanging at a ledge

		[Header("Player Settings:")]
		public float playerHeight = 1.5f;
		public float playerHangHeight = 1.0f; // distance between the top of the player and the head to be able to hang. Typically around 1 meter
		public float playerWidth = 0.3f; // width of player. Useful fo detecting if the player can fit throuh small spaces.
		public float maxDirectClimbHeight = 1.3f; // The highest the ledge can be for it to be a direct climb
		public float minClimbHeight = 0.75f; // The minimum amount of height a ledge should be for it to be able to hang.
		public float maxClimbHeight = 1.5f; // The maximum height Othli can hang or direct climb.
		[Tooltip("The distance of the player to the wall before it can climb.")]
        public float ledgeDetectDistance = 0.5f; // distance to the ledge in the forward direction
        public float timeTillNextAutoClimb = 1.0f; // Time in seconds between autoclimbs
		[Header("Animator Settings.")]
		[Tooltip("Distance between player and wall while climbing.")]
		public float HangDistanceToWall = 0.3f; // how close Othli is to the wall when hanging on the ledge
		[Tooltip("Height diference between playertop and ledgeheight while hanging")]
		public float HangHeightToWallTop = -0.2f; // distance from the top of the wall to the head of the player when they are hanging from a ledge
		[Header("Anim -> DirectClimb")]
		public float TimeForDirectClimbUp = 0.5f; // sets the Direct Climb
		public float TimeForDirectClimbForward = 0.5f; // how much time it Othli climbs forward for after climbing to the platform
		[Header("Anim -> Hanging")]
		public float shimmySpeed = 2f; // speed at which O the owl moves to the side while hanging from a ledge
		[Header("Anim -> LedgeJump")]
		public float horizontalJumpVelocity = 1.5f;
		public float verticalJumpVelocity = 2f;
		[Tooltip("Check this box for enabling climbing while in air.")]
		public bool canClimbWhileInAir = true;
        public float climbUpSoundDelay = 0.8f;

        #endregion

        // private references
        #region

        /// <summary>
        /// The input managers horizontal action.
        /// </summary>
        private InputAction horizontal = InputAction.Horizontal;

        /// <summary>
        /// The input managers vertical action.
        /// </summary>
        private InputAction vertical = InputAction.Vertical;

        /// <summary>
        /// The input managers climb action.
        /// </summary>
        private InputAction climb = InputAction.Climb;

        /// <summary>
        /// The input managers run action.
        /// </summary>
        private InputAction run = InputAction.Run;

        /// <summary>
        /// The input managers jump action.
        /// </summary>
        private InputAction jump = InputAction.Jump;

        /// <summary>
        /// Used for playing sounds.
        /// </summary>
        private AudioManager3D audioManager;

        /// <summary>
        /// Used for checking grounding status.
        /// </summary>
        private MovementBehaviour movement;

        /// <summary>
        /// Keeps track of all the previous states.
        /// </summary>
        private ClimbState climbState = ClimbState.Idle;

        #endregion

        // Start is called before the first frame update
        void Start()
		{
            input = Abstract_InputManager.instance;
			animator = GetComponent<Animator>();
			if (!animator)
			{
				Debug.LogError("Climbing -> Fatal Error: There is no animator!");
			}

            // Gets OthliStatistics to account for changes to running speed (melody)
            othliStatistics = GetComponent<OthliStatistics>();
			if (!othliStatistics) {
				Debug.LogError("Climbing -> Fatal Error: There is no othliStatistics!");
			}

            // Used for grounding checks and playing sounds.
            movement = GetComponent<MovementBehaviour>();
            audioManager = GetComponent<AudioManager3D>();

		}

        /// <summary>
        /// Sets up the climbing states and poses. Also avoids the character desync problem.
        /// </summary>
		void Update()
		{
            // Debug death
			if (Input.GetKeyDown("i"))
			{
				OnDeath();
			}

            // For debugging if needed
			if(debugClimbing)
			{
				DebugInfo();
			}

            // Revert back the running speed if action runningSpeed is at 0%
			if(othliStatistics.runningSpeed.IsDisabled() && climbState == ClimbState.Idle)
			{
				othliStatistics.runningSpeed.EnableStatistic();
				othliStatistics.backwardsSpeed.EnableStatistic();
				othliStatistics.jumpHeight.EnableStatistic();
                othliStatistics.gravity.EnableStatistic();
			}
			else if (!othliStatistics.runningSpeed.IsDisabled() && climbState != ClimbState.Idle)
			{
				othliStatistics.runningSpeed.DisableStatistic();
				othliStatistics.backwardsSpeed.DisableStatistic();
				othliStatistics.jumpHeight.DisableStatistic();
                othliStatistics.gravity.DisableStatistic();
                movement.SetCurrentGravityForce(0);
			}

            // Autoclimb cooldown
            if (autoClimbCooldownTimer > 0)
            {
                autoClimbCooldownTimer -= Time.deltaTime;
            }

            // Possable climbstates
            switch (climbState)
			{

                // Waiting for input to climb
				case ClimbState.Idle:

                    // Only allow climbing when wallclimbs is an equipped ability
                    if (othliStatistics.activeAbility != Ability.AbilityType.WallClimb)
                    {
                        return;
                    }

                    // With autoClimbWithShift the run button must be held and the cooldown
                    // expired; with plain autoClimb only the cooldown matters; otherwise the climb
                    // button is required. CanGrabLedge runs last so it is skipped when the input
                    // test fails, though it also refreshes the ledge hit points used below.
                    if ( (autoClimbWithShift ? input.GetButton(run) && autoClimbCooldownTimer <= 0 : autoClimb ? autoClimbCooldownTimer <= 0 : input.GetButton(climb)) && CanGrabLedge())
					{
                        if (!canClimbWhileInAir && !movement.IsGrounded()) {
                            return;
                        }

                        // A ledge at or below maxDirectClimbHeight with free space above is
                        // climbed in one go; anything higher falls through to hanging, and nothing
                        // happens if it is also below playerHangHeight.
                        if (LedgeHeight() <= maxDirectClimbHeight && CanClimbUp())
						{
							climbState = ClimbState.DirectClimb;
							if(debugStates)
							{
								Debug.Log("State: DirectClimb");
							}

                            Invoke("PlayClimbSound", climbUpSoundDelay);

                            DirectClimb();
						}
						else if (CanHang())
						{
							climbState = ClimbState.GrabLedge;
							if(debugStates)
							{
								Debug.Log("State: GrabLedge");
							}

							GrabLedge();
						}

					}
					break;

                // Wait until the direct climb is done
				case ClimbState.DirectClimb:
					if (actionDone)
					{
						actionDone = false;
						climbState = ClimbState.Idle;
						if(debugStates)
						{
							Debug.Log("State: Idle");
						}
						autoClimbCooldownTimer = timeTillNextAutoClimb;
					}
					break;

                // Wait until Othli has grabbed the ledge
				case ClimbState.GrabLedge:
					// The timer caps the wait for the grab movement at 0.25 seconds, so the state
					// still advances to hanging if the queue never reports actionDone.
					if (actionDone || grabLedgeFixTimer > 0.25f)
					{
						actionDone = false;
						climbState = ClimbState.HangOnLedge;
						animator.SetBool("IsHanging", true);
                        animator.SetTrigger("IsHangingTrigger");
						if(debugStates)
						{
							Debug.Log("State: HangOnLedge");
						}
						grabLedgeFixTimer = 0;
					}
					else
					{
						grabLedgeFixTimer += Time.deltaTime;
					}
					break;

                // Wait for input before climbing back up or climbing out of the climb state
				case ClimbState.HangOnLedge:

                    // Vertical Axis
					// When pressing down
					if (input.GetAxisRaw(vertical) == -1)
					{
						climbState = ClimbState.LetGo;
						animator.SetBool("IsHanging", false);
						LetGo();
						if(debugStates)
						{
							Debug.Log("State: Letgo");
						}
					}
					// When pressing up
					else if (input.GetAxisRaw(vertical) == 1 && CanClimbUp())
					{
						climbState = ClimbState.ClimbToPlatform;
						// Climbing up here only fires the animator trigger; this state then waits
						// for actionDone, which the movement queue sets only for GrabLedge and
						// LetGo, so something outside this class must set it.
						animator.SetTrigger("ClimbToPlatform");
                        Invoke("PlayClimbSound", climbUpSoundDelay);
						inverseKinematicsWeight = 0;
						if(debugStates)
						{
							Debug.Log("State: ClimbToPlatform");
						}
					}

                    // Horizontal Axis
					// When pressing right
					else if (input.GetAxisRaw(horizontal) == 1 && CanMoveInDirection(Moving.Right))
					{
						ClimbRight();
						animator.SetFloat("HorizontalClimb", 1);
					}
					// When pressing left
					else if (input.GetAxisRaw(horizontal) == -1 && CanMoveInDirection(Moving.Left))
					{
						ClimbLeft();
						animator.SetFloat("HorizontalClimb", -1);
					}

					// When not pressing left or right
					else
					{
						animator.SetFloat("HorizontalClimb", 0);
					}

                    // Jump away action
					if (input.GetButtonDown(jump))
					{
						climbState = ClimbState.JumpBackwards;
						if(debugStates)
						{
							Debug.Log("State: JumbBackwards");
						}
					}
					break;

                // Wait until LetGo is done, then go back to Idle
				case ClimbState.LetGo:
					if (actionDone)
					{
						if(autoClimb) {
							autoClimbCooldownTimer = timeTillNextAutoClimb;
						}
						actionDone = false;
						climbState = ClimbState.Idle;
						if(debugStates)
						{
							Debug.Log("State: Idle");
						}
					}
					break;

                // Wait until ClimbToPlatform is done
				case ClimbState.ClimbToPlatform:
					if (actionDone)
					{
						actionDone = false;
						climbState = ClimbState.Idle;
						if(debugStates)
						{
							Debug.Log("State: Idle");
						}
						autoClimbCooldownTimer = timeTillNextAutoClimb;
					}
					break;

                // Jump away from climbing and go back
				case ClimbState.JumpBackwards:
					// Handled in a single frame: the state goes straight back to Idle with no
					// waiting for an action to finish.
					climbState = ClimbState.Idle;
					if(debugStates)
					{
						Debug.Log("State: JumbBackwards");
					}
					LetGo();
					JumpAway();
					animator.SetBool("IsHanging", false);
					break;

				default:
					Debug.LogError("Climbing ERROR: Undefined climb state");
					break;
			}

			// Handle the movements every frame
			MovementQueueHandler();
		}

		private bool holdPelvis = false;

		/// <summary>
		/// Ends a climb: marks the action done, clears the animator climb flags, and stores the
		/// pelvis position so LateUpdate can keep the body near it for the next 0.15 seconds.
		/// </summary>
		void STARTTHEFUCKWORKINGFIXSTART() {
			actionDone = true;
            holdPelvis = true;
			animator.SetBool("IsHanging", false);
			animator.SetBool("IsDirectClimbing", false);
			animator.SetBool("PreventLandingAfterClimbing", true);
			pelvisLocation = transform.Find ("pelvis").position;
			StartCoroutine(ReleasePelvisHold());
		}

		private Vector3 pelvisLocation;

		void LateUpdate() {
			if (holdPelvis) {
				// If the animated pelvis drifts more than 0.3 units from the stored point, the
				// root is moved to 0.88 units below it so the body does not jump away at the end
				// of the climb animation.
				float pelvisDrift = Vector3.Distance (transform.Find ("pelvis").position, pelvisLocation);
				if (pelvisDrift > 0.3f) {
					transform.position = pelvisLocation + (Vector3.down * 0.88f);
				}
			}
		}

		IEnumerator ReleasePelvisHold() {
			holdPelvis = true;
			yield return new WaitForSeconds (0.15f);
			holdPelvis = false;
			// DirectClimb disables the CharacterController, so it is turned back on here, after
			// the short pelvis hold.
			if (!GetComponent<CharacterController> ().enabled) {
				GetComponent<CharacterController> ().enabled = true;
			}
			StartCoroutine(PreventLandingAfterClimbingRoutine ());
		}

        /// <summary>
        /// Handles jumping away and setting bool values to default.
        /// </summary>
        void JumpAway()
		{
			LetGo();
			// Turns the player 180 degrees to face away from the wall before pushing them forward.
			transform.rotation *= Quaternion.Euler(0, 180, 0);
			movement.AddForwardsForce(horizontalJumpVelocity);
			movement.SetCurrentGravityForce(verticalJumpVelocity);
		}

        /// <summary>
        /// Check if theres a ledge and the height is higher then playerHangHeight.
        /// </summary>
        /// <returns>True if ledge is high enough for hanging.</returns>
        bool CanHang()
		{
			if (playerHangHeight <= LedgeHeight())
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Rotate to the wall, check if theres a ledge and gets close to the ledge corner.
        /// </summary>
        void ClimbRight()
		{
			CheckForLedge();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			Vector3 offsetZPosition = transform.position + (transform.forward * offsetXPosition);
			RotatePlayerToWall();
			// First moves the player along their forward axis to HangDistanceToWall from the
			// ledge, then turns them to the wall and steps right by shimmySpeed times deltaTime;
			// for example 2 times 0.02 gives 0.04 units in that frame.
			transform.position = offsetZPosition + transform.right * Time.deltaTime * shimmySpeed;
		}

        /// <summary>
        /// Rotate to the wall, check if theres a ledge and gets close to the ledge corner.
        /// </summary>
        void ClimbLeft()
		{
			CheckForLedge();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			Vector3 offsetZPosition = transform.position + (transform.forward * offsetXPosition);
			RotatePlayerToWall();
			// Same as ClimbRight but steps along -right.
			transform.position = offsetZPosition + -transform.right * Time.deltaTime * shimmySpeed;
		}

        /// <summary>
        /// Boxcast from a direction with the width the player has, will return true when there is nothing inbetween.
        /// </summary>
        /// <param name="direction">Direction where the boxcast has to be located.</param>
        /// <returns>True when can move</returns>
		bool CanMoveInDirection(Moving direction)
		{
			// Set the box cast dimentions
			Vector3 boxHalfExtents = new Vector3(0.01f, (maxClimbHeight - minClimbHeight) / 2.0f, 0.01f);

			Vector3 checkDirection = transform.right * playerWidth;
			// The player's body is 30 cm in width, so we add 30cm times the player's right-vector to the whole body's position to work as offset
			// Because the y-coordinate is in the middle of the player's body it needs to be offset by getting half of the height
			// Finally we need to offset it in order for the box to not be inside the player's body
			Vector3 boxCenter = transform.position + new Vector3(0, maxClimbHeight - (maxClimbHeight - minClimbHeight) / 2, 0) ;

			// Change direction if the wall is on the left side
			if (direction == Moving.Left)
			{
				checkDirection *= -1; 
			}
		
			// The probe sits one full playerWidth to the side, so shimmying only continues while a
			// Ledge-tagged collider lies ahead of that point.
			RaycastHit[] hits = Physics.BoxCastAll (boxCenter + checkDirection, boxHalfExtents, transform.forward, Quaternion.identity, ledgeDetectDistance);

			// Handle the movement when hit a collider
			if (hits.Length > 0)
			{
				foreach(RaycastHit hit in hits)
				{
					if (hit.transform.CompareTag("Ledge"))
					{
						return true;
					}
				}
			}
			return false;
		}

        /// <summary>
        /// Make the player let go of the ledge.
        /// </summary>
		void LetGo()
		{
			movements.Clear();
			// A zero-length, 0.01 second movement replaces the queue so that the queue completes
			// at once and sets actionDone for LetGo.
			movements.Add(new Movement(transform.position, transform.position, 0.01f));
			movementQueueReady = true;
			StartMoving();
		}

        /// <summary>
        /// Calculate where the player should position close to the ledge.
        /// </summary>
		void CalculateGrabLedge()
		{
			movements.Clear();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			// Lowers the player so their top sits HangHeightToWallTop below the ledge; with a
			// ledge 1.4 high and the defaults, 1.4 + 0.2 - 1.5 = 0.1 upward.
			float offsetYPosition = LedgeHeight() - HangHeightToWallTop - playerHeight;
			Vector3 offsetPosition = transform.position + transform.forward * offsetXPosition + transform.up * offsetYPosition;
			movements.Add(new Movement(transform.position, offsetPosition, 0.2f, 0f, 1f, 0.3f));
			movementQueueReady = true;
			StartMoving();
		}

        /// <summary>
        /// Make the player grab to the ledge, plays sound.
        /// </summary>
        void GrabLedge()
		{
			audioManager.PlaySound ("grab_ledge");
			RotatePlayerToWall();
			CalculateGrabLedge();
		}

        /// <summary>
        /// Calculates where the player have to go to climb to the platform and makes the player climb.
        /// </summary>
        void ClimbToPlatform()
		{
			movements.Clear();
			RotatePlayerToWall();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			Vector3 offsetPosition = transform.position + transform.forward * offsetXPosition;
			movements.Add(new Movement(transform.position, offsetPosition, 0.2f));
			// Each queued step starts from the previous step's target, so the three steps chain:
			// close in, rise to the ledge height, then step forward by HangDistanceToWall +
			// playerWidth onto the platform.
			offsetXPosition = ledgeRightHit.y - transform.position.y;
			offsetPosition = transform.position + transform.up * offsetXPosition;
			movements.Add(new Movement(movements[movements.Count - 1].toPosition, offsetPosition, TimeForDirectClimbUp, 1f, 0f, 0.5f));
			offsetXPosition = HangDistanceToWall + playerWidth;
			offsetPosition = movements[movements.Count - 1].toPosition + transform.forward * offsetXPosition;
			movements.Add(new Movement(movements[movements.Count - 1].toPosition, offsetPosition, TimeForDirectClimbForward));
			movementQueueReady = true;
			StartMoving();
		}

        /// <summary>
        /// Handles the movements queue. 
        /// </summary>
		void MovementQueueHandler()
		{
			// A step advances only when its coroutine has finished and the player is within 0.2
			// units of its target, so anything that moves the player away during a step stalls the
			// queue.
			if (movementQueueReady
			    && Vector3.Distance(transform.position, movements[movementQueueIndex].toPosition) <= 0.2f
			    && movementDone)
			{
				if (movementQueueIndex >= movements.Count - 1)
				{
					movementQueueReady = false;
					if (climbState == ClimbState.GrabLedge || climbState == ClimbState.LetGo)
					{
						actionDone = true;
					}
					// After the last step the index resets so the next queue starts at 0.
					movementQueueIndex = 0;
				}
				else
				{
					movementQueueIndex++;
					SetMovementTo(movementQueueIndex);
				}
			}
		}

        /// <summary>
        /// Check if theres a ledge on the left AND on the right.
        /// </summary>
        /// <returns>True if theres a ledge on the left and the right of the player</returns>
		bool CanGrabLedge()
		{
			CheckForLedge();
			if (ledgeLeft && ledgeRight)
			{
				return true;
			}
			return false;
		}

        /// <summary>
		/// Checks if there's no collision above the players head or above the player body.
        /// </summary>
		bool CanClimbUp()
		{
            Vector3 halfPlayerWidth = transform.right * (playerWidth / 2);

            // Only the four side rays decide the result; every up ray starts at 80% of
            // playerHeight and reaches 0.5 units up, and every forward ray starts at playerHeight
            // and reaches 0.7 units forward.
            bool collisionLeftUp = Physics.Raycast(transform.position + halfPlayerWidth + transform.up * playerHeight * 0.8f, transform.up, 0.5f);
            bool collisionRightUp = Physics.Raycast(transform.position + -halfPlayerWidth + transform.up * playerHeight * 0.8f, transform.up, 0.5f);
            bool collisionLeftForward = Physics.Raycast(transform.position + halfPlayerWidth + transform.up * playerHeight, transform.forward, 0.7f);
            bool collisionRightForward = Physics.Raycast(transform.position + -halfPlayerWidth + transform.up * playerHeight, transform.forward, 0.7f);

            bool collisionUp = Physics.Raycast(transform.position + transform.up * playerHeight * 0.8f, transform.up, 0.5f);
            bool collisionForward = Physics.Raycast(transform.position + transform.up * playerHeight, transform.forward, 0.7f);

            return
                (!collisionRightUp) &&
                (!collisionLeftUp) &&
                (!collisionLeftForward) &&
                (!collisionRightForward)
                ;
        }

        /// <summary>
        /// Horizontal distance between the player and the ledge point found on the right side.
        /// </summary>
        /// <returns>The distance to the ledge</returns>
		float DistanceFromLedge()
		{
			Vector3 wallPosition = transform.position + new Vector3(0, playerHeight, 0) + transform.right * (playerWidth/2);
			// Heights are zeroed so only the horizontal gap between the player's right side and
			// the right ledge hit is measured.
			wallPosition.y = 0;
			Vector3 ledgePosition = ledgeRightHit;
			ledgePosition.y = 0;

			return Vector3.Distance(wallPosition, ledgePosition);
		}

        /// <summary>
        /// Height of the ledge relative to the player's position.
        /// </summary>
		float LedgeHeight()
		{
			// Depends on ledgeRightHit from the most recent CheckForLedge; without a fresh check
			// it reports the old hit point.
			return ledgeRightHit.y - transform.position.y;
		}
	
        /// <summary>
        /// Sets the variables ledgeRight and ledgeLeft.
        /// </summary>
		void CheckForLedge()
		{
			// Creates a boxcas from the x axis
			Vector3 boxHalfExtent = new Vector3(0.01f, (maxClimbHeight - minClimbHeight) / 2.0f, 0.01f);
			Vector3 halfPlayerWidth = transform.right * (playerWidth/2);
			RaycastHit[] hits;
			bool ledgeDetected = false;

			// Creates a boxcast from the top of the character directed to the wall
			Vector3 boxCenter = transform.position + new Vector3(0, maxClimbHeight - (maxClimbHeight - minClimbHeight) / 2, 0);

			// Sets a cast from left
			hits = Physics.BoxCastAll(boxCenter + -halfPlayerWidth, boxHalfExtent, transform.forward, Quaternion.identity, ledgeDetectDistance);
			// Each side keeps the first Ledge-tagged hit; when none is found the flag goes false
			// but the previous hit point stays stored.
			ledgeDetected = false;
			if (hits.Length > 0)
			{
				foreach (RaycastHit hit in hits)
				{
					if (hit.transform.CompareTag("Ledge"))
					{
						ledgeLeftHit = hit.point;
						ledgeDetected = true;
						break;
					}
				}
			}
			ledgeLeft = ledgeDetected;

			// Sets a cast from right
			hits = Physics.BoxCastAll(boxCenter + halfPlayerWidth, boxHalfExtent, transform.forward, Quaternion.identity, ledgeDetectDistance);
			ledgeDetected = false;
			if (hits.Length > 0)
			{
				foreach (RaycastHit hit in hits)
				{
					if (hit.transform.CompareTag("Ledge"))
					{
						ledgeRightHit = hit.point;
						ledgeDetected = true;
						break;
					}
				}
			}
			ledgeRight = ledgeDetected;
		}

        /// <summary>
        /// Makes the player grab the edge, climb up and then move forward up on the platform.
        /// </summary>
		void CalculateDirectClimb()
		{
			movements.Clear();
			RotatePlayerToWall();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			Vector3 offsetPosition = transform.position + transform.forward * offsetXPosition;
			movements.Add(new Movement(transform.position, offsetPosition, 0.2f, 0f, 1f, 0.4f));
			offsetXPosition = ledgeRightHit.y - transform.position.y;
			offsetPosition = transform.position + transform.up * offsetXPosition;
			movements.Add(new Movement(movements[movements.Count - 1].toPosition, offsetPosition, TimeForDirectClimbUp, 1f, 0f, 0.5f));
			offsetXPosition = HangDistanceToWall + playerWidth;
			offsetPosition = movements[movements.Count - 1].toPosition + transform.forward * offsetXPosition;
			movements.Add(new Movement(movements[movements.Count - 1].toPosition, offsetPosition, TimeForDirectClimbForward));
			movementQueueReady = true;
			StartMoving();
		}

        /// <summary>
        /// Handles the floating and direct climbs.
        /// </summary>
		void DirectClimb()
		{
			// The controller stays off until the end-of-climb routine re-enables it.
			GetComponent<CharacterController> ().enabled = false; // avoids floating effect when doing a direct climb
			animator.SetBool("IsDirectClimbing", true);
			movements.Clear();
			RotatePlayerToWall();
			float offsetXPosition = DistanceFromLedge() - HangDistanceToWall;
			// Places the player 1.2 units below the ledge top; for a 1.3 ledge that is a 0.1 rise.
			float offsetYPosition = LedgeHeight() + (-1.2f);

			Vector3 offsetPosition = transform.position + transform.forward * offsetXPosition + transform.up * offsetYPosition;
			movements.Add(new Movement(transform.position, offsetPosition, 0.1f));
			movementQueueReady = true;
			StartMoving();

			StartCoroutine(DirectClimbRoutine());
		}

        /// <summary>
        /// Disables the movement statistics and triggers the direct climb animation after a short delay.
        /// </summary>
		IEnumerator DirectClimbRoutine()
		{
			othliStatistics.runningSpeed.DisableStatistic ();
			othliStatistics.backwardsSpeed.DisableStatistic();
			othliStatistics.jumpHeight.DisableStatistic();
            othliStatistics.gravity.DisableStatistic();
            // Stop the gravity
            movement.SetCurrentGravityForce(0);
            yield return new WaitForSeconds (0.2f);
			animator.SetTrigger("IsDirectClimbingTrigger");
		}

        /// <summary>
        /// Clears the PreventLandingAfterClimbing flag after a short delay.
        /// </summary>
		IEnumerator PreventLandingAfterClimbingRoutine()
		{
			yield return new WaitForSeconds(0.4f);
			animator.SetBool("PreventLandingAfterClimbing", false);
		}

        /// <summary>
        /// Rotates the player to look at where the wall is.
        /// </summary>
		void RotatePlayerToWall()
		{
			Vector3 leftPoint = ledgeLeftHit;
			Vector3 rightPoint = ledgeRightHit;
			leftPoint.y = 0;
			rightPoint.y = 0;
			Vector3 currentDirection = leftPoint - rightPoint;
			Quaternion newRotation = Quaternion.FromToRotation(transform.forward, currentDirection);
			// Turns toward the direction from the right hit to the left hit and then adds 90
			// degrees, leaving the player facing the wall; identical hit points give a zero vector
			// and no usable direction.
			newRotation *= Quaternion.Euler(0f, 90f, 0f);
			transform.Rotate(newRotation.eulerAngles);
		}

        /// <summary>
        /// Calculate various oriëntation from the player.
        /// </summary>
		void DebugInfo()
		{
			// Calculate boxCenter
			Vector3 boxCenter = transform.position + new Vector3(0, maxClimbHeight - (maxClimbHeight - minClimbHeight) / 2, 0);
			Debug.DrawRay(boxCenter, transform.forward, Color.yellow, 0.01f);
			Vector3 halfPlayerWidth = transform.right * (playerWidth/2);
			Debug.DrawRay(transform.position + -halfPlayerWidth + new Vector3(0, maxClimbHeight, 0), transform.forward * (ledgeDetectDistance), Color.blue, 0.01f);
			Debug.DrawRay(transform.position + -halfPlayerWidth + new Vector3(0, minClimbHeight, 0), transform.forward * (ledgeDetectDistance), Color.blue, 0.01f);
			Debug.DrawRay(transform.position + halfPlayerWidth + new Vector3(0, maxClimbHeight, 0), transform.forward * (ledgeDetectDistance), Color.blue, 0.01f);
			Debug.DrawRay(transform.position + halfPlayerWidth + new Vector3(0, minClimbHeight, 0), transform.forward * (ledgeDetectDistance), Color.blue, 0.01f);
			Debug.DrawRay(transform.position + transform.up * playerHeight * 0.8f, transform.up * 0.7f, Color.red, 0.01f);
			Debug.DrawRay(transform.position + transform.up * playerHeight, transform.forward * 0.7f, Color.magenta, 0.01f);
			Debug.DrawRay(transform.position + transform.up * maxClimbHeight + transform.right * playerWidth, transform.forward, Color.black, 0.01f);
            
        }

        /// <summary>
        /// Sets the player to the start of the queue.
        /// </summary>
		void StartMoving()
		{
			SetMovementTo(0);
		}

        /// <summary>
        /// Sets movement to a position. Also sets weight for arms.
        /// </summary>
		void SetMovementTo(int index)
		{
			// Both coroutine handles are kept so OnDeath can stop them mid-step.
			lastMovementRoutine = StartCoroutine(MoveFromTo(movements[index].fromPosition, movements[index].toPosition, movements[index].time));
			LastInverseKinematicsWeightRoutine = StartCoroutine(Ikweight(movements[index].fromInverseKinematicsweight, movements[index].toInverseKinematicsweight, movements[index].inverseKinematicsweightTime));
        }

        #region Coroutine

        /// <summary>
        /// Lerps from one position to the other, sets movementDone to True when done.
        /// </summary>
        /// <param name="Source">The position to start at</param>
        /// <param name="Target">The position to go to</param>
        /// <param name="seconds">The amount of time to get to the target.</param>
		IEnumerator MoveFromTo(Vector3 Source, Vector3 Target, float seconds)
		{
			movementDone = false;
            float t = 0.0f;
            while (t < 1.0f)
            {
                // Time scaled by seconds; a zero duration makes t jump straight past 1. Each
                // iteration waits for the next FixedUpdate yet adds Time.deltaTime.
                t += Time.deltaTime / seconds;
				transform.position = Vector3.Lerp(Source, Target, t);
                yield return new WaitForFixedUpdate();
            }
            // Snaps to the target so rounding in the lerp never leaves the player short of it.
            transform.position = Target;
            movementDone = true;

			lastMovementRoutine = null;
        }

        /// <summary>
        /// Lerps the  inverse kinematics value.
        /// </summary>
		IEnumerator Ikweight(float Source, float Target, float seconds)
		{
			float t = 0.0f;
			while (t < 1.0f)
			{
				t += Time.deltaTime / seconds;
				inverseKinematicsWeight = Mathf.Lerp(Source, Target, t);
                yield return new WaitForFixedUpdate();
			}

			LastInverseKinematicsWeightRoutine = null;
		}

		#endregion
        
		void OnAnimatorIK()
		{
		}

        /// <summary>
        /// Resets all the states to their default. Usefull for stopping climbing when dying.
        /// </summary>
		public void OnDeath()
		{
			if (LastInverseKinematicsWeightRoutine != null)
			{
                StopCoroutine(LastInverseKinematicsWeightRoutine);
				LastInverseKinematicsWeightRoutine = null;
			}

			if (lastMovementRoutine != null)
			{
                StopCoroutine(lastMovementRoutine);
				lastMovementRoutine = null;
			}
			
			// Clears every queue flag so a movement cut off partway can not be resumed later on a
			// stale index.
			actionDone = movementDone = movementQueueReady = false;
            movementQueueIndex = 0;
            inverseKinematicsWeight = 0;

            if (climbState != ClimbState.Idle)
            {
                climbState = ClimbState.Idle;
            }

			holdPelvis = false;
			animator.SetBool ("IsHanging", false);
            animator.SetBool("IsDirectClimbing", false);
            animator.SetBool("PreventLandingAfterClimbing", false);
        }

        #region Sounds

        public void PlayShimmySound() {
            audioManager.PlayRandomSoundFromGroup("shimmy");
        }

        public void PlayClimbSound()
        {
            audioManager.PlayRandomSoundFromGroup("climb");
        }

        #endregion
    }
}
