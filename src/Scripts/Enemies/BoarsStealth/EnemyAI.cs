/*
 * Runs a stealth boar as a finite state machine built on AdvancedFSM. Initialize finds the player
 * by tag and this boar's agent, audio manager and animator, and loads patrol waypoints from a
 * child named Waypoints. ConstructFSM then registers seven states and the transitions between
 * them. On each fixed step the current state first reasons and then acts; afterward,
 * CheckForPlayerInRange refreshes the public range flags and UpdateMovementSpeed applies the agent
 * speeds for a newly entered state. Touching the player while in Attack deals damage.
 */
using UnityEngine;
using Scripts.Player.Stats;
using Scripts.Player.Stealth;
using Scripts.Audio;
using UnityEngine.AI;
using System.Collections.Generic;

namespace Scripts.Enemies.BoarsStealth
{

    /////////////////////////////////////////////////////////////////
    // 	This class implement all of the AI functions for
    //	the enemy
    //	All the constructions of the state and transition
    //	are done in this class
    /////////////////////////////////////////////////////////////////
    public class EnemyAI : AdvancedFSM
    {
        #region BaseVariable Settings
        private Transform player;
        private Animator animator;
        [HideInInspector] public AudioManager3D audioManager;
        [HideInInspector] public Stealth playerStealth;
        [HideInInspector] public NavMeshAgent agent;
        /// <summary>
        /// Holds the state whose speeds were last applied, so UpdateMovementSpeed writes agent
        /// speeds only when the state changes.
        /// </summary>
        private FSMStateID previousMovementState;

        /// <summary>
        /// GetNextWaypoint increments before returning, so with several waypoints its first call
        /// returns index 1, while CurrentWaypoint returns index 0 until then.
        /// </summary>
        private int waypointIndex;

        // Last known player position.
        [HideInInspector] public Vector3 playerLastKnownPosition = Vector3.zero;

        [Header("Debugging ONLY: Should be private after debug.")] //Only here to see active variables in the editor.
        public float distanceToPlayer;
        public float AngleToPlayer = 0f;
        public bool inDetectionRange;
        public bool inViewRange;
        public bool inAttackRange;
        #endregion

        #region Sleep Settings
        [Header("Sleep Settings:")]
        public bool startInSleepState = false;
        /// <summary>
        /// Starts true whatever startInSleepState holds; only WakeUp clears it.
        /// </summary>
        private bool sleeping = true;
        #endregion

        #region Chasing Settings
        [Header("Chasing Settings:")]
        public bool chaseWhileInDetectionRange;
        public float attackSpeed;
        public float attackTurnSpeed;
        #endregion

        private List<Transform> waypoints = new List<Transform>();

        #region Debug Settings
        [Header("Debug Settings:")]
        public bool stateDebug = true;
        public bool drawViewRangeInSceneView = true;
        public float timeToWakeUp = 0.5f;
        #endregion

        #region ForBoarSpeedsSettings
        [Header("Boar Speed Settings:")]
        public float patrolSpeed = 1f;
        public float patrolTurnSpeed = 90f;
        public float searchSpeed = 2f;
        public float searchTurnSpeed = 90f;
        public float chaseSpeed = 4f;
        public float chaseTurnSpeed = 90f;
        #endregion
        #region Boar Animation Settings 
        [Header("Animation Settings:")]
        public float wakeUpAnimationLength = 1f;
        public float noticeAnimationLength = 1f;
        #endregion
        #region Sound Settings 
        [Header("Sound Settings:")]
        [Tooltip("The Amound of time Between X AND Y in second to play a next passive random sound")]
        public Vector2 TimeBeforeNextPassiveSound = new Vector2(0.1F, 0.5F);
        [Tooltip("The Amound of time Between X AND Y in second to play a next passive random sound")]
        public Vector2 TimeBeforeNextAggressiveSound = new Vector2(0.1F, 0.5F);
        #endregion
        #region View-Sight / Detection Range 
        [Header("View / Detection Range")]        
        // We will set up a field which will show a slider in the editor to help us adjust the angle of the field of view.
        [Range(0, 180f)]
        public float fieldOfView = 100f;
        // This variable controls the distance that the AI can detect the player when they're not viewing them.
        public float detectionDistance = 2.5f;
        // This variable controls the distance that the AI can see.
        public float viewDistance = 5f;
        // This variable controls the distance that the AI can attack the player from.
        public float attackDistance = 1.0f;
        #endregion
        protected override void Initialize()
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
            if (!player)
            {
                Debug.LogError("EnemyAI: Player doesn't exist.. Please add one with Tag named 'Player'");
            }

            agent = this.GetComponent<NavMeshAgent>();
            if (!agent)
            {
            	Debug.LogError("EnemyAI: Error No NavmeshAgent Found.");
            }

            // playerStealth, agent and audioManager are public, so code holding this EnemyAI can
            // reach the player's Stealth and this boar's agent and audio.
            playerStealth = player.GetComponent<Stealth>();
            if (!playerStealth)
            {
                Debug.LogError("EnemyAI: Player is missing the stealth component.");
            }

