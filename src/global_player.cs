using UnityEngine;

//Class for player to control global door.
public class global_player : MonoBehaviour {

	public string doorTag = "global_door"; //tag of global door object
	public string keyTag = "key"; //tag of key object
	bool draw; //draw or not a text.
	public Texture button; //image of text.
	public AudioClip itemPickupClip; //pickup key sound.

	public System.Collections.Generic.List < global_key> keys; //inventory for keys.

	void Start () {
	
	}
	
	void Update () {
		
		RaycastHit hit; 
		
		// Looks 2 units ahead of the main camera.
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 2.0f)) 
		{
			// The tag is read from the root object, so colliders on child parts count as the door
			// or key.
			string tag =hit.collider.transform.root.gameObject.tag ;
			if(tag==doorTag){
				GameObject door = hit.collider.transform.root.gameObject;
				// The prompt shows for unlocked doors and for keys but not locked doors. E still
				// tries a key on a locked door.
				if(door.GetComponent<global_door>().locked==false){
					draw=true;
				} else {
					draw=false;
				}
			} else if(tag==keyTag){
				draw=true;
			} else {
				draw=false;
			}
		} else {
			
			draw=false;
		}
		
		//on E button button pressed.
		if (Input.GetKeyDown (KeyCode.E)) {
			
			// Uses this frame's raycast result. When nothing was hit, collider is null.
			if (hit.collider != null) { //if hit something
				
				//if hit global door.
				if(hit.collider.transform.root.gameObject.tag==doorTag) {
					
					GameObject _door = hit.collider.transform.root.gameObject;
					
					//and if door unlocked
					if(_door.GetComponent<global_door>().locked==false){
						
						//then open/close door depending on opened/closed door
						if(_door.GetComponent<global_door>().opened==true) {
							
							_door.GetComponent<Animation>().CrossFade("close");
							_door.GetComponent<global_door>().opened=false;
							
							_door.GetComponent<AudioSource>().clip=_door.GetComponent<global_door>().closeSound;
							_door.GetComponent<AudioSource>().Play();
							
						} else {
							
							_door.GetComponent<Animation>().CrossFade("open");
							_door.GetComponent<global_door>().opened=true;
							
							
							_door.GetComponent<AudioSource>().clip=_door.GetComponent<global_door>().openSound;
							_door.GetComponent<AudioSource>().Play();
							
							// The trigger fires only when the door opens, not when it closes.
							_door.GetComponent<global_door>().doTrigger();
							
						}

						//if door locked then:
					} else {

						bool canUnlock=false;

						//try to unlock it, by using key from inventory
						foreach(global_key key in keys){
							if(key.keyForDoor==_door.GetComponent<global_door>()){
								_door.GetComponent<global_door>().locked=false;
								AudioSource.PlayClipAtPoint(key.unlockClip, _door.transform.position);
								canUnlock=true;
								if(key.oneKey){
									// Removing inside foreach works only because break leaves the
									// loop at once. Iterating further would throw.
									keys.Remove(key);
								}
								break;
							}
						}

						//play locked sound
						if(!canUnlock){
							_door.GetComponent<AudioSource>().clip=_door.GetComponent<global_door>().lockedSound;
							_door.GetComponent<AudioSource>().Play();
						}
					}


				//if key is hitted.
				} else if(hit.collider.transform.root.gameObject.tag==keyTag){

						//store key in inventory and play sound, and deactivate key object.

						keys.Add(hit.collider.transform.root.gameObject.GetComponent<global_key>());
						AudioSource.PlayClipAtPoint(itemPickupClip, hit.collider.transform.position);
						// The key is deactivated rather than destroyed, so the reference stored in
						// keys stays usable.
						hit.collider.transform.root.gameObject.SetActive(false);
				}
			}
		}
		
	}
	
	void OnGUI(){
		
		//draw text
		if(draw){
			// Centred prompt, e.g. 1920x1080 with a 128x64 texture is drawn at (896, 508).
			GUI.DrawTexture (new Rect (Screen.width / 2 - (button.width / 2), (Screen.height / 2 - (button.height / 2)),button.width, button.height), button);
		}
		
	}
}
