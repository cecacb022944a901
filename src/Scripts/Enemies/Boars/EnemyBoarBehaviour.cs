/*
 * Drives one boar of a scripted stampede with a NavMeshAgent. Start stops and disables the agent
 * and records the spawn pose, and the public setters, called by EnemyBoarsController, supply the
 * data asset, target, speed and mid-path point. StartChasing enables the agent and sends it to the
 * mid-path point. FixedUpdate switches the destination to the target once the boar gets within
 * stopping distance of that point, feeds agent speed to the animator and turns the boar toward a
 * close target. Chasing also runs a looping coroutine of random roars, and ResetPosition restores
 * the spawn pose and the checkpoint flag.
 */
using Scripts.Audio;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace Scripts.Enemies.Boars
{
    [RequireComponent(typeof(AudioSource))]
    [RequireComponent(typeof(NavMeshAgent))]
    [RequireComponent(typeof(Animator))]
    public class EnemyBoarBehaviour : MonoBehaviour
    {
        private NavMeshAgent agent;
        private Animator animator;
        private Transform target;

        private float attackRange;

        private AudioManager3D audioManager;

        private EnemyBoarBehaviourData behaviourData;

        public AudioClip runSound;
        public AudioClip[] roarSounds;

        private AudioSource audioSource;

        private Vector3 startPosition;
        private Quaternion startRotation;

        // Start is called before the first frame update
        void Start()
        {
            agent = GetComponent<NavMeshAgent>();
            audioManager = GetComponent<AudioManager3D>();

            // FixedUpdate compares the distance to the mid-path point against
            // agent.stoppingDistance, so these 2 units are also how close a boar must get before
            // it switches to following the target.
            agent.stoppingDistance = 2f;

            animator = GetComponent<Animator>();
            // The agent stays stopped and disabled until StartChasing, and FixedUpdate tests
            // agent.enabled, so an idle boar neither moves nor passes its checkpoint.
            agent.isStopped = true;
            agent.enabled = false;
            agent.velocity = Vector3.zero;

            audioSource = GetComponent<AudioSource>();
            // A blend of 1 makes the source fully 3D, so its loudness depends on the listener's
            // distance to this boar.
            audioSource.spatialBlend = 1f;

            startPosition = transform.position;
            startRotation = transform.rotation;
            // The field is serialized, so this discards any value set in the inspector, and every
            // run starts with the mid-path leg.
            passedMidPathCheckpoint = false;
        }

        // Update is called once per frame
        void FixedUpdate()
        {
            // Does nothing until SetBehaviourData has been given a non-null asset and a target is set.
            if (behaviourData != null && target != null)
            {
                // The boar runs to the mid-path destination from StartChasing first, and follows
                // the target once it came within stopping distance of it.
                if (agent.enabled && Vector3.Distance(transform.position, midPathCheckpoint) <= agent.stoppingDistance)
                    passedMidPathCheckpoint = true;
                if (passedMidPathCheckpoint && agent.enabled)
                    agent.destination = target.position;

                ProcessAnimation();
                CheckAttackRange();
                LookAtTarget();
            }
        }

        private void LookAtTarget()
        {
            // Uses the asset's stoppingDistance, not the agent's 2 units. Inside FixedUpdate,
            // Time.deltaTime is the fixed step, so with 0.02 s each step turns the boar 2% of the
            // remaining angle toward the target.
            if (GetDistanceFromTarget() < behaviourData.stoppingDistance)
            {
                Quaternion lookRotation = Quaternion.LookRotation(target.position - this.transform.position);
                this.transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime);
            }
        }

        private void CheckAttackRange()
        {
            if (GetDistanceFromTarget() <= (behaviourData.attackRange))
            {

            }
        }

        private float GetDistanceFromTarget()
        {
            return Vector3.Distance(transform.position, target.position);
        }

        /// <summary>
        /// A null argument is ignored and leaves any earlier asset in place.
        /// </summary>
        public void SetBehaviourData(EnemyBoarBehaviourData _behaviourData)
        {

            if (_behaviourData != null)
            {
                behaviourData = _behaviourData;
            }
        }

        public void SetAttackRange(float _attackRange)
        {
            attackRange = _attackRange;
        }

        /// <summary>
        /// agent is assigned in Start, so this must not be called before this boar's Start has run.
        /// </summary>
        public void SetSpeed(float speed)
        {
            agent.speed = speed;
        }

        private Vector3 midPathCheckpoint;

        /// <summary>
        /// The new value reaches the agent only at the next StartChasing, which is the only place
        /// that sends it as a destination.
        /// </summary>
        public void SetMidPathCheckpoint(Vector3 _midPathCheckpoint)
        {
            midPathCheckpoint = _midPathCheckpoint;
        }

        public void SetTarget(Transform _target)
        {
            target = _target;
        }

        /// <summary>
        /// The agent is enabled before isStopped and destination are set. StartRoar restarts the
        /// roar loop, so calling this while already chasing still leaves a single loop.
        /// </summary>
        public void StartChasing()
        {
            agent.enabled = true;
            agent.isStopped = false;
            agent.destination = midPathCheckpoint;
            StartRoar();
        }

        /// <summary>
        /// Guarded by agent.enabled, so on a boar that is not chasing this does nothing, not even
        /// stopping roars.
        /// </summary>
        public void StopChasing()
        {
            if (agent.enabled)
            {
                agent.isStopped = true;
                agent.enabled = false;
                StopRoar();
            }
        }

        Coroutine roarCoroutine;

        /// <summary>
        /// Stopping the running coroutine first keeps at most one roar loop per boar.
        /// </summary>
        public void StartRoar()
        {
            if (roarCoroutine != null)
            {
                StopCoroutine(roarCoroutine);
                roarCoroutine = null;
            }
            roarCoroutine = StartCoroutine(RandomRoarSounds());
            
        }

        public void StopRoar()
        {
            if (roarCoroutine != null)
            {
                StopCoroutine(roarCoroutine);
                roarCoroutine = null;
            }
        }

        /// <summary>
        /// Clearing the flag makes the next chase head for the mid-path point again before
        /// following the target; the agent itself is not touched here.
        /// </summary>
        public void ResetPosition()
        {
            this.transform.position = startPosition;
            this.transform.rotation = startRotation;
            this.passedMidPathCheckpoint = false;
        }

        [SerializeField]
        private bool passedMidPathCheckpoint;

        public void TriggerRoar()
        {
            
        }

        private void ProcessAnimation()
        {
            // The animator's "Vertical" parameter receives the agent's current speed in units per
            // second.
            animator.SetFloat("Vertical", agent.velocity.magnitude);
        }

        /// <summary>
        /// Each cycle waits 0 to 1 s, plays a clip from the "roars" group, then waits
        /// Random.Range(4, 6), which with integer arguments is 4 or 5 s. The loop ends only through
        /// StopCoroutine.
        /// </summary>
        IEnumerator RandomRoarSounds()
        {
            while (true)
            {
                yield return new WaitForSeconds(Random.Range(0f, 1f));
                audioManager.PlayRandomSoundFromGroup("roars");
                yield return new WaitForSeconds(Random.Range(4, 6));
            }
        }
    }
}
