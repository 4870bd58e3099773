using System.Linq;
using UnityEngine;

//plays the survival arena with scripted input and prints what the HUD drew once a second of game time.
public class program {

	static void press (string button, int frame) {
		Engine.SetButton (button, frame % 2 == 0);
	}

	static void Main () {
		arena a = arena.build ();
		for (int frame = 1; frame <= 5000 && !Engine.quit && a.wc.enabled; frame++) {
			Engine.SetButton ("Fire", false);
			Engine.SetButton ("Use", false);
			Engine.SetButton ("Reload", false);
			//the nearest zombie within 15 units that is not held at the barricade.
			zombie_controller target = Engine.Scene.Select (g => g.GetComponent<zombie_controller> ())
				.Where (z => z != null && z.health > 0 && z.GetComponent<zombie_move> ().target != z.transform)
				.OrderBy (z => z.transform.position.magnitude).FirstOrDefault (z => z.transform.position.magnitude < 15);
			bool repair = a.logCase.logs.Any (l => l == null) && a.wc.coins >= a.logCase.repairCost;
			if (frame > 100 && frame <= 102) {
				//walk up to the wall rifle and buy it.
				a.player.transform.position = new Vector3 (3, 0, 0);
				a.look (a.wall.transform.position);
				press ("Use", frame);
			} else if (repair && (target == null || target.transform.position.x > -14)) {
				//walk up to the barricade and repair it.
				a.player.transform.position = new Vector3 (-14.5f, 0, 0);
				a.look (a.logCase.transform.position);
				press ("Use", frame);
			} else if (target != null) {
				a.player.transform.position = Vector3.zero;
				a.look (target.head.transform.position);
				press ("Fire", frame);
			} else if (a.wc.currentWeapon != null && a.wc.currentWeapon.clipSize < a.wc.currentWeapon.maxClipSize) {
				press ("Reload", frame);
			}
			Engine.Frame ();
			if (frame % 50 == 0) {
				string[] boxes = Engine.gui.Where (g => g.kind == "Box").Select (g => g.text).ToArray ();
				string coins = Engine.gui.LastOrDefault (g => g.kind == "Label" && g.text != null)?.text;
				int level = Engine.gui.Count (g => g.texture == a.spawner.GetComponent<dm_identifier> ().levelStick);
				System.Console.WriteLine ("t=" + Time.time.ToString ("0") + "s ammo=" + (boxes.Length > 0 ? boxes[0] : "-")
					+ " hp=" + (boxes.Length > 1 ? boxes[1] : "-") + " coins=" + coins + " wave=" + level);
			}
		}
		System.Console.WriteLine (a.wc.enabled ? "the player is still standing" : "the player died");
	}
}
