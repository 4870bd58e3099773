/*
 * Steers a NavMeshAgent toward target while it is within findDistance, otherwise holds position,
 * and crossfades attack, walk or idle by distance. A missing target falls back to the Player tag
 * in Start and to zombie_controller's player during Update.
 */
using UnityEngine;

public class zombie_move : MonoBehaviour
{
	public Transform target;
	public float attackDistance = 3.0f;
	public float findDistance = 60.0f;

	NavMeshAgent agent;
	float dist;
	

	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		if (target == null)
		{
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
	
	
	void Update ()
	{
		if (target != null && target.transform != null)
		{
			dist = Vector3.Distance(transform.position,target.position);
			
			
			if (dist <= findDistance)
			{
				agent.destination = target.position;
			} else
			{
				// Setting the destination to its own position stops the agent without disabling
				// it.
				agent.destination = transform.position;
			}
			
			if (dist <= attackDistance)
			{
				GetComponent<Animation>().CrossFade("attack");
			}else
			if (dist <= findDistance)
			{
				GetComponent<Animation>().CrossFade("walk");
			} else
			if (GetComponent<Animation>().GetClip("idle") != null)
			{
				GetComponent<Animation>().CrossFade("idle");
			}
		}else
		{
			target = GetComponent<zombie_controller>().player.transform;
		}
	}
}
