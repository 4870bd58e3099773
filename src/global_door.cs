using UnityEngine;

/// <summary>
/// Opens when the player comes within distance and closes when the player leaves. Locked or
/// non-automatic doors are left to global_player.
/// </summary>
public class global_door : MonoBehaviour
{
	public string playerTag = "Player"; //players tag.
	public float distance = 6.0f; //distance between doors and player.
	public bool automatic=true; //indicates that door can be automaticly opened.
	public bool locked; //indicates that door locked.
	/// <summary>
	/// Separate from opened: open drives the automatic behaviour, and opened drives the manual E
	/// toggle.
	/// </summary>
	bool open; //is door open. (internal)
	public AudioClip openSound; //sound when door opening
	public AudioClip closeSound; //sound when door closing
	public AudioClip lockedSound; //sound when door is locked
	public bool opened; // is door already open.
	public event_trigger trigger; //trigger for doing something on open door.
	public bool once; //indicates that only one time open door do something.

	private GameObject player; //look for player

	public void doTrigger () {
		if(trigger!=null){
			if(once){
				trigger.doOnce();
			}else{
				trigger.doAction();
			}
		}
	}

	void Start ()
	{
		
		// The player is looked up once here. Update reads it every frame.
		player = GameObject.FindGameObjectWithTag (playerTag); //Get Player step.
		
	}
	
	void Update ()
	{

		if (!locked && automatic) { //if door is unlocked and automatic is true.
			float dist = Vector3.Distance (transform.position, player.transform.position); //calculate distance

			if (dist <= distance) {
				// Sound and trigger fire only when the player crosses into range, not every frame.
				if (open == false) {		
					
					//open door single time
					GetComponent<Animation> ().CrossFade ("open", 0.5f);
					//Playing sound effect
					GetComponent<AudioSource> ().clip = openSound;
					GetComponent<AudioSource> ().Play ();
					
					open = true;
					
					// Fires on every automatic opening. The once flag chooses doOnce over doAction
					// and does not limit how often it is called.
					doTrigger ();
					
				}
			} else if (open == true) {
				
				
				GetComponent<Animation> ().CrossFade ("close", 0.5f);
				
				
				GetComponent<AudioSource> ().clip = closeSound;
				GetComponent<AudioSource> ().Play ();
				
				open = false;
			}
			
		}
		
	}
}
