// Stand-in for the game engine (not the engine itself): the frame loop and the host's side of it.
// The host (tests, example) builds a scene in code, feeds input and runs frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float FixedStep = 0.02f;
		public static readonly List<GuiRecord> gui = new List<GuiRecord>();
		public static bool quit;
		internal static bool unload;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		// Clears the scene, time, input, prefs and records.
		public static void Reset() {
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			touching.Clear();
			nextKeys.Clear();
			gui.Clear();
			Input.keysDown.Clear();
			Input.held.Clear();
			Input.heldBefore.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.values.Clear();
			QualitySettings.SetQualityLevel(0);
			Application.loadedLevelName = null;
			Time.time = 0;
			Time.timeScale = 1;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			Random.source = new System.Random(1);
			quit = unload = false;
		}

		// Keeps the object out of the scene: its scripts don't run and rays don't hit it.
		public static void Prefab(GameObject root) => root.prefab = true;

		public static void PressKey(KeyCode key) => nextKeys.Add(key);
		public static void SetButton(string name, bool held) {
			if (held) Input.held.Add(name);
			else Input.held.Remove(name);
		}
		public static void MoveMouse(Vector3 position) => Input.mousePosition = position;

		// The active objects of the scene.
		public static GameObject[] Scene => Live();

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>
		/// Each frame is one fixed step of 0.02 s scaled by timeScale: FixedUpdate runs exactly
		/// once before Update, unlike the engine, where fixed steps and rendered frames are counted
		/// apart.
		/// </summary>
		public static void Frame() {
			Input.keysDown = new HashSet<KeyCode>(nextKeys);
			nextKeys.Clear();
			float dt = FixedStep * Time.timeScale;
			if (Time.timeScale > 0) {
				Time.time += dt;
				Call("FixedUpdate");
				// Bodies move only by their velocity here, with no gravity or collisions, unlike
				// the engine.
				foreach (Rigidbody r in Components<Rigidbody>().Where(r => !r.isKinematic)) r.transform.position += r.velocity * dt;
				Triggers();
			}
			Call("Update");
			foreach (Animator a in Components<Animator>().Where(a => a.enabled)) a.Step(dt);
			foreach (Animation a in Components<Animation>().Where(a => a.enabled)) a.Step(dt);
			foreach (NavMeshAgent a in Components<NavMeshAgent>().Where(a => a.enabled)) a.Step(dt);
			foreach (AudioSource a in Components<AudioSource>().Where(a => a.enabled)) a.Step(FixedStep);
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray()) {
				invokes.Remove(i);
				if (i.behaviour != null) Send(i.behaviour, i.method, null);
			}
			gui.Clear();
			GUI.color = Color.white;
			Call("OnGUI");
			EndOfFrame();
		}

		static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (unload) {
				foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null).ToArray()) DestroyNow(g);
				unload = false;
			}
			Input.heldBefore = new HashSet<string>(Input.held);
			Input.keysDown.Clear();
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				g.transform.Attach(null);
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static GameObject[] Live() => objects.Where(g => !g.destroyed && g.inScene && g.activeInHierarchy).ToArray();

		static T[] Components<T>() where T : Component => Live().SelectMany(g => g.components.OfType<T>()).ToArray();

		// Start goes before a behaviour's first message; disabled behaviours and inactive objects get none.
		static void Call(string message) {
			foreach (MonoBehaviour b in Components<MonoBehaviour>()) {
				if (!b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) {
					b.started = true;
					Send(b, "Start", null);
				}
				Send(b, message, null);
			}
		}

		// Found by name on public or private methods, with or without the argument.
		static void Send(MonoBehaviour b, string message, object arg) {
			if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m)) {
				for (System.Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				}
				methods[(b.GetType(), message)] = m;
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal static void SendMessage(GameObject target, string message, object arg) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, arg);
		}

		// OnTriggerEnter goes to both objects when a collider starts to overlap a trigger.
		static void Triggers() {
			Collider[] all = Components<Collider>().Where(c => c.enabled).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					// Any overlapping pair with a trigger counts here, unlike the engine, which
					// needs a Rigidbody on one of the two for trigger messages.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Physics.Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					SendMessage(a.gameObject, "OnTriggerEnter", b);
					SendMessage(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		// Copies the hierarchy; fields that pointed into the original point into the copy.
		internal static GameObject Clone(GameObject original) {
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsInitOnly) f.SetValue(c, Remap(f.GetValue(c), map));
					}
				}
				if (c is MonoBehaviour m) m.started = false;
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.Attach(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component k = (Component)c.CloneShallow();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map) {
			switch (value) {
				case Object o:
					return map.TryGetValue(o, out object m) ? m : o;
				case System.Array a:
					System.Array array = (System.Array)a.Clone();
					for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
					return array;
				case IDictionary dict:
					IDictionary newDict = (IDictionary)System.Activator.CreateInstance(value.GetType());
					foreach (DictionaryEntry e in dict) newDict[e.Key] = e.Value;
					return newDict;
				default:
					return value;
			}
		}
	}
}
