using Scripts.Game;
using Scripts.Game.Enums;
using Scripts.InputManager.Abstract;
using UnityEngine;

namespace Scripts.Player.Movement
{
    /// <summary>
    /// Moves the player through its CharacterController each frame from input and the current
    /// OthliStatistics values: Vertical walks forward or back, Horizontal turns, Jump lifts it
    /// while grounded, and gravity pulls the vertical speed down.
    /// </summary>
    public class MovementBehaviour : MonoBehaviour
    {
        public bool movementDisabled;

        private CharacterController characterController;
        private OthliStatistics statistics;

        // Vertical speed, upwards positive.
        private float currentGravityForce;

        // Forward push that lasts until the player lands.
        private float forwardsForce;

        private void Start()
        {
            characterController = GetComponent<CharacterController>();
            statistics = GetComponent<OthliStatistics>();
        }

        private void Update()
        {
            I_InputManager input = Abstract_InputManager.instance;
            bool canMove = !movementDisabled && GameState.Instance.GetPlayerState() != PlayerState.Disabled;
            float vertical = canMove ? input.GetAxis(InputAction.Vertical) : 0f;
            // Climbing disables the running speed and takes Horizontal to shimmy, so it turns nothing then.
            float horizontal = canMove && !statistics.runningSpeed.IsDisabled() ? input.GetAxis(InputAction.Horizontal) : 0f;

            transform.Rotate(Vector3.up * (horizontal * statistics.rotationSpeed.GetValue() * Time.deltaTime));

            float speed = vertical > 0f ? statistics.runningSpeed.GetValue() : statistics.backwardsSpeed.GetValue();
            float gravity = statistics.gravity.GetValue();

            if (canMove && characterController.isGrounded && input.GetButtonDown(InputAction.Jump))
            {
                currentGravityForce = Mathf.Sqrt(2f * statistics.jumpHeight.GetValue() * gravity);
            }
            currentGravityForce -= gravity * Time.deltaTime;

            characterController.Move((transform.forward * (vertical * speed + forwardsForce)
                + Vector3.up * currentGravityForce) * Time.deltaTime);

            // Landing ends the fall and any push; a rising player keeps both.
            if (characterController.isGrounded && currentGravityForce <= 0f)
            {
                currentGravityForce = 0f;
                forwardsForce = 0f;
            }
        }

        public bool IsGrounded()
        {
            return characterController.isGrounded;
        }

        public void SetCurrentGravityForce(float force)
        {
            currentGravityForce = force;
        }

        public void AddForwardsForce(float force)
        {
            forwardsForce += force;
        }
    }
}
