// Stand-in for the game engine (not the engine itself): clips with events, Animation, Animator and audio.
using System.Collections.Generic;

namespace UnityEngine {

	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) {
			events.Add(evt);
		}

		// Sends the events passed between from and to; the last step of the clip sends the rest.
		internal void Send(GameObject target, float from, float to) {
			foreach (AnimationEvent e in events.ToArray()) {
				if (e.time >= from && (e.time < to || to >= length)) Engine.SendMessage(target, e.functionName, null);
			}
		}
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float time;

		public void AddClip(AnimationClip clip, string newName) {
			clips[newName] = clip;
		}

		public bool Play(string animation) {
			if (!clips.ContainsKey(animation)) return false;
			if (playing != animation) time = 0;
			playing = animation;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void Stop() => playing = null;
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public AnimationClip GetClip(string name) => clips.TryGetValue(name, out AnimationClip c) ? c : null;

		internal void Step(float dt) {
			if (playing == null) return;
			AnimationClip clip = clips[playing];
			clip.Send(gameObject, time, time += dt);
			if (time >= clip.length) playing = null;
		}
	}

	public struct AnimatorStateInfo {
		readonly string name;

		internal AnimatorStateInfo(string name) {
			this.name = name;
		}

		public bool IsName(string name) => this.name == name;
	}

	public class StateMachineBehaviour : ScriptableObject {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// States are given by the host: a clip, the behaviours, the state that follows when the clip ends,
	// and a bool parameter that repeats the state while it holds.
	public class Animator : Behaviour {
		class State {
			public string name, next, repeatWhile;
			public AnimationClip clip;
			public StateMachineBehaviour[] behaviours;
		}

		Dictionary<string, State> states = new Dictionary<string, State>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		State current;
		string pending;
		float time;

		public void AddState(string name, AnimationClip clip, string next = null, string repeatWhile = null, params StateMachineBehaviour[] behaviours) {
			states[name] = new State { name = name, clip = clip, next = next, repeatWhile = repeatWhile, behaviours = behaviours };
		}

		// Takes effect at the animator's next update.
		public void Play(string stateName) => pending = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(current?.name);

		internal void Step(float dt) {
			if (pending != null) {
				Go(pending);
				return;
			}
			float length = current?.clip == null ? 0 : current.clip.length;
			if (current == null || (time > 0 && time >= length)) return;
			current.clip?.Send(gameObject, time, time + dt);
			time += dt;
			if (time < length) return;
			if (current.repeatWhile != null && GetBool(current.repeatWhile)) Go(current.name);
			else if (current.next != null) Go(current.next);
		}

		// A Play made from inside OnStateExit wins over the state asked for.
		void Go(string name) {
			pending = null;
			if (!states.ContainsKey(name)) return;
			if (current != null) {
				foreach (StateMachineBehaviour b in current.behaviours) b.OnStateExit(this, new AnimatorStateInfo(current.name), 0);
			}
			if (pending != null && states.ContainsKey(pending)) name = pending;
			pending = null;
			current = states[name];
			time = 0;
			foreach (StateMachineBehaviour b in current.behaviours) b.OnStateEnter(this, new AnimatorStateInfo(name), 0);
		}
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing, oneShot;
		float time;

		public bool isPlaying => playing;

		public void Play() {
			playing = clip != null;
			time = 0;
		}
		public void Stop() => playing = false;

		// A "One shot audio" object at the point plays the clip and goes when it is done.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = clip;
			s.oneShot = true;
			s.Play();
		}

		internal void Step(float dt) {
			if (playing && !loop && (time += dt) >= clip.length) playing = false;
			if (oneShot && !playing) Destroy(gameObject);
		}
	}
}
