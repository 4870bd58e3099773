using UnityEngine;

public class map01_batisphere : MonoBehaviour {
	public GameObject bubbles; //pointer to bubbles over batisphere
	public GameObject bubbles2; //pointer to bubbles below batisphere
	public AudioClip bs_move; //sound of batisphere while moving
	public AudioSource musicPlayer; //sound of background music player
	public AudioClip bs_stop; //final sound of batisphere
	public bool fade; //if true then faded
	public Texture black; //black texture to fade
	float fadeTime = 0; //timer for fader

	void Start () {
		
	}

	void FixedUpdate(){
		
		// 0.004 per fixed step reaches full black after 250 steps, 5 s at a 0.02 s step.
		if(fade)
			fadeTime+=0.004f;
		
	}

	//fade level
	void OnGUI(){
		if (fade) {
			GUI.color = new Color(1, 1, 1, fadeTime);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), black);
		}
	}

	//enable bubbles
	void enableBubbles(){
		bubbles.SetActive (true);
		bubbles2.SetActive (true);

	}

	//play sound
	void playSound(){
		// Loops the moving sound at half volume alongside the background music.
		GetComponent<AudioSource> ().clip = bs_move;
		GetComponent<AudioSource> ().loop = true;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().volume = 0.5f;
		musicPlayer.Play ();
	}

	//change sound
	void stop(){
		// Swaps to the final clip, played once at full volume.
		GetComponent<AudioSource> ().clip = bs_stop;
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().volume = 1f;
	}

	//load level
	void nextLevel(){
		Application.LoadLevel("Map1_loading");
	}

	//start fading
	void fadeIn(){
		fade = true;
	}
}
