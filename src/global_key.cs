using UnityEngine;

//store keys for inventory.
public class global_key : MonoBehaviour {

	public bool oneKey; //key will be destroyed after use.

	/// <summary>
	/// global_player unlocks a door only when this reference is that exact global_door component.
	/// </summary>
	public global_door keyForDoor; //object of door for which key is used.
	
	public AudioClip unlockClip; //sound of unlocking door.

	void Start () {
	
	}
	
	void Update () {
	
	}
}
