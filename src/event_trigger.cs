/*
 * Empty hooks that global_door calls when it opens; subclasses override doOnce or doAction.
 */
using UnityEngine;

public class event_trigger : MonoBehaviour {

	internal bool triggered;

	void Start () {

	}
	
	void Update () {


	}

	virtual public void doOnce () {

	}
	
	virtual public void doAction () {

	}
}
