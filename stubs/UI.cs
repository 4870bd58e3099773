// Stand-in for the game engine's UI (not the engine itself): the widgets and events the scripts use.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour { }

	// isOn fires onValueChanged when it changes.
	public class Toggle : Behaviour {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;

		public bool isOn {
			get => on;
			set {
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	// value fires onValueChanged when it changes.
	public class Slider : Behaviour {
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float current;

		public float value {
			get => current;
			set {
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.EventSystems {

	// The scripts name only the namespace.
	class EventSystem { }
}
