// Stand-in for Standard Assets (outside code, not the real package): the members the scripts use.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {

	// Hands on to the engine's named buttons.
	public static class CrossPlatformInputManager {
		public static bool GetButton(string name) => Input.GetButton(name);
		public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
	}
}

namespace UnityStandardAssets.ImageEffects {

	public class TiltShift : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson {

	public class MouseLook {
		public float kick;
	}

	// Holds the settings the scripts change; it moves nothing.
	public class FirstPersonController : MonoBehaviour {
		public MouseLook m_MouseLook = new MouseLook();
		public AudioClip m_JumpSound, m_LandSound;
		public float m_WalkSpeed, m_RunSpeed;
	}
}

namespace UnityStandardAssets.SceneUtils {

	// The scripts name only the namespace.
	class PlaceTargetWithMouse { }
}
