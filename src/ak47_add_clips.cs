/*
 * Reload state behaviour: entering blocks weapon switching on the Player-tagged weapon_controller,
 * and leaving loads the pending need rounds and allows switching again.
 */
using UnityEngine;

public class ak47_add_clips : StateMachineBehaviour
{
	private GameObject player;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<weapon_controller>().canChange = false;
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		// need is set by the fire state before reloading. For example, maxClipSize 30 and clipSize
		// 0 give need 30, so clipSize becomes 30 and clips drops by 30.
		currentWeapon.clipSize+=currentWeapon.need;
		currentWeapon.clips-=currentWeapon.need;
		player.GetComponent<weapon_controller>().canChange = true;
	}
}