            audioManager = this.GetComponent<AudioManager3D>();
            if (!audioManager)
            {
                Debug.LogError("EnemyAI: Is missing the audiomanager component.");
            }

            animator = this.GetComponent<Animator>();
            if(!animator)
            {
                Debug.LogError("EnemyAI: Is missing the Animator component.");
            }

            // Waypoints are loaded before ConstructFSM because PatrolState receives the filled
            // list.
            LoadWaypoints();
            ConstructFSM();
        }

        protected override void FSMUpdate()
        {

        }
        protected override void FSMFixedUpdate()
        {
            // Reason runs before Act, and the range flags are refreshed only after both, so
            // anything reading them during Reason or Act sees values from the previous fixed step.
            CurrentState.Reason(player, transform);
            CurrentState.Act(player, transform);

            CheckForPlayerInRange();
            UpdateMovementSpeed();
            animator.SetFloat("Vertical", agent.velocity.magnitude);
        }

        public void SetTransition(Transition t) 
        { 
            // Forwards to the inherited PerformTransition so callers outside the class can change
            // state.
            PerformTransition(t); 
        }

        private void ConstructFSM()
        {
            //------------------Sleeping
            SleepState sleepState = new SleepState(this);
            // Each state gets its outgoing transitions as transition-to-state-ID pairs; for
            // example, Patrol can go to Notice or straight to Chase, while Sleep leads only to
            // WakeUp.
            sleepState.AddTransition(Transition.WakingUp, FSMStateID.WakeUp);
            //------------------Wake Up
            WakeUpState wakeUpState = new WakeUpState(this);
            wakeUpState.AddTransition(Transition.GoToPatrol, FSMStateID.Patrol);
            //------------------Patrol
            PatrolState patrolState = new PatrolState(this, this.waypoints);
            patrolState.AddTransition(Transition.NoticePlayer, FSMStateID.Notice);
            patrolState.AddTransition(Transition.PlayerInViewRange, FSMStateID.Chase);
            //------------------Notice
            NoticeState noticeState = new NoticeState(this);
            noticeState.AddTransition(Transition.GoSearch, FSMStateID.Search);
            //------------------Search
            SearchState searchState = new SearchState(this);
            searchState.AddTransition(Transition.PlayerInViewRange, FSMStateID.Chase);
            searchState.AddTransition(Transition.NothingThere, FSMStateID.Patrol);
            //------------------Chase
            ChaseState chaseState = new ChaseState(this);
            chaseState.AddTransition(Transition.LostPlayer, FSMStateID.Search);
            chaseState.AddTransition(Transition.PlayerInAttackRange, FSMStateID.Attack);
            //------------------Attack
            AttackState attackState = new AttackState(this);
            attackState.AddTransition(Transition.LostPlayer, FSMStateID.Search);
            attackState.AddTransition(Transition.PlayerLeftAttackRange, FSMStateID.Chase);

            // All seven states are registered after their transitions are defined.
            AddFSMState(sleepState);
            AddFSMState(wakeUpState);
            AddFSMState(patrolState);
            AddFSMState(noticeState);
            AddFSMState(searchState);
            AddFSMState(chaseState);
            AddFSMState(attackState);
        }

