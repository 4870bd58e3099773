using UnityEngine;

//works lift_animation for door open
public class map03_lift : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A fade time of 0 snaps straight to the "open" pose when the scene starts.
		GetComponent<Animation>().CrossFade("open",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
