using UnityEngine;

public class sg_add_clips : StateMachineBehaviour {

	private GameObject player;
	

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<weapon_controller>().canChange = false;
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		AudioSource.PlayClipAtPoint(currentWeapon.reloadSound,currentWeapon.position.position);
		
		if (currentWeapon.need == 1)
		{
			animator.SetBool("reload",false);
		}
	}
	
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		if (currentWeapon.need > 0) {
			currentWeapon.need--;
			currentWeapon.clipSize++;
			currentWeapon.clips--;
		}
	}
}
