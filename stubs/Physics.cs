// Stand-in for the game engine (not the engine itself): box colliders, rays, bodies, cameras and agents.
using System.Linq;

namespace UnityEngine {

	// Every collider is the axis-aligned box at its transform's position, its lossy scale as size.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal Vector3 min => transform.position - Half;
		internal Vector3 max => transform.position + Half;
		Vector3 Half {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) / 2;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component {
		public bool isKinematic;
		public float drag, angularDrag;
		public Vector3 velocity;

		/// <summary>
		/// Changes velocity at once by force times the fixed step and has no mass, unlike Unity,
		/// which divides by mass and applies the force during the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) {
			velocity += force * Engine.FixedStep;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		// The nearest box the ray enters within maxDistance; a box that holds the origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			float best = maxDistance;
			foreach (GameObject g in Engine.Live().Where(g => (layerMask & (1 << g.layer)) != 0)) {
				foreach (Collider c in g.components.OfType<Collider>().Where(c => c.enabled)) {
					if (Enter(ray, c.min, c.max, out float t, out Vector3 normal) && t <= best) {
						best = t;
						hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, normal = normal };
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float near, out Vector3 normal) {
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z }, n = new float[3];
			near = float.NegativeInfinity;
			normal = Vector3.zero;
			float far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				if (System.Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (System.Math.Min(t1, t2) > near) {
					near = System.Math.Min(t1, t2);
					axis = i;
				}
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (axis < 0 || near < 0 || near > far) return false;
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}

		internal static bool Overlap(Collider a, Collider b) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// The enabled camera tagged "MainCamera".
		public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Ray ScreenPointToRay(Vector3 position) {
			float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			Vector3 dir = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	// Walks its transform straight toward destination; there is no navmesh.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3 target;
		bool hasTarget;

		public Vector3 destination {
			get => hasTarget ? target : transform.position;
			set {
				target = value;
				hasTarget = true;
			}
		}

		/// <summary>
		/// Moves at full speed from the first step and lands exactly on the target, with no
		/// acceleration or stopping distance, unlike Unity's agent.
		/// </summary>
		internal void Step(float dt) {
			if (!hasTarget) return;
			Vector3 to = target - transform.position;
			transform.position = to.magnitude <= speed * dt ? target : transform.position + to.normalized * (speed * dt);
		}
	}
}
