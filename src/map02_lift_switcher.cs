using UnityEngine;

// works for door close
public class map02_lift_switcher : MonoBehaviour {
	public Texture button; //texture of button

	public GameObject lift; //object to animate when button pressed.
	public Material material; //glowing property shader to animate.

	bool draw; //draw or not button

	public bool fade; //fade or not whole level
	public Texture black; //texture to fade.
	float fadeTime; // fading time

	public string switcherTag="map02_lift_switcher"; //searchable object tag
	bool actv = true; //is active or not controls

	void Start () {
	
	}

	void Update () {

		//raycast to find if button pointed.
		RaycastHit hit;
		// Casts from this object's facing, 1 unit, and matches the tag on the hit collider's own
		// object.
		if (Physics.Raycast (transform.position, transform.forward, out hit, 1.0f)) {
			if (hit.collider.gameObject.tag == switcherTag) {
				draw = true;
			} else {
				draw = false;
			}
		} else {
			draw = false;
		}


		//if draw button is true, then E key pressed and control can be used, then animate lift, play sound, and animate glowing property.
		if (draw && Input.GetKeyDown(KeyCode.E) && actv) {
			lift.GetComponent<Animation>().CrossFade("close");
			//sometimes sound can be null
			if(lift.GetComponent<AudioSource>()!=null){
				lift.GetComponent<AudioSource>().Play();
			}

			// Nulling slot 0 stops the shader animation. The array must have at least one element.
			GetComponent<material_animator>().materials[0]=null; //stop animating shader property by removing material
			material.SetColor("_EmissionColor", Color.black); //turn off state of shader property
			// Starts the fade. FixedUpdate loads the next level once it completes.
			fadeIn(); //operations for end on level

			// One-shot: the prompt and E are ignored from now on.
			actv = false; //disable controls.
		}

	}

	void FixedUpdate(){

		if (fade) { //if fading then increase fading time
			fadeTime += 0.004f;
			
			// 0.004 per fixed step reaches 1 after 250 steps, 5 s at a 0.02 s step.
			if (fadeTime >= 1) { //if fading done then load level
				nextLevel();
			}
		}
	}

	void fadeIn(){
		fade = true; //enable fading level 
	}

	void nextLevel(){ //load level
		Application.LoadLevel ("Map2_loading");
	}

	void OnGUI(){
		//draw button texture
		if (draw && actv ) {
			GUI.DrawTexture (new Rect (Screen.width / 2 - (button.width / 2), (Screen.height / 2 - (button.height / 2)),button.width, button.height), button);
		}
		//fade
		if (fade == true) {
			GUI.color = new Color(1, 1, 1, fadeTime);
			
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), black);
		}
	}
}
