/*
 * Fire state behaviour: weapon switching stays locked while the shot plays. On exit, an empty
 * magazine with spare ammo starts an automatic reload through weapon_controller.
 */
using UnityEngine;

public class ak47_fire : StateMachineBehaviour
{
	private GameObject player;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<weapon_controller>().canChange = false;
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.GetComponent<weapon_controller>().canChange = true;
		
		weapon_controller.Weapon currentWeapon = player.GetComponent<weapon_controller>().currentWeapon;
		
		// Auto-reload only fires when the magazine is empty and spare ammo remains, so need here
		// always equals maxClipSize.
		if (currentWeapon.clipSize == 0 && currentWeapon.clips > 0)
		{
			currentWeapon.need = currentWeapon.maxClipSize - currentWeapon.clipSize;
			// Re-lock switching, undoing the unlock above, so no weapon change can happen between
			// this exit and the reload.
			player.GetComponent<weapon_controller>().canChange = false;
			player.GetComponent<weapon_controller>().reloadWeapon();
		}
	}
}
