/*
 * Builds the whole playable scene in code and returns an arena that holds the objects a host needs
 * to drive and inspect it. build makes the player with its cameras, the pause menu, six weapons, a
 * zombie template with tagged hit zones, a spawner fed by two spawn points, a wall rifle and a
 * three-log barricade. The static helpers are the building blocks: make places a tagged object
 * under a parent, box adds a scaled collider, and prefab marks a root as a template kept out of
 * the running scene. weapon reads eye, so eye must be set before any weapon is made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

//the survival arena, built in code as its scene file would hold it. Textures and sounds are blank placeholders.
public class arena {

	/// <summary>
	/// Kept for the host after build; look needs player and eye.
	/// </summary>
	public GameObject player, eye, menu, zombie, wall;
	public weapon_controller wc;
	public zombie_spawner spawner;
	public log_case_control logCase;
	public map00_events events;

	/// <summary>
	/// Weapon names by slot; each name also builds the weapon's wall tag and is the prefix of its
	/// model's behaviour types.
	/// </summary>
	static readonly string[] names = { "m1911", "ak47", "m4", "mp5", "sniper", "sg" };

	/// <summary>
	/// Clip with only a name and a length in seconds, 0.2 unless given.
	/// </summary>
	public static AudioClip sound (string name, float length = 0.2f) {
		return new AudioClip (name, length);
	}

	/// <summary>
	/// SetParent keeps the world pose, so the new object first keeps its world origin and only then
	/// gets position as a local offset in the parent's space.
	/// </summary>
	public static GameObject make (string name, Vector3 position, Transform parent = null, string tag = "Untagged") {
		GameObject g = new GameObject (name);
		g.tag = tag;
		g.transform.SetParent (parent);
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// Scale is set after parenting, so it is relative to the parent.
	/// </summary>
	public static GameObject box (string name, Vector3 position, Vector3 scale, Transform parent = null, string tag = "Untagged") {
		GameObject g = make (name, position, parent, tag);
		g.transform.localScale = scale;
		g.AddComponent<BoxCollider> ();
		return g;
	}

	/// <summary>
	/// Returns g so the call can wrap the expression that creates it.
	/// </summary>
	public static GameObject prefab (GameObject g) {
		Engine.Prefab (g);
		return g;
	}

	//a weapon model: an Animator whose states carry the weapon's own ready, fire and add_clips behaviours.
	static GameObject model (string name, bool shells) {
		GameObject m = new GameObject (name + "_model");
		Animator a = m.AddComponent<Animator> ();
		// Behaviour types are looked up by name plus suffix in weapon_controller's assembly, e.g.
		// ak47 needs ak47_ready, ak47_fire and ak47_add_clips.
		System.Reflection.Assembly game = typeof (weapon_controller).Assembly;
		System.Func<string, StateMachineBehaviour> part = suffix => (StateMachineBehaviour)System.Activator.CreateInstance (game.GetType (name + suffix));
		// Idle has no clip, so the animator rests there until Play asks for another state.
		a.AddState ("Idle", null);
		a.AddState ("Ready_go", new AnimationClip { length = 0.4f }, "Idle", null, part ("_ready"));
		a.AddState ("Fire", new AnimationClip { length = 0.1f }, "Idle", null, part ("_fire"));
		// Shotgun reload is a 0.3 s state that repeats while the reload bool holds and then goes
		// to Ready_go; other weapons take a single 1 s reload back to Idle.
		a.AddState ("Reload", new AnimationClip { length = shells ? 0.3f : 1f }, shells ? "Ready_go" : "Idle", shells ? "reload" : null, part ("_add_clips"));
		return prefab (m);
	}

	/// <summary>
	/// The clip starts full, and maxClips is twice the starting spare clips, e.g. the pistol's 32
	/// give a cap of 64; every weapon gets backKick 0.5 and the same three sounds.
	/// </summary>
	weapon_controller.Weapon weapon (int i, weapon_controller.weaponType type, float fireRate, int clip, int clips, float radius, float damage, int bullets, int cost, int ammoCost) {
		weapon_controller.Weapon w = new weapon_controller.Weapon ();
		w.name = names[i];
		w.type = type;
		w.fireRate = fireRate;
		w.clipSize = w.maxClipSize = clip;
		w.clips = clips;
		w.maxClips = clips * 2;
		w.fireRadius = radius;
		w.backKick = 0.5f;
		w.damage = damage;
		w.bulletsPerShot = bullets;
		w.cost = cost;
		w.ammoCost = ammoCost;
		// Matches the tag of the wall box that sells it, e.g. "ak47_wall" for slot 1.
		w.tagName = names[i] + "_wall";
		w.fireSound = sound ("fire");
		w.reloadSound = sound ("reload");
		w.readySound = sound ("ready");
		// Gun holder under the main camera, 0.2 right, 0.2 down and 0.4 ahead in eye space; it
		// also serves as the parent and carries the AudioSource.
		w.position = make (names[i], new Vector3 (0.2f, -0.2f, 0.4f), eye.transform).transform;
		w.position.gameObject.AddComponent<AudioSource> ();
		w.parent = w.position;
		w.muzzlePosition = make ("muzzle", new Vector3 (0, 0, 0.5f), w.position).transform;
		w.muzzle = prefab (new GameObject ("muzzle_flash"));
		// Only the shotgun gets the looping shell reload.
		w.model = model (names[i], type == weapon_controller.weaponType.shotgun);
		return w;
	}

	/// <summary>
	/// Thin box, 0.3 deep, centred at (x, y) under the zombie and carrying the tag that names the
	/// body part.
	/// </summary>
	static void zone (GameObject zombie, string name, float x, float y, float width, float height, string tag) {
		box (name, new Vector3 (x, y, 0), new Vector3 (width, height, 0.3f), zombie.transform, tag).AddComponent<Rigidbody> ();
	}

	/// <summary>
	/// Order matters: eye exists before the weapons, and menu and its control before
	/// weapon_controller takes menuControl.
	/// </summary>
	public static arena build () {
		arena a = new arena ();
		a.player = make ("Player", Vector3.zero, null, "Player");
		a.player.AddComponent<FirstPersonController> ();
		a.eye = make ("MainCamera", new Vector3 (0, 1.6f, 0), a.player.transform, "MainCamera");
		a.eye.AddComponent<Camera> ();
		a.eye.AddComponent<TiltShift> ();
		make ("WeaponCamera", Vector3.zero, a.eye.transform, "WeaponCamera").AddComponent<Camera> ();

		//pause menu and its buttons' script; shown by menu_control.
		a.menu = make ("menu", Vector3.zero, null, "Menu");
		a.events = a.menu.AddComponent<map00_events> ();
		a.events.toggleLow = make ("low", Vector3.zero, a.menu.transform).AddComponent<Toggle> ();
		a.events.toggleGood = make ("good", Vector3.zero, a.menu.transform).AddComponent<Toggle> ();
		a.events.toggleBest = make ("best", Vector3.zero, a.menu.transform).AddComponent<Toggle> ();
		a.events.slider = make ("sensivity", Vector3.zero, a.menu.transform).AddComponent<Slider> ();
		// Hidden until Escape is pressed.
		a.menu.SetActive (false);
		GameObject control = make ("menu_control", Vector3.zero);
		control.AddComponent<menu_control> ().menu = a.menu;

		weapon_controller wc = a.wc = a.player.AddComponent<weapon_controller> ();
		// After the type the arguments are fireRate, clip, spare clips, fireRadius, damage,
		// bulletsPerShot, cost and ammoCost; only the shotgun fires more than one bullet per shot,
		// 6, and the pistol costs 0.
		wc.weapons = new [] {
			a.weapon (0, weapon_controller.weaponType.pistol, 0.5f, 8, 32, 0, 10, 1, 0, 100),
			a.weapon (1, weapon_controller.weaponType.rifle, 0.2f, 30, 90, 4, 20, 1, 500, 200),
			a.weapon (2, weapon_controller.weaponType.rifle, 0.2f, 30, 90, 3, 18, 1, 700, 200),
			a.weapon (3, weapon_controller.weaponType.rifle, 0.1f, 25, 75, 6, 12, 1, 400, 150),
			a.weapon (4, weapon_controller.weaponType.sniper, 1.5f, 5, 15, 0, 50, 1, 1000, 300),
			a.weapon (5, weapon_controller.weaponType.shotgun, 1f, 8, 24, 40, 15, 6, 800, 250)
		};
		// Only the pistol starts enabled and current.
		wc.weapons[0].enabled = wc.weapons[0].current = true;
		wc.clipsRound = new Texture2D (128, 64);
		wc.button = new Texture2D (128, 64);
		wc.crosshair = new Texture2D (32, 32);
		wc.coinsTex = new Texture2D (64, 64);
		wc.sniperScope = new Texture2D (1024, 1024);
		wc.blood = new Texture2D (1024, 1024);
		wc.bloodEffect = prefab (new GameObject ("blood"));
		wc.dirtEffect = prefab (new GameObject ("dirt"));
		// Hits every layer but 2 and PlayerIgnore; where NameToLayer gives PlayerIgnore 8, this is
		// ~(4 | 256), clearing bits 2 and 8.
		wc.rayMask = ~(1 << 2 | 1 << LayerMask.NameToLayer ("PlayerIgnore"));
		wc.hitSound = sound ("hit");
		wc.deathSound = sound ("death");
		wc.buyClip = sound ("buy");
		wc.woodRepair = sound ("wood");
		wc.coins = 1000;
		wc.endMenu = make ("endMenu", Vector3.zero);
		wc.endMenu.SetActive (false);
		wc.menuControl = control;
		wc.useImage = make ("use", Vector3.zero).AddComponent<Image> ();
		wc.useImage.enabled = false;
		global_player gp = a.player.AddComponent<global_player> ();
		gp.button = new Texture2D (128, 64);
		gp.keys = new List<global_key> ();

		//zombie: hit zones tagged zm_*, the parts zombie_controller looks up, and its "sound" child.
		a.zombie = make ("zombie", Vector3.zero);
		// Layer 2 is left out of rayMask, so rays pass the root's capsule and hit the zone
		// children, which stay on layer 0.
		a.zombie.layer = 2;
		zombie_controller zc = a.zombie.AddComponent<zombie_controller> ();
		zc.hit = sound ("zombie_hit");
		zc.rush = sound ("rush");
		zc.death = sound ("zombie_death");
		zc.woodHit = sound ("wood_hit");
		a.zombie.AddComponent<zombie_move> ();
		a.zombie.AddComponent<NavMeshAgent> ();
		Animation anim = a.zombie.AddComponent<Animation> ();
		// Three one-second clips with no events.
		foreach (string clip in new [] { "walk", "attack", "idle" }) anim.AddClip (new AnimationClip { length = 1 }, clip);
		AudioSource groan = a.zombie.AddComponent<AudioSource> ();
		groan.clip = sound ("groan", 3);
		groan.loop = true;
		a.zombie.AddComponent<CapsuleCollider> ();
		// Zones stack from the feet: legs span 0 to 0.84, spine is centred at 1.2 and head at 1.7.
		zone (a.zombie, "mesh_Head", 0, 1.7f, 0.3f, 0.3f, "zm_head");
		zone (a.zombie, "mesh_Spine", 0, 1.2f, 0.5f, 0.7f, "zm_body");
		zone (a.zombie, "mesh_Legs", 0, 0.42f, 0.4f, 0.84f, "zm_leg");
		foreach (string side in new [] { "L", "R" }) {
			// Arms are mirrored at x = ±0.35, and the upper arm, forearm and hand of one side
			// share one tag.
			float x = side == "L" ? -0.35f : 0.35f;
			string tag = side == "L" ? "zm_lefthand" : "zm_righthand";
			zone (a.zombie, "mesh_" + side + "_UpperArm", x, 1.35f, 0.2f, 0.3f, tag);
			zone (a.zombie, "mesh_" + side + "_Forearm", x, 1.05f, 0.2f, 0.3f, tag);
			zone (a.zombie, "mesh_" + side + "_Hand", x, 0.8f, 0.2f, 0.2f, tag);
		}
		make ("sound", Vector3.zero, a.zombie.transform).AddComponent<AudioSource> ();
		// Marked only after all parts are added, so the spawner's copies get the whole tree.
		prefab (a.zombie);

		GameObject s = make ("spawner", Vector3.zero);
		a.spawner = s.AddComponent<zombie_spawner> ();
		a.spawner.zombie = a.zombie;
		// Two spawn points 30 units out, on +z and on -x.
		a.spawner.spawnPoints = new [] { make ("spawn", new Vector3 (0, 0, 30)).transform, make ("spawn", new Vector3 (-30, 0, 0)).transform };
		a.spawner.maxSpawnSpeed = 20;
		a.spawner.zmMultiplayer = 2;
		a.spawner.speedDecrement = 2;
		a.spawner.lvlSound = sound ("level");
		s.AddComponent<dm_identifier> ().levelStick = new Texture2D (16, 64);

		//a wall rifle to buy, and a barricade on the way from the second spawn point.
		a.wall = box ("ak47_wall", new Vector3 (3, 1.6f, 1), new Vector3 (0.5f, 0.5f, 0.5f), null, "ak47_wall");
		// Barricade at x = -16, on the line from the -x spawn point to the origin.
		GameObject window = box ("window", new Vector3 (-16, 2.1f, 0), new Vector3 (0.2f, 0.2f, 2), null, "LogCase");
		a.logCase = window.AddComponent<log_case_control> ();
		a.logCase.logInst = prefab (box ("log", Vector3.zero, new Vector3 (0.2f, 0.2f, 2), null, "Log"));
		a.logCase.logInst.AddComponent<log_control> ();
		a.logCase.logPos = new Transform[3];
		a.logCase.logs = new log_control[3];
		for (int i = 0; i < 3; i++) {
			// Log slots stacked at heights 0.3, 0.8 and 1.3, with the template's scale.
			a.logCase.logPos[i] = make ("log_pos", new Vector3 (-16, 0.3f + 0.5f * i, 0)).transform;
			a.logCase.logPos[i].localScale = a.logCase.logInst.transform.localScale;
			// Each slot gets a live copy moved under the window; logs[i] holds its log_control,
			// which compares equal to null once destroyed.
			GameObject log = (GameObject)Object.Instantiate (a.logCase.logInst, a.logCase.logPos[i].position, Quaternion.identity);
			log.transform.SetParent (window.transform);
			a.logCase.logs[i] = log.GetComponent<log_control> ();
		}
		return a;
	}

	//turns the player so that the main camera looks at the point.
	public void look (Vector3 point) {
		// The whole player turns, pitch included, by the shortest rotation from world forward onto
		// the line from the eye to the point.
		player.transform.rotation = Quaternion.FromToRotation (Vector3.forward, point - eye.transform.position);
	}
}
