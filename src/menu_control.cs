using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

//pause menu: Escape shows it and stops the game. map00_events.resume() reverses it.
public class menu_control : MonoBehaviour {

	public GameObject menu; //menu object, tagged "Menu".

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			menu.SetActive (true);
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<FirstPersonController> ().enabled = false;
			Time.timeScale = 0;
		}
	}
}
