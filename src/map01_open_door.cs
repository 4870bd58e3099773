/*
 * While a ray from this object hits a door_tag collider within one unit, shows the button texture,
 * and pressing E then loads map1.
 */
using UnityEngine;

public class map01_open_door : MonoBehaviour {

	public string door_tag="map01_door";
	public Texture button;
	bool draw;

	void Start () {
	
	}

	void Update () {

		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, 1.0f)) {
			if (hit.collider.gameObject.tag == door_tag) {
				draw = true;
			} else {
				draw = false;
			}
		} else {
			draw = false;
		}
		
		
		if (draw && Input.GetKeyDown(KeyCode.E)) {
			Application.LoadLevel("map1");
		}

	}
	void OnGUI(){
		if (draw) {
			// Centred at native size, so a 128x64 texture on a 1920x1080 screen starts at (896,
			// 508).
			GUI.DrawTexture (new Rect (Screen.width / 2 - (button.width / 2), (Screen.height / 2 - (button.height / 2)), button.width, button.height), button);
		}
	}
}
