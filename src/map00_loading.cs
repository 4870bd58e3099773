using UnityEngine;
using UnityEngine.UI;

public class map00_loading : MonoBehaviour {

	public string map; //each level loading has own level to load
	private int counter=100; //time counter to launch level.

	void Start () {
	
	}
	
	void Update () {
		// Counts Update frames, so the delay depends on frame rate: 100 frames is about 1.7 s at
		// 60 fps.
		if (counter <= 0) {
			Application.LoadLevel (map);
		} else {
			counter--;
		}
	}
}
