using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class level_tests : scene_test {

	/// <summary>
	/// One blank 64 by 64 texture serves as every prompt, so drawn(tex) shows only that some script
	/// drew it in the last frame.
	/// </summary>
	static readonly Texture tex = new Texture2D (64, 64);

	//what the player faces within 1 unit.
	static GameObject lever (string tag) {
		// The 0.5 box centred at z 0.8 spans z 0.55 to 1.05, and the given tag is used as both
		// name and tag.
		return arena.box (tag, new Vector3 (0, 0, 0.8f), Vector3.one * 0.5f, null, tag);
	}

	static GameObject player () {
		GameObject p = arena.make ("Player", Vector3.zero, null, "Player");
		// The camera is a child at eye height 1.6 and tagged MainCamera, so Camera.main finds it;
		// this is why the door and key boxes below sit at y 1.6.
		arena.make ("camera", new Vector3 (0, 1.6f, 0), p.transform, "MainCamera").AddComponent<Camera> ();
		return p;
	}

	static global_door door (GameObject d) {
		global_door gd = d.AddComponent<global_door> ();
		anim (d, "open", "close");
		source (d);
		gd.openSound = arena.sound ("open");
		gd.closeSound = arena.sound ("close");
		gd.lockedSound = arena.sound ("locked");
		// Every helper door has once set; the automatic-door test expects the trigger sound not to
		// start again on a second opening.
		gd.once = true;
		// The trigger is a separate object at the origin with its own AudioSource, which the tests
		// read to see whether it played.
		gd.trigger = arena.make ("trigger", Vector3.zero).AddComponent<map03_door_trigger> ();
		source (gd.trigger.gameObject);
		return gd;
	}

	[Fact]
	public void automatic_door_opens_near_and_closes_away () {
		GameObject p = player ();
		// The door stays shut with the player 10 away and opens at 5, so the opening range lies
		// between those distances.
		GameObject d = arena.make ("door", new Vector3 (0, 0, 10));
		global_door gd = door (d);
		AudioSource s = d.GetComponent<AudioSource> (), ts = gd.trigger.GetComponent<AudioSource> ();
		Engine.Frame ();
		Assert.False (d.GetComponent<Animation> ().isPlaying);
		p.transform.position = new Vector3 (0, 0, 5);
		Engine.Frame ();
		Assert.True (d.GetComponent<Animation> ().IsPlaying ("open"));
		Assert.True (s.clip == gd.openSound && s.isPlaying);
		Assert.True (ts.isPlaying);
		p.transform.position = Vector3.zero;
		Engine.Frame ();
		Assert.True (d.GetComponent<Animation> ().IsPlaying ("close"));
		Assert.True (s.clip == gd.closeSound);
		// Stopping the trigger sound here lets the next frame show that it does not restart on the
		// second opening.
		ts.Stop ();
		p.transform.position = new Vector3 (0, 0, 5);
		Engine.Frame ();
		Assert.True (s.clip == gd.openSound);
		Assert.False (ts.isPlaying);
		// Once locked, the door no longer closes when the player walks off, so the clip stays
		// openSound.
		gd.locked = true;
		p.transform.position = Vector3.zero;
		Engine.Frame ();
		Assert.True (s.clip == gd.openSound);
	}

	[Fact]
	public void key_unlocks_its_door_then_e_toggles_it () {
		GameObject p = player ();
		global_player gp = p.AddComponent<global_player> ();
		gp.button = tex;
		gp.keys = new List<global_key> ();
		gp.itemPickupClip = arena.sound ("pickup");
		// Both boxes lie straight ahead of the camera at y 1.6. The key box starts at z 1.25 and
		// the door box at 1.65, so a forward ray meets the key first until the key is deactivated.
		GameObject d = arena.box ("door", new Vector3 (0, 1.6f, 1.9f), Vector3.one * 0.5f, null, "global_door");
		global_door gd = door (d);
		gd.locked = true;
		// automatic is off, so the door 1.9 away does not open by nearness and only E moves it.
		gd.automatic = false;
		GameObject k = arena.box ("key", new Vector3 (0, 1.6f, 1.5f), Vector3.one * 0.5f, null, "key");
		global_key gk = k.AddComponent<global_key> ();
		gk.keyForDoor = gd;
		gk.oneKey = true;
		gk.unlockClip = arena.sound ("unlock");
		Engine.Frame ();
		Assert.True (drawn (tex));
		// Four presses in turn take the key, unlock the door (oneKey empties gp.keys), open it and
		// close it.
		key (KeyCode.E);
		Assert.Contains (gk, gp.keys);
		Assert.False (k.activeSelf);
		Assert.True (playing (gp.itemPickupClip));
		Engine.Frame ();
		Assert.False (drawn (tex));
		key (KeyCode.E);
		Assert.False (gd.locked);
		Assert.Empty (gp.keys);
		Assert.True (playing (gk.unlockClip));
		key (KeyCode.E);
		Assert.True (gd.opened);
		Assert.True (d.GetComponent<Animation> ().IsPlaying ("open"));
		Assert.True (playing (gd.openSound));
		Assert.True (gd.trigger.GetComponent<AudioSource> ().isPlaying);
		key (KeyCode.E);
		Assert.False (gd.opened);
		Assert.True (d.GetComponent<Animation> ().IsPlaying ("close"));
		Assert.True (playing (gd.closeSound));
	}

	[Fact]
	public void locked_door_without_its_key_plays_locked_sound () {
		GameObject p = player ();
		global_player gp = p.AddComponent<global_player> ();
		gp.button = tex;
		global_key other = arena.make ("key", Vector3.zero).AddComponent<global_key> ();
		// The only key held belongs to a door 50 units away, so the near door must stay locked and
		// the key must stay in the list.
		other.keyForDoor = door (arena.make ("other", new Vector3 (50, 0, 0)));
		gp.keys = new List<global_key> { other };
		GameObject d = arena.box ("door", new Vector3 (0, 1.6f, 1.5f), Vector3.one * 0.5f, null, "global_door");
		global_door gd = door (d);
		gd.locked = true;
		key (KeyCode.E);
		Assert.True (gd.locked);
		Assert.True (playing (gd.lockedSound));
		Assert.Single (gp.keys);
	}

	[Fact]
	public void main_menu_sets_quality_sensivity_windows_and_fades_to_level () {
		// Set before the first frame so that the slider starts at the stored 0.7.
		PlayerPrefs.SetFloat ("sensivity", 0.7f);
		GameObject m = arena.make ("menu", Vector3.zero);
		map00_events e = m.AddComponent<map00_events> ();
		e.toggleLow = arena.make ("low", Vector3.zero).AddComponent<Toggle> ();
		e.toggleGood = arena.make ("good", Vector3.zero).AddComponent<Toggle> ();
		e.toggleBest = arena.make ("best", Vector3.zero).AddComponent<Toggle> ();
		e.slider = arena.make ("slider", Vector3.zero).AddComponent<Slider> ();
		// The test wires the slider to setSensivity itself; later slider changes reach PlayerPrefs
		// only through this listener.
		e.slider.onValueChanged.AddListener (e.setSensivity);
		AudioSource snd = source (arena.make ("snd", Vector3.zero));
		Engine.Frame ();
		Assert.Equal (0.7f, e.slider.value);
		// Each toggle goes from off to on, so its onValueChanged fires once; best, good and low
		// give quality levels 2, 1 and 0.
		e.toggleBest.isOn = true;
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		e.toggleGood.isOn = true;
		Assert.Equal (1, QualitySettings.GetQualityLevel ());
		e.toggleLow.isOn = true;
		Assert.Equal (0, QualitySettings.GetQualityLevel ());
		e.slider.value = 0.3f;
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("sensivity"));
		e.click ();
		Assert.True (snd.isPlaying);
		e.disableWnd (snd.gameObject);
		Assert.False (snd.gameObject.activeSelf);
		e.enableWnd (snd.gameObject);
		Assert.True (snd.gameObject.activeSelf);
		e.quit ();
		Assert.True (Engine.quit);
		e.setTexture (tex);
		e.setLevel ("map01");
		e.fadeLevel ();
		// After 100 frames no level is loaded and the fade texture is drawn at about half alpha;
		// after 201 more, the level named by setLevel is loaded.
		Engine.Frames (100);
		Assert.Null (Application.loadedLevelName);
		Assert.InRange (Engine.gui.Find (g => g.texture == tex).color.a, 0.49f, 0.51f);
		Engine.Frames (101);
		Assert.Equal ("map01", Application.loadedLevelName);
		// loadLevel loads at once, with no fade.
		e.loadLevel ("map02");
		Assert.Equal ("map02", Application.loadedLevelName);
	}

	[Fact]
	public void window_follows_mouse_between_start_and_stop_drag () {
		map00_wnd_drag drag = arena.make ("wnd", Vector3.zero).AddComponent<map00_wnd_drag> ();
		drag.trn = arena.make ("rect", Vector3.zero).AddComponent<RectTransform> ();
		drag.trn.position = new Vector3 (250, 180, 0);
		// Grabbing at (300,200) with the window at (250,180) keeps the offset (-50,-20), so with
		// the mouse at (400,300) the window goes to (350,280).
		Engine.MoveMouse (new Vector3 (300, 200, 0));
		drag.startDrag ();
		Engine.MoveMouse (new Vector3 (400, 300, 0));
		Engine.Frame ();
		Assert.Equal (new Vector3 (350, 280, 0), drag.trn.position);
		drag.stopDrag ();
		// After stopDrag, moving the mouse leaves the window where it was.
		Engine.MoveMouse (new Vector3 (0, 0, 0));
		Engine.Frame ();
		Assert.Equal (new Vector3 (350, 280, 0), drag.trn.position);
	}

	[Fact]
	public void loading_screen_loads_after_100_frames () {
		arena.make ("loading", Vector3.zero).AddComponent<map00_loading> ().map = "map1";
		// 100 frames leave the level unloaded, and the 101st loads map1.
		Engine.Frames (100);
		Assert.Null (Application.loadedLevelName);
		Engine.Frame ();
		Assert.Equal ("map1", Application.loadedLevelName);
	}

	[Fact]
	public void map01_door_loads_level_only_when_faced_within_reach () {
		arena.make ("player", Vector3.zero).AddComponent<map01_open_door> ().button = tex;
		// At z 2 the door box starts at 1.75 and E does nothing; moved to 0.8 it starts at 0.55,
		// and E loads map1.
		GameObject d = arena.box ("map01_door", new Vector3 (0, 0, 2), Vector3.one * 0.5f, null, "map01_door");
		key (KeyCode.E);
		Assert.Null (Application.loadedLevelName);
		d.transform.position = new Vector3 (0, 0, 0.8f);
		key (KeyCode.E);
		Assert.Equal ("map1", Application.loadedLevelName);
	}

	[Fact]
	public void boat_slides_until_trigger_then_player_takes_over () {
		GameObject boat = arena.box ("boat", new Vector3 (0, 3, 0), Vector3.one, null);
		map01_boat_smooth_move bm = boat.AddComponent<map01_boat_smooth_move> ();
		// The boat drops 0.1 a frame, so y 3 becomes 2.5 after 5 frames.
		bm.moveSpeed = 0.1f;
		AudioSource s = source (boat);
		s.Play ();
		// The trigger spans y -0.5 to 0.5 and the boat's bottom starts at 2.5, so the strict
		// overlap test is met only after more than 20 frames; 25 are run in all.
		arena.box ("stop", Vector3.zero, Vector3.one, null).GetComponent<BoxCollider> ().isTrigger = true;
		bm.oldPlayer = arena.make ("old", new Vector3 (1, 2, 3));
		// This is a unit quaternion (0.36 + 0.64 = 1), and the new player must end up with the
		// same y of 0.6.
		bm.oldPlayer.transform.rotation = new Quaternion (0, 0.6f, 0, 0.8f);
		bm.player = arena.make ("new", Vector3.zero);
		bm.player.SetActive (false);
		Engine.Frames (5);
		Assert.Equal (2.5f, boat.transform.position.y, 3);
		Engine.Frames (20);
		Assert.False (bm.move);
		Assert.False (s.isPlaying);
		Assert.True (bm.oldPlayer == null);
		Assert.True (bm.player.activeSelf);
		Assert.Equal (new Vector3 (1, 2, 3), bm.player.transform.position);
		Assert.Equal (0.6f, bm.player.transform.rotation.y);
	}

	[Fact]
	public void bathysphere_closes_then_plays_its_dive () {
		GameObject p = arena.make ("Player", Vector3.zero, null, "Player");
		FirstPersonController fpc = p.AddComponent<FirstPersonController> ();
		fpc.m_JumpSound = arena.sound ("jump");
		Material glow = new Material ();
		p.AddComponent<material_animator> ().materials = new [] { glow };
		map01_batisphere_close bc = p.AddComponent<map01_batisphere_close> ();
		bc.button = tex;
		bc.material = glow;
		GameObject sw = lever ("map01_bs_switcher");
		bc.water = arena.make ("water", Vector3.zero);
		bc.bs = arena.make ("bs", new Vector3 (0, 0, 5));
		anim (bc.bs, "close");
		AudioSource s = source (bc.bs);
		map01_batisphere b = bc.bs.AddComponent<map01_batisphere> ();
		b.bubbles = arena.make ("bubbles", Vector3.zero);
		b.bubbles2 = arena.make ("bubbles2", Vector3.zero);
		b.bubbles.SetActive (false);
		b.bs_move = arena.sound ("move", 9);
		b.bs_stop = arena.sound ("stop", 9);
		b.musicPlayer = source (arena.make ("music", Vector3.zero));
		b.black = tex;
		// The dive clip fires its events at 0, 0.1, 0.5, 0.6 and 1 second of its 1-second length.
		// The checks after 36, 25 and 20 more frames look for their effects in order: bubbles and
		// move sound, then stop sound and black, then the load.
		AnimationClip dive = new AnimationClip { length = 1 };
		string[] events = { "enableBubbles", "playSound", "stop", "fadeIn", "nextLevel" };
		float[] times = { 0, 0.1f, 0.5f, 0.6f, 1 };
		for (int i = 0; i < 5; i++) dive.AddEvent (new AnimationEvent { time = times[i], functionName = events[i] });
		bc.bs.AddComponent<Animator> ().AddState ("playState", dive);
		// One E at the lever closes the sphere and strips the player's movement, jump sound and
		// glow in the same frame.
		key (KeyCode.E);
		Assert.True (bc.bs.GetComponent<Animation> ().IsPlaying ("close"));
		Assert.True (s.isPlaying);
		Assert.Null (sw.GetComponent<BoxCollider> ());
		Assert.True (bc.water == null);
		Assert.Null (fpc.m_JumpSound);
		Assert.Equal (Color.black, glow.GetColor ("_EmissionColor"));
		Assert.Null (p.GetComponent<material_animator> ());
		Assert.Equal (0, fpc.m_WalkSpeed);
		Engine.Frames (36);
		Assert.Equal (10, fpc.m_RunSpeed);
		Assert.True (b.bubbles.activeSelf);
		Assert.True (s.clip == b.bs_move && s.loop && s.volume == 0.5f);
		Assert.True (b.musicPlayer.isPlaying);
		Engine.Frames (25);
		Assert.True (s.clip == b.bs_stop && !s.loop && s.volume == 1);
		Assert.True (drawn (tex));
		Engine.Frames (20);
		Assert.Equal ("Map1_loading", Application.loadedLevelName);
	}

	[Fact]
	public void map02_level_lever_unlocks_door_and_spins_generators_once () {
		GameObject p = arena.make ("Player", Vector3.zero, null, "Player");
		map02_lvl_switcher ls = p.AddComponent<map02_lvl_switcher> ();
		ls.button = tex;
		ls.material = new Material ();
		p.AddComponent<material_animator> ().materials = new [] { ls.material };
		GameObject lv = lever ("map02_lvl_switcher");
		anim (lv, "switch");
		source (lv);
		ls.door = arena.make ("door", new Vector3 (0, 0, 50));
		global_door gd = ls.door.AddComponent<global_door> ();
		gd.locked = true;
		GameObject gen = arena.make ("gen", Vector3.zero, null, "map02_generator");
		anim (gen, "spin");
		ls.genSound = source (arena.make ("gen_sound", Vector3.zero));
		Engine.Frame ();
		Assert.True (drawn (tex));
		key (KeyCode.E);
		Assert.True (lv.GetComponent<Animation> ().IsPlaying ("switch"));
		Assert.True (lv.GetComponent<AudioSource> ().isPlaying);
		Assert.False (gd.locked);
		Assert.True (gen.GetComponent<Animation> ().IsPlaying ("spin"));
		Assert.True (ls.genSound.isPlaying);
		Assert.Null (p.GetComponent<material_animator> ().materials[0]);
		Assert.Equal (Color.black, ls.material.GetColor ("_EmissionColor"));
		// Relocking and pressing again shows that the lever acts only once: the door stays locked
		// and no prompt is drawn.
		gd.locked = true;
		key (KeyCode.E);
		Assert.True (gd.locked);
		Assert.False (drawn (tex));
	}

	[Fact]
	public void map02_lift_lever_closes_lift_and_fades_to_loading () {
		GameObject p = arena.make ("player", Vector3.zero);
		p.AddComponent<material_animator> ().materials = new [] { new Material () };
		map02_lift_switcher ls = p.AddComponent<map02_lift_switcher> ();
		ls.button = tex;
		ls.black = tex;
		ls.material = p.GetComponent<material_animator> ().materials[0];
		lever ("map02_lift_switcher");
		ls.lift = arena.make ("lift", Vector3.zero);
		anim (ls.lift, "close");
		AudioSource s = source (ls.lift);
		key (KeyCode.E);
		Assert.True (ls.lift.GetComponent<Animation> ().IsPlaying ("close"));
		Assert.True (s.isPlaying);
		Assert.Equal (Color.black, ls.material.GetColor ("_EmissionColor"));
		Assert.True (ls.fade);
		// 200 frames after the press no level is loaded; 52 more load Map2_loading.
		Engine.Frames (200);
		Assert.Null (Application.loadedLevelName);
		Engine.Frames (52);
		Assert.Equal ("Map2_loading", Application.loadedLevelName);
	}

	[Fact]
	public void map03_lift_opens_at_start () {
		GameObject lift = arena.make ("lift", Vector3.zero);
		anim (lift, "open");
		lift.AddComponent<map03_lift> ();
		Engine.Frame ();
		Assert.True (lift.GetComponent<Animation> ().IsPlaying ("open"));
	}

	[Fact]
	public void map03_door_saves_pistol_and_loads_level () {
		arena a = ready ();
		map03_lvl_door ld = a.player.AddComponent<map03_lvl_door> ();
		ld.doorTag = "lvl_door";
		ld.button = tex;
		// A separate 1 by 1 fade texture, so the alpha check below finds the fade record and not
		// the prompt.
		ld.black = new Texture2D (1, 1);
		arena.box ("lvl_door", new Vector3 (0, 1.6f, 1.5f), Vector3.one * 0.5f, null, "lvl_door");
		a.wc.weapons[0].clipSize = 5;
		a.wc.weapons[0].clips = 20;
		Engine.Frame ();
		Assert.True (drawn (tex));
		key (KeyCode.E);
		Engine.Frames (100);
		// Alpha 0.4 after 100 frames fits a fade of 0.004 a frame; the level loads and the
		// pistol's clip size and clips are saved within the next 152 frames.
		Assert.InRange (Engine.gui.Find (g => g.texture == ld.black).color.a, 0.399f, 0.401f);
		Engine.Frames (152);
		Assert.Equal (5, PlayerPrefs.GetInt ("pistol_clipsize"));
		Assert.Equal (20, PlayerPrefs.GetInt ("pistol_clips"));
		Assert.Equal ("map3_loading", Application.loadedLevelName);
	}

	[Fact]
	public void material_glows_in_ping_pong () {
		Material m = new Material ();
		// The null entry must be passed over, and after 60 frames the red channel of the emission
		// colour is 0.2.
		arena.make ("glow", Vector3.zero).AddComponent<material_animator> ().materials = new [] { m, null };
		Engine.Frames (60);
		Assert.InRange (m.GetColor ("_EmissionColor").r, 0.199f, 0.201f);
	}

	[Fact]
	public void double_side_adds_mirrored_twins () {
		Mesh mesh = new Mesh ();
		mesh.vertices = new [] { Vector3.zero, Vector3.right, Vector3.up };
		mesh.uv = new Vector2[3];
		mesh.normals = new [] { Vector3.forward, Vector3.forward, Vector3.forward };
		mesh.triangles = new [] { 0, 1, 2 };
		MeshFilter[] filters = new MeshFilter[2];
		for (int i = 0; i < 2; i++) {
			filters[i] = arena.make ("mesh", Vector3.zero).AddComponent<MeshFilter> ();
			// Both filters get the same mesh. Each filter's first read of mesh makes it its own
			// copy, so the shared mesh keeps its 3 vertices.
			filters[i].mesh = mesh;
			filters[i].gameObject.AddComponent<double_side> ();
		}
		Engine.Frame ();
		Assert.Equal (3, mesh.vertices.Length);
		foreach (MeshFilter f in filters) {
			// The twin triangle uses new vertices 3 to 5 with 5 before 4, so its winding is
			// reversed. Vertex 4 copies vertex 1, and the twin normals point the other way (z -1).
			Assert.Equal (new [] { 0, 1, 2, 3, 5, 4 }, f.mesh.triangles);
			Assert.Equal (f.mesh.vertices[1], f.mesh.vertices[4]);
			Assert.Equal (-1, f.mesh.normals[3].z);
		}
	}
}
