using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class map01_batisphere_close : MonoBehaviour {

	public GameObject bs; //batsphere to animate.
	public Texture button; //button texture
	public GameObject water; //mesh to destroy
	public Material sea; //shader material to fade.
	public Transform playerPos;
	public Material material; //alpha property of "open switch button

	bool draw; //draw or not button texture
	bool playSecondAnim; // play additional animation when glowing shader is fadind out

	public string door_tag = "map01_bs_switcher"; //searchable object tag.
	bool enbl = true; //is map controls enabled.
	void Start () {
	
	}

	void Update () {

		//raycast from player position to find vector to switcher.
		RaycastHit hit;
		// Casts from this object's own facing, so the switch must be within 1 unit straight ahead.
		if (Physics.Raycast (transform.position, transform.forward, out hit, 1.0f)) {
			//if raycast found object
			if (hit.collider.gameObject.tag == door_tag) {
				draw = true;
			} else {
				draw = false;
			}
		} else {
			draw = false;
		}

		//if button texture drawed, E key pressed and level not moves, start animation of closing bathisphere door.
		if (draw && Input.GetKeyDown(KeyCode.E)&&enbl) {
			bs.GetComponent<Animation>().CrossFade("close");
			bs.GetComponent<AudioSource>().Play();
			enbl=false;
			playSecondAnim=true;

			//destroy objects
			Destroy(hit.collider);
			Destroy(water);

			//remove sounds.
			GetComponent<FirstPersonController>().m_JumpSound=null;
			GetComponent<FirstPersonController>().m_LandSound=null;

			//turn off glowing property
			material.SetColor("_EmissionColor", Color.black);

			//destroy animator to stop animate property
			Destroy(GetComponent<material_animator>());
		}

		//on play animation.
		if (bs.GetComponent<Animation> ().isPlaying) {
			// The player is frozen while the close animation plays. Otherwise speeds are forced to
			// 5 and 10 every frame, overriding inspector values.
			GetComponent<FirstPersonController> ().m_WalkSpeed = 0;
			GetComponent<FirstPersonController> ().m_RunSpeed = 0;
		} else {
			GetComponent<FirstPersonController> ().m_WalkSpeed = 5;
			GetComponent<FirstPersonController> ().m_RunSpeed = 10;

			//play additional animation
			if(playSecondAnim){
				bs.GetComponent<Animator>().Play("playState");
				playSecondAnim=false;
			}

		}

	}

	//draw button
	void OnGUI(){
		if (draw && enbl == true) {
			GUI.DrawTexture (new Rect (Screen.width / 2 - (button.width / 2), (Screen.height / 2 - (button.height / 2)), button.width, button.height), button);
		}
	}
}
