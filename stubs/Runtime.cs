// Stand-in for the game engine (not the engine itself): input, time, screen, levels, prefs, GUI and assets.
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { None, Escape, E, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

	// Fed by the host through Engine.
	public static class Input {
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920 by 1080 here, unlike Unity, where Screen reports the real window size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	// Scenes are not written: a level load is recorded and the current scene goes at the end of the frame.
	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Engine.unload = true;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the run, unlike Unity, which stores them on disk
		/// between runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class QualitySettings {
		static int level;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = index;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUISkin : ScriptableObject { }

	// One thing drawn in this frame's OnGUI pass, recorded for the host.
	public class GuiRecord {
		public string kind, text;
		public Rect rect;
		public Texture texture;
		public Color color;
	}

	public static class GUI {
		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;

		static void Record(string kind, Rect rect, string text, Texture texture) {
			Engine.gui.Add(new GuiRecord { kind = kind, rect = rect, text = text, texture = texture, color = color });
		}

		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, null, image);
		/// <summary>
		/// scaleMode is dropped and is not recorded.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Record("DrawTexture", position, null, image);
		public static void Box(Rect position, string text) => Record("Box", position, text, null);
		public static void Label(Rect position, string text) => Record("Label", position, text, null);
		public static void Label(Rect position, Texture image) => Record("Label", position, null, image);
	}

	public class Texture : Object {
		public int width, height;
	}

	// A blank placeholder of the given size.
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) => colors[name] = color;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
	}

	// The first read of mesh gives this object its own copy of the assigned mesh; the assigned one stays as it is.
	public class MeshFilter : Component {
		Mesh assigned, own;

		public Mesh mesh {
			get {
				if (own == null && assigned != null)
					own = new Mesh { vertices = (Vector3[])assigned.vertices.Clone(), uv = (Vector2[])assigned.uv.Clone(), normals = (Vector3[])assigned.normals.Clone(), triangles = (int[])assigned.triangles.Clone() };
				return own;
			}
			set { assigned = value; own = null; }
		}
	}

	public class SerializeField : System.Attribute { }

	public class HideInInspector : System.Attribute { }

	public class RangeAttribute : System.Attribute {
		/// <summary>
		/// min and max are thrown away, unlike Unity's RangeAttribute, which keeps them as public
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
