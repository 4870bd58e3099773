using UnityEngine;

public class mp5_fire : StateMachineBehaviour
{
	private GameObject player;
	

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<weapon_controller>().canChange = false;
	}
	
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.GetComponent<weapon_controller>().canChange = true;
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		if (currentWeapon.clipSize == 0 && currentWeapon.clips > 0)
		{
			currentWeapon.need = currentWeapon.maxClipSize - currentWeapon.clipSize;
			player.GetComponent<weapon_controller>().canChange = false;
			player.GetComponent<weapon_controller>().reloadWeapon();
		}
	}
}
