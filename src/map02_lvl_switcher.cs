using UnityEngine;

//works for door open
public class map02_lvl_switcher : MonoBehaviour {
	public Texture button;
	public GameObject door; // door to unlock

	public AudioSource genSound; //sound of generator.
	public Material material; //shader animator.

	bool draw;
	public string obj_tag="map02_lvl_switcher"; //searchable object
	bool actv = true;

	void Start () {
	
	}

	void Update () {

		//raycast to searchable object
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, 1.0f)) {
			if (hit.collider.gameObject.tag == obj_tag) {
				draw = true;
			} else {
				draw = false;
			}
		} else {
			draw = false;
		}


		//if E key pressed and operation active and searchable object found
		if (draw && Input.GetKeyDown(KeyCode.E) && actv) {
			// The hit object must carry an Animation with a "switch" clip and an AudioSource.
			hit.collider.gameObject.GetComponent<Animation>().CrossFade("switch"); //animate lever
			 //play lever sound
			hit.collider.gameObject.GetComponent<AudioSource>().Play();

			// Without a door, only the lever and the shader change.
			if(door!=null){
				//unlock last door and start generator animation and sound
				door.GetComponent<global_door>().locked=false;
				// Spins every active object tagged map02_generator.
				foreach(GameObject gen in GameObject.FindGameObjectsWithTag("map02_generator")){
				gen.GetComponent<Animation>().Play("spin");
				} 
				genSound.Play();
			}

			GetComponent<material_animator>().materials[0]=null; //stop animating shader property by deleting material (animator in next operation require material)
			material.SetColor("_EmissionColor", Color.black); //turn off state of shader property
			// One-shot: the lever cannot be used again.
			actv = false;
		}

	}

	//draw button texture
	void OnGUI(){
		if (draw && actv) {
			GUI.DrawTexture (new Rect (Screen.width / 2 - (button.width / 2), (Screen.height / 2 - (button.height / 2)),button.width, button.height), button);
		}
	}
}
