/*
 * Ready state behaviour: blocks weapon switching for the whole state and plays the current
 * weapon's ready sound once, when the state is entered.
 */
using UnityEngine;

public class ak47_ready : StateMachineBehaviour
{
	private GameObject player;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<weapon_controller>().canChange = false;
		
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		
		// The one-shot clip plays at the weapon's world position, not through an AudioSource on
		// the player.
		AudioSource.PlayClipAtPoint(currentWeapon.readySound,currentWeapon.position.position);
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.GetComponent<weapon_controller>().canChange = true;
	}
}
