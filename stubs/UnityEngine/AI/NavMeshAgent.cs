// Stand-in for the Unity engine: an agent that walks and turns straight toward its destination.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 velocity;

        private Vector3 target;
        private bool hasTarget;

        public Vector3 destination { get => hasTarget ? target : transform.position; set => SetDestination(value); }

        // Like the engine's, a disabled or inactive agent takes no destination.
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            this.target = target;
            return hasTarget = true;
        }

        // A disabled agent is off the mesh and no longer moves.
        internal override void EngineOnDisable() => velocity = Vector3.zero;

        internal override void EngineUpdate()
        {
            Vector3 toTarget = target - transform.position;
            float distance = toTarget.magnitude;
            if (isStopped || !hasTarget || distance <= stoppingDistance)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = toTarget / distance;
            velocity = direction * speed;
            transform.position += direction * Math.Min(speed * Time.deltaTime, distance);
            if (direction.x == 0f && direction.z == 0f) return;
            Vector3 forward = transform.forward;
            float turn = (MathF.Atan2(direction.x, direction.z) - MathF.Atan2(forward.x, forward.z)) * 180f / MathF.PI;
            turn = ((turn % 360f) + 540f) % 360f - 180f;
            float maxTurn = angularSpeed * Time.deltaTime;
            transform.rotation = Quaternion.AngleAxis(Math.Clamp(turn, -maxTurn, maxTurn), Vector3.up) * transform.rotation;
        }
    }
}
