/*
 * Drives the survival game through scripted frames and simulated input, then checks results
 * through the state and visible effects of the weapon controller, zombies, spawner, shops,
 * barricade logs and menus. Each test builds an arena, steps the engine with Engine.Frame or
 * Engine.Frames, and presses buttons or keys in between. Coins, hp, clips and the current weapon
 * live on a.wc and are read back after each action. The order of frames and presses in a test
 * therefore produces each asserted value.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class survival_tests : scene_test {

	[Fact]
	public void keys_switch_weapon_through_ready_state () {
		arena a = arena.build ();
		Engine.Frames (2);
		Assert.False (a.wc.canChange);
		Assert.True (playing (a.wc.weapons[0].readySound));
		Engine.Frames (25);
		Assert.True (a.wc.canChange);
		GameObject pistol = a.wc.currentModel;
		a.wc.weapons[1].enabled = true;
		key (KeyCode.Alpha2);
		Assert.Same (a.wc.weapons[1], a.wc.currentWeapon);
		Assert.True (pistol == null);
		Assert.Equal ("ak47_model(Clone)", a.wc.currentModel.name);
		Assert.Same (a.wc.weapons[1].parent, a.wc.currentModel.transform.parent);
		Assert.False (a.wc.canChange);
	}

	[Fact]
	public void switch_ignores_disabled_weapon_and_locked_change () {
		arena a = ready ();
		key (KeyCode.Alpha3);
		Assert.Same (a.wc.weapons[0], a.wc.currentWeapon);
		a.wc.weapons[2].enabled = true;
		tap ("Fire");
		key (KeyCode.Alpha3);
		Assert.Same (a.wc.weapons[0], a.wc.currentWeapon);
	}

	[Fact]
	public void pistol_fires_once_per_press () {
		arena a = ready ();
		weapon_controller.Weapon w = a.wc.weapons[0];
		Engine.SetButton ("Fire", true);
		Engine.Frame ();
		Assert.Equal (7, w.clipSize);
		Assert.Equal (0, w._fireRate);
		Assert.Contains (Engine.Scene, g => g.name == "muzzle_flash(Clone)" && g.transform.parent == w.muzzlePosition);
		Assert.True (w.position.GetComponent<AudioSource> ().clip == w.fireSound && w.position.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0.5f, a.player.GetComponent<FirstPersonController> ().m_MouseLook.kick);
		Assert.False (a.wc.canChange);
		Engine.Frames (20);
		Assert.Equal (7, w.clipSize);
	}

	[Fact]
	public void fire_is_gated_by_rate_clip_and_pause () {
		arena a = ready ();
		weapon_controller.Weapon w = a.wc.weapons[0];
		w.fireRate = 1;
		tap ("Fire");
		Engine.Frames (6);
		tap ("Fire");
		Assert.Equal (7, w.clipSize);
		Engine.Frames (10);
		Time.timeScale = 0;
		tap ("Fire");
		Assert.Equal (7, w.clipSize);
		Time.timeScale = 1;
		w.clipSize = 0;
		w.clips = 0;
		tap ("Fire");
		Assert.Equal (0, w.clipSize);
	}

	[Fact]
	public void rifle_fires_while_held_and_reloads_when_empty () {
		arena a = ready ();
		take (a, 1);
		weapon_controller.Weapon w = a.wc.weapons[1];
		w.clipSize = 3;
		Engine.SetButton ("Fire", true);
		Engine.Frames (30);
		Engine.SetButton ("Fire", false);
		Assert.Equal (0, w.clipSize);
		Engine.Frames (60);
		Assert.Equal (30, w.clipSize);
		Assert.Equal (60, w.clips);
		Assert.True (a.wc.canChange);
	}

	[Fact]
	public void headshot_kills_and_pays () {
		arena a = ready ();
		zombie_controller z = zombie (a, new Vector3 (0, 0, 10));
		z.destroyTimeOut = 1;
		tap ("Fire");
		Assert.Equal (0, z.health);
		Assert.True (z.head.activeSelf);
		Assert.False (z.GetComponent<zombie_move> ().enabled);
		Assert.False (z.GetComponent<NavMeshAgent> ().enabled);
		Assert.False (z.head.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (z.head.GetComponent<Rigidbody> ().velocity.z > 0);
		Assert.Equal (LayerMask.NameToLayer ("PlayerIgnore"), z.head.layer);
		Assert.Null (z.GetComponent<CapsuleCollider> ());
		Assert.Equal (1025, a.wc.coins);
		Assert.Contains (Engine.Scene, g => g.name == "blood(Clone)");
		Engine.Frames (52);
		Assert.True (z == null);
	}

	[Fact]
	public void hit_zones_scale_damage () {
		arena a = ready ();
		zombie_controller z = zombie (a, new Vector3 (0, 0, 10));
		z.GetComponent<NavMeshAgent> ().speed = 0;
		shoot (a, new Vector3 (0, 1.2f, 10));
		Assert.Equal (80, z.health);
		shoot (a, new Vector3 (-0.35f, 1.05f, 10));
		Assert.Equal (75, z.health);
		shoot (a, new Vector3 (0, 0.4f, 10));
		Assert.Equal (65, z.health);
	}

	[Fact]
	public void strong_non_pistol_tears_off_parts () {
		arena a = ready ();
		take (a, 1);
		a.wc.weapons[1].fireRadius = 0;
		zombie_controller z = zombie (a, new Vector3 (0, 0, 10));
		zombie_controller z2 = zombie (a, new Vector3 (3, 0, 10));
		z.GetComponent<NavMeshAgent> ().speed = z2.GetComponent<NavMeshAgent> ().speed = 0;
		shoot (a, new Vector3 (0, 1.7f, 10));
		Assert.False (z.head.activeSelf);
		Assert.Equal (LayerMask.NameToLayer ("NPCs"), z.head.layer);
		shoot (a, new Vector3 (3.35f, 1.35f, 10));
		Assert.False (z2.rightHand.activeSelf);
		Assert.Equal (90, z2.health);
	}

	[Fact]
	public void shots_mark_walls_unless_nomarks () {
		arena a = ready ();
		GameObject wall = arena.box ("wall", new Vector3 (0, 1.6f, 5), Vector3.one, null);
		tap ("Fire");
		Assert.Single (Engine.Scene, g => g.name == "dirt(Clone)");
		wall.tag = "nomarks";
		Engine.Frames (10);
		tap ("Fire");
		Assert.Single (Engine.Scene, g => g.name == "dirt(Clone)");
		Assert.Equal (6, a.wc.weapons[0].clipSize);
	}

	[Fact]
	public void reload_fills_clip_from_clips () {
		arena a = ready ();
		weapon_controller.Weapon w = a.wc.weapons[0];
		w.clipSize = 2;
		tap ("Reload");
		Engine.Frame ();
		Assert.True (a.wc.currentModel.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Reload"));
		Assert.False (a.wc.canChange);
		Engine.Frames (50);
		Assert.Equal (8, w.clipSize);
		Assert.Equal (26, w.clips);
		Assert.True (a.wc.canChange);
		w.clipSize = 2;
		w.clips = 3;
		tap ("Reload");
		Engine.Frames (52);
		Assert.Equal (5, w.clipSize);
		Assert.Equal (0, w.clips);
		tap ("Reload");
		tap ("Fire");
		Assert.Equal (4, w.clipSize);
	}

	[Fact]
	public void shotgun_reloads_shell_by_shell () {
		arena a = ready ();
		take (a, 5);
		weapon_controller.Weapon w = a.wc.weapons[5];
		w.clipSize = 5;
		tap ("Reload");
		Engine.Frames (20);
		Assert.Equal (6, w.clipSize);
		Assert.False (a.wc.canChange);
		Engine.Frames (50);
		Assert.Equal (8, w.clipSize);
		Assert.Equal (21, w.clips);
		Assert.True (a.wc.canChange);
		w.clipSize = 2;
		tap ("Reload");
		Engine.Frames (20);
		tap ("Fire");
		Engine.Frames (40);
		Assert.Equal (4, w.clipSize);
		Assert.True (a.wc.canChange);
		w.clipSize = 3;
		w.clips = 2;
		tap ("Reload");
		Engine.Frames (60);
		Assert.Equal (5, w.clipSize);
		Assert.True (a.wc.canChange);
	}

	[Fact]
	public void sniper_scope_zooms_while_aiming () {
		arena a = ready ();
		take (a, 4);
		Camera weaponCamera = GameObject.FindGameObjectWithTag ("WeaponCamera").GetComponent<Camera> ();
		Engine.SetButton ("Aim", true);
		Engine.Frames (10);
		Assert.InRange (Camera.main.fieldOfView, 15, 15.1f);
		Assert.False (weaponCamera.enabled);
		Assert.True (drawn (a.wc.sniperScope));
		Assert.False (drawn (a.wc.crosshair));
		tap ("Fire");
		Engine.Frame ();
		Assert.False (Camera.main.GetComponent<TiltShift> ().enabled);
		Engine.SetButton ("Aim", false);
		Engine.Frames (10);
		Assert.InRange (Camera.main.fieldOfView, 59.9f, 60);
		Assert.True (weaponCamera.enabled);
		Assert.False (drawn (a.wc.sniperScope));
		Engine.SetButton ("Aim", true);
		Engine.Frames (10);
		key (KeyCode.Alpha1);
		Engine.Frame ();
		Assert.Equal (60, Camera.main.fieldOfView);
		Assert.True (weaponCamera.enabled);
		Assert.False (drawn (a.wc.sniperScope));
	}

	[Fact]
	public void wall_weapon_is_bought_then_sells_ammo () {
		arena a = ready ();
		weapon_controller.Weapon w = a.wc.weapons[1];
		a.player.transform.position = new Vector3 (3, 0, 0);
		Engine.Frames (2);
		Assert.True (a.wc.useImage.enabled);
		Assert.Contains (Engine.gui, g => g.text == "500");
		Assert.False (drawn (a.wc.crosshair));
		tap ("Use");
		Assert.True (w.enabled);
		Assert.Same (w, a.wc.currentWeapon);
		Assert.Equal (500, a.wc.coins);
		Assert.True (playing (a.wc.buyClip));
		Engine.Frames (30);
		Assert.Contains (Engine.gui, g => g.text == "200");
		w.clips = 170;
		tap ("Use");
		Assert.Equal (180, w.clips);
		Assert.Equal (300, a.wc.coins);
	}

	[Fact]
	public void too_few_coins_buy_nothing () {
		arena a = ready ();
		a.wc.coins = 400;
		a.player.transform.position = new Vector3 (3, 0, 0);
		tap ("Use");
		Assert.False (a.wc.weapons[1].enabled);
		a.wc.weapons[1].enabled = true;
		a.wc.coins = 100;
		tap ("Use");
		Assert.Equal (90, a.wc.weapons[1].clips);
		Assert.Equal (100, a.wc.coins);
	}

	[Fact]
	public void zombies_break_logs_and_player_repairs () {
		arena a = ready ();
		zombie_controller z = zombie (a, new Vector3 (-18.5f, 0, 0));
		Engine.Frames (105);
		Assert.Same (z.transform, z.GetComponent<zombie_move> ().target);
		Assert.Equal (-18.5f, z.transform.position.x, 3);
		Assert.Equal (75, a.logCase.logs[0].health);
		Engine.Frames (310);
		Assert.True (a.logCase.logs[0] == null);
		z.health = 0;
		a.player.transform.position = new Vector3 (-14.5f, 0, 0);
		a.look (a.logCase.transform.position);
		Engine.Frames (2);
		Assert.Contains (Engine.gui, g => g.text == "100");
		tap ("Use");
		Assert.All (a.logCase.logs, l => Assert.True (l != null));
		Assert.Same (a.logCase.transform, a.logCase.logs[0].transform.parent);
		Assert.Equal (2, a.logCase.logs[0].transform.lossyScale.z, 3);
		Assert.Equal (900, a.wc.coins);
		Assert.True (playing (a.wc.woodRepair));
	}

	[Fact]
	public void zombie_hurts_then_kills_player () {
		arena a = ready ();
		zombie (a, new Vector3 (0, 0, 2));
		Engine.Frames (101);
		Assert.Equal (90, a.wc.hp);
		Assert.True (playing (a.wc.hitSound));
		Assert.InRange (Engine.gui.Last (g => g.texture == a.wc.blood).color.a, 0.09f, 0.1f);
		a.wc.hp = 5;
		Engine.Frames (105);
		Assert.Equal (0, a.wc.hp);
		Assert.True (a.wc.currentModel == null);
		Assert.Equal (2, a.eye.GetComponent<Rigidbody> ().drag);
		Assert.NotNull (a.eye.GetComponent<BoxCollider> ());
		Assert.True (a.wc.endMenu.activeSelf);
		Assert.True (Cursor.visible);
		Assert.False (a.player.GetComponent<FirstPersonController> ().enabled);
		Assert.False (a.wc.menuControl.GetComponent<menu_control> ().enabled);
		Assert.False (a.wc.enabled);
		Assert.True (playing (a.wc.deathSound));
	}

	[Fact]
	public void hud_shows_ammo_hp_coins_and_crosshair () {
		arena a = ready ();
		Assert.Equal (new [] { "8/32", "100" }, Engine.gui.Where (g => g.kind == "Box").Select (g => g.text));
		Assert.Contains (Engine.gui, g => g.kind == "Label" && g.text == "1000");
		Assert.True (drawn (a.wc.crosshair));
		Assert.Equal (0, Engine.gui.Last (g => g.texture == a.wc.blood).color.a);
	}

	[Fact]
	public void zombie_walks_groans_and_attacks_by_distance () {
		arena a = ready ();
		zombie_controller far = zombie (a, new Vector3 (0, 0, 20));
		Engine.Frames (10);
		Assert.True (far.GetComponent<Animation> ().IsPlaying ("walk"));
		Assert.True (far.transform.position.z < 19.5f);
		Assert.False (far.GetComponent<AudioSource> ().isPlaying);
		zombie_controller near = zombie (a, new Vector3 (0, 0, 2.5f));
		Engine.Frames (2);
		Assert.True (near.GetComponent<AudioSource> ().isPlaying);
		Assert.True (near.GetComponent<Animation> ().IsPlaying ("attack"));
		far.GetComponent<zombie_move> ().findDistance = 5;
		float z = far.transform.position.z;
		Engine.Frames (2);
		Assert.Equal (z, far.transform.position.z);
		Assert.True (far.GetComponent<Animation> ().IsPlaying ("idle"));
	}

	[Fact]
	public void waves_spawn_per_point_then_level_rises () {
		arena a = arena.build ();
		a.spawner.maxSpawnSpeed = 2;
		a.spawner.speedDecrement = 1;
		a.spawner.waitTime = 1;
		Engine.Frames (22);
		Assert.Equal (2, Engine.Scene.Count (g => g.name == "zombie(Clone)"));
		Engine.Frames (36);
		Assert.Equal (4, Engine.Scene.Count (g => g.name == "zombie(Clone)"));
		Assert.Equal (2, a.spawner.spawnLevel);
		Assert.Equal (2, Engine.gui.Count (g => g.texture == a.spawner.GetComponent<dm_identifier> ().levelStick));
		Assert.True (playing (a.spawner.lvlSound));
		a.spawner.spawnLevel = 10;
		Engine.Frames (55);
		Assert.Equal (10, a.spawner.spawnLevel);
	}

	[Fact]
	public void escape_pauses_and_resume_restores () {
		arena a = ready ();
		key (KeyCode.Escape);
		Assert.True (a.menu.activeSelf);
		Assert.True (Cursor.visible);
		Assert.False (a.player.GetComponent<FirstPersonController> ().enabled);
		Assert.Equal (0, Time.timeScale);
		a.events.resume ();
		Assert.False (a.menu.activeSelf);
		Assert.False (Cursor.visible);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Assert.True (a.player.GetComponent<FirstPersonController> ().enabled);
		Assert.Equal (1, Time.timeScale);
		a.wc.hp = 0;
		a.wc.applyDamage (10);
		key (KeyCode.Escape);
		Assert.False (a.menu.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}
}
