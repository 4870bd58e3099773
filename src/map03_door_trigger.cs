/*
 * One-shot event trigger: the first doOnce call plays the attached AudioSource, and doAction does
 * nothing.
 */
using UnityEngine;

public class map03_door_trigger : event_trigger
{
	

	void Start ()
	{
	
	}
	
	
	void Update ()
	{
	
	}
	
	public override void doOnce()
	{
		if (!triggered)
		{
			GetComponent<AudioSource>().Play();
			triggered = true;
		}
	}
	
	public override void doAction()
	{
	
	}
}
