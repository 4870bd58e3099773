using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

//each test starts from an empty scene of the engine stand-in.
public class scene_test {

	public scene_test () {
		Engine.Reset ();
	}

	//the survival arena without waves, its pistol ready to fire.
	public static arena ready () {
		arena a = arena.build ();
		a.spawner.enabled = false;
		Engine.Frames (30);
		return a;
	}

	public static zombie_controller zombie (arena a, Vector3 at) {
		return ((GameObject)Object.Instantiate (a.zombie, at, Quaternion.identity)).GetComponent<zombie_controller> ();
	}

	public static bool playing (AudioClip clip) {
		return Engine.Scene.Any (g => g.GetComponent<AudioSource> () is AudioSource s && s.clip == clip && s.isPlaying);
	}

	public static bool drawn (Texture texture) {
		return Engine.gui.Any (g => g.texture == texture);
	}

	public static void tap (string button) {
		Engine.SetButton (button, true);
		Engine.Frame ();
		Engine.SetButton (button, false);
	}

	public static void key (KeyCode k) {
		Engine.PressKey (k);
		Engine.Frame ();
	}

	//looks at the point, fires once and lets the fire state end.
	public static void shoot (arena a, Vector3 at) {
		a.look (at);
		tap ("Fire");
		Engine.Frames (10);
	}

	public static void take (arena a, int weapon) {
		a.wc.weapons[weapon].enabled = true;
		key (KeyCode.Alpha1 + weapon);
		Engine.Frames (30);
	}

	public static Animation anim (GameObject g, params string[] clips) {
		Animation an = g.AddComponent<Animation> ();
		foreach (string c in clips) an.AddClip (new AnimationClip { length = 0.5f }, c);
		return an;
	}

	public static AudioSource source (GameObject g) {
		AudioSource s = g.AddComponent<AudioSource> ();
		s.clip = arena.sound ("s", 1);
		return s;
	}
}
