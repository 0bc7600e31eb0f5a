// Stand-in for Unity's Standard Assets first-person controller (UnityStandardAssets.Characters.FirstPerson).
// No input here: the controller only turns the character to the rotation its MouseLook targets.
namespace UnityStandardAssets.Characters.FirstPerson
{
    using UnityEngine;

    public class MouseLook
    {
        public Quaternion m_CharacterTargetRot;
        public Quaternion m_CameraTargetRot;
    }

    public class FirstPersonController : MonoBehaviour
    {
        public MouseLook m_MouseLook = new MouseLook();

        void Start()
        {
            m_MouseLook.m_CharacterTargetRot = transform.rotation;
            m_MouseLook.m_CameraTargetRot = Quaternion.identity;
        }

        void Update()
        {
            // Camera target never applied here, unlike Standard Assets.
            transform.rotation = m_MouseLook.m_CharacterTargetRot;
        }
    }
}