        private void LoadWaypoints()
        {
            // The waypoints are the children of a child named Waypoints, taken in sibling order.
            Transform waypointContainer = this.transform.Find("Waypoints");
            int count = waypointContainer.childCount;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    this.waypoints.Add(waypointContainer.GetChild(i));
                }
                // Detaching the container stops the waypoints moving with the boar, so they stay
                // fixed in the world while it patrols.
                waypointContainer.parent = null;
            }
            else
            {
                Debug.LogError(this.transform.name + " Error: Has no waypoints!");
            }

            ValidateWaypoints();
        }

        private void ValidateWaypoints()
        {
            foreach (Transform waypoint in this.waypoints)
            {
                NavMeshHit navHit;

                // A waypoint within 2 units of the NavMesh is moved onto it; one farther away is
                // logged and left where it is.
                if (NavMesh.SamplePosition(waypoint.position, out navHit, 2F, NavMesh.AllAreas))
                {
                    waypoint.position = navHit.position;
                }
                else
                {
                    Debug.LogError("Error: " + this.transform.name + " " + waypoint.name + " not on NavMesh.");
                }
            }
        }

        // Get Next Wayoint In Waypoints List.
        public Transform GetNextWaypoint()
        {
            // Wraps around: with three waypoints, the index runs 1, 2, 0, 1 and so on.
            if (waypointIndex + 1 >= waypoints.Count)
            {
                waypointIndex = 0;
            }
            else
            {
                waypointIndex++;
            }
            return waypoints[waypointIndex];
        }

        // Get Distance to Waypoint In Waypoints List.
        public float DistanceToWaypoint()
        {
            // Measures to the waypoint at the current index, the one GetNextWaypoint last
            // returned.
            return Vector3.Distance(transform.position, waypoints[waypointIndex].position);
        }

        public Transform CurrentWaypoint()
        {
            return waypoints[waypointIndex];
        }

        // This function is checking for the player in range, will set the range flags based on the status.
        public void CheckForPlayerInRange()
        {
            this.distanceToPlayer = DistanceToPlayer();
            // Vector3.Angle gives 0 to 180 degrees measured in 3D, so a height difference also
            // adds to the angle.
            this.AngleToPlayer = Vector3.Angle(player.position - transform.position, transform.forward);

            if (DistanceToPlayer() <= viewDistance)
            {
                Vector3 direction = player.position - transform.position;
                float angle = Vector3.Angle(direction, transform.forward);
                // Half the field of view on each side: with the default 100 degrees, the player
                // must be within 50 degrees of forward as well as within viewDistance.
                if (angle <= fieldOfView / 2f)
                {
                    inViewRange = true;
                }
                else
                {
                    inViewRange = false;
                }

            }
            else
            {
                inViewRange = false;
            }

            // Attack range includes its boundary while the detection test below is strict, so with
            // the defaults a player exactly 2.5 units away is not in detection range.
            if (this.distanceToPlayer <= this.attackDistance)
            {
                inAttackRange = true;
            }
            else
            {
                inAttackRange = false;
            }

            if (DistanceToPlayer() < this.detectionDistance)
            {
                inDetectionRange = true;
            }
            else
            {
                inDetectionRange = false;
            }

            if (this.drawViewRangeInSceneView)
            {
                DebugDraw();
            }

        }

        // Draws the edges of the field of view of the boar.
        private void DebugDraw()
        {
            // Each ray is the forward direction turned by half the field of view about the world
            // up axis and scaled to viewDistance; the 0.01 s lifetime means the rays are redrawn
            // each step.
            Vector3 fovLine1 = Quaternion.AngleAxis(fieldOfView / 2, Vector3.up) * transform.forward * viewDistance;
            Debug.DrawRay(transform.position, fovLine1, Color.green, 0.01F);

            Vector3 fovLine2 = Quaternion.AngleAxis(-fieldOfView / 2, Vector3.up) * transform.forward * viewDistance;
            Debug.DrawRay(transform.position, fovLine2, Color.green, 0.01F);
        }

        //Used for visualization in editor
        private void OnDrawGizmos()
        {
            if (this.drawViewRangeInSceneView)
            {
                // Green marks the view distance, red the attack distance and white the detection
                // distance.
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(transform.position, viewDistance);

                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(transform.position, attackDistance);

                Gizmos.color = Color.white;
                Gizmos.DrawWireSphere(transform.position, detectionDistance);
            }
        }

        // Get Distance to player.
        public float DistanceToPlayer()
        {
            return Vector3.Distance(player.position, transform.position);
        }

        // Updates the Player position.
        public void UpdateLastKnownPlayerPosition()
        {
            playerLastKnownPosition = player.position;
        }

        public void WakeUp()
        {
            this.sleeping = false;
        }

        public bool IsSleeping()
        {
            return this.sleeping;
        }

        public void UpdateMovementSpeed()
        {
            // Speeds change only on a state change, so a speed set on the agent elsewhere lasts
            // until the next transition.
            if (this.previousMovementState != CurrentState.ID) {
                this.previousMovementState = CurrentState.ID;
                switch (CurrentState.ID)
                {
                    case FSMStateID.None:
                        break;
                    case FSMStateID.Sleep:
                        // Sleep, WakeUp and Notice set both speeds to zero, so the boar stands
                        // still and does not turn.
                        agent.speed = agent.angularSpeed = 0f;
                        break;
                    case FSMStateID.WakeUp:
                        agent.speed = agent.angularSpeed = 0f;
                        break;
                    case FSMStateID.Patrol:
                        agent.speed = patrolSpeed;
                        agent.angularSpeed = patrolTurnSpeed;
                        break;
                    case FSMStateID.Chase:
                        agent.speed = chaseSpeed;
                        agent.angularSpeed = chaseTurnSpeed;
                        break;
                    case FSMStateID.Attack:
                        agent.speed = attackSpeed;
                        agent.angularSpeed = attackTurnSpeed;
                        break;
                    case FSMStateID.Search:
                        agent.speed = searchSpeed;
                        agent.angularSpeed = searchTurnSpeed;
                        break;
                    case FSMStateID.Notice:
                    agent.speed = agent.angularSpeed = 0f;
                        break;
                    default:
                        break;
                }
            }
            
        }

        // Let the enemy hurt the player if the player is in range
	    private void OnTriggerEnter(Collider other)
        {
            if (CurrentState.ID == FSMStateID.Attack)
            {
                // Only in Attack does touching the boar's trigger hurt, and only a collider tagged
                // Player takes the 100 damage, once per entry.
                int damage = 100;
                if (other.CompareTag("Player"))
                    other.gameObject.GetComponent<PlayerHealth>().TakeDamage(damage);
            }
        }
           
    }
}
