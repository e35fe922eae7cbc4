// Stand-in for Unity Standard Assets' FirstPersonController: walks the CharacterController from the joystick axes
// at its walk speed, with gravity. inverseDirection is the game's to set (the selfie camera); it does not reverse walking.
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof(CharacterController))]
    public class FirstPersonController : MonoBehaviour
    {
        [SerializeField] float m_WalkSpeed = 9f;
        public float inverseDirection = 1f;
        CharacterController m_CharacterController;
        float m_FallSpeed;

        public void SetWalkSpeed(float speed) { m_WalkSpeed = speed; }
        public float GetSpeed() { return m_WalkSpeed; }

        void Start() { m_CharacterController = GetComponent<CharacterController>(); }

        void FixedUpdate()
        {
            Vector3 move = transform.forward * CnInputManager.GetAxis("Vertical") + transform.right * CnInputManager.GetAxis("Horizontal");
            if (move.magnitude > 1) move = move.normalized;
            m_FallSpeed = m_CharacterController.isGrounded ? 0f : m_FallSpeed + Physics.gravity.y * Time.fixedDeltaTime;
            m_CharacterController.Move((move * m_WalkSpeed + Vector3.up * m_FallSpeed) * Time.fixedDeltaTime);
        }
    }
}
