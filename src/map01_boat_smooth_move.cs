/*
 * Slides this object down its local up axis by moveSpeed on each physics step. Entering any
 * trigger stops the movement and the sound, and hands control from oldPlayer to player at the same
 * position and rotation.
 */
using UnityEngine;

public class map01_boat_smooth_move : MonoBehaviour {
	public GameObject player;
	public GameObject oldPlayer;
	public bool move=true;
	public float moveSpeed=0.01f;
	void Start () {

	}
	
	void FixedUpdate () {
		if (move == true)
			transform.position += -transform.up * moveSpeed;
	}
	
	void OnTriggerEnter(){
		GetComponent<AudioSource> ().Stop ();
		move = false;
		if (oldPlayer == null)
			return;
		Vector3 pos = oldPlayer.transform.position;
		Quaternion rot = oldPlayer.transform.rotation;
		Destroy (oldPlayer);
		player.SetActive(true);
		player.transform.position = pos;
		player.transform.rotation = rot;
	}
}
