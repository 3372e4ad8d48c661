// The start's scenes, built in code as the engine would load them: each object with its components, field
// values and prefabs (inactive objects that Instantiate copies). Art is a blank placeholder: a renderer
// with a plain coloured material, a text, a named sound.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Components run from 0 to 1 with alpha 1, so every placeholder starts opaque.
	/// </summary>
	static readonly Color Black = new Color(0, 0, 0, 1), Rock = new Color(0.5f, 0.4f, 0.3f, 1), Red = new Color(0.8f, 0.1f, 0.1f, 1);
	static readonly Color Green = new Color(0.3f, 0.7f, 0.3f, 1), Gold = new Color(1, 0.8f, 0.2f, 1);

	/// <summary>Registers the scenes for Application.LoadLevel, on a 1280 x 720 screen.</summary>
	public static void Register () {
		// Camera.ScreenPointToRay divides by these, so click coordinates are pixels of a 1280 x
		// 720 screen.
		Screen.width = 1280;
		Screen.height = 720;
		Loop.scenes["splash"] = Splash;
		Loop.scenes["mainMenu"] = MainMenu;
		// The key is the exact name the level is loaded by.
		Loop.scenes["HauntedMineAdventure.1.0"] = Level;
		Loop.scenes["tutorial"] = Tutorial;
	}

	static void Splash () {
		// With identity rotation the camera looks along +z, so objects at z 0 lie 10 units ahead
		// of it.
		MainCamera(null, 0, 0, -10);
		// The script's fields are plain public fields, set right after AddComponent as a saved
		// scene would fill them.
		var s = Obj("splash", null, 0, 0, 0).AddComponent<splash>();
		s.GOQuadBlack = Shape("GOQuadBlack", null, 0, 0, -5, Black);
		s.PleaseWaitLoading = Text("PleaseWaitLoading", 0, -3, 0, "Please wait, loading...");
		s.earth = Shape("earth", null, 0.1f, -14.5f, 0, new Color(0.2f, 0.4f, 1, 1));
	}

	static void MainMenu () {
		MainCamera(null, 0, 0, 0);
		var m = Obj("mainMenu", null, 0, 0, 0).AddComponent<mainMenu>();
		m.gameObject.AddComponent<AudioSource>().clip = Clip("menuSound");
		m.BannerPlay = Text("BannerPlay", 0, 0, 10, "Play");
		// The box is 4 x 1.5 x 0.2 around (0, 0, 10); a ray from the camera at the origin through
		// the screen centre (640, 360) has direction (0, 0, 1) and enters it at z 9.9.
		m.BannerPlay.tag = "Play";
		m.BannerPlay.AddComponent<Collider>().size = new Vector3(4, 1.5f, 0.2f);
		m.BannerHint = Text("BannerHint", 0, 2, 10, "Tap to jump over the monsters");
		m.BannerAchievements = Text("BannerAchievements", -4, -3, 10, "Achievements");
		m.BannerLeaderboards = Text("BannerLeaderboards", 4, -3, 10, "Leaderboards");
		m.BannerPleaseWaitLoading = Text("BannerPleaseWaitLoading", 0, -1.5f, 10, "Please wait, loading...");
		Obj("myPrefabNewAdmob", null, 0, 0, 0).AddComponent<adInterstitial>();
	}

	static void Level () {
		var kart = Obj("Kart", null, 0, 0, 0);
		// The rider and, below, the main camera are children of Kart, so they move with it; the
		// camera sits 2.5 above and 3 behind.
		var rider = Obj("Player", kart.transform, 0, 0, 0);
		var p = rider.AddComponent<player>();
		Rider(rider, p);
		// Gives every public GUIStyle field of player a new GUIStyle, so none of them is left
		// null.
		foreach (var f in typeof(player).GetFields()) if (f.FieldType == typeof(GUIStyle)) f.SetValue(p, new GUIStyle());
		MainCamera(kart.transform, 0, 2.5f, -3);

		var g = Obj("Rails", null, 0, 0, 0).AddComponent<genRails>();
		Track(g, kart);
		g.elapsedRefRef = 0.1;
		g.speedMax = 0.15;
		var music = g.gameObject.AddComponent<AudioSource>();
		music.clip = Clip("music");
		// The stub's Play only records the clip, so show lists "sound music" on Rails from the
		// first frame.
		music.Play();
		g.listMonstersPrefabs = new GameObject[6];
		// One size-1 prefab per monsterType value 0 to 5, each named by the enum's ToString.
		for (int i = 0; i < 6; i++) g.listMonstersPrefabs[i] = Monster(((monsterType)i).ToString(), (monsterType)i, 1);
		// Bosses are size 2: a 2 x 3 x 2 trigger box and a bonus of 400.
		g.listBossPrefabs = new GameObject[] { Monster("Ghastly", monsterType.Ghost, 2), Monster("GhastlyKing", monsterType.Mummy, 2) };
		// Boss prefabs, slots, distances and rail counts all have length 2 and match by index.
		g.listBossToGenerate = new GameObject[2];
		g.listBossDistToGenerate = new float[] { 150, 400 };
		g.listBossNbRailsDuration = new int[] { 3, 3 };
		g.BannerPrefab = Prefab("Banner");
		// myText points at the TextMesh on the same prefab; Instantiate remaps such fields, so
		// each clone's myText is the clone's own TextMesh.
		g.BannerPrefab.AddComponent<myBanner>().myText = g.BannerPrefab.AddComponent<TextMesh>();

		var growls = Obj("Growls", null, 0, 0, 0);
		growls.AddComponent<AudioSource>();
		growls.AddComponent<monsterGrowls>().monstersGrowls = new AudioClip[] { Clip("growl1"), Clip("growl2"), Clip("growl3") };
		var follower = Obj("Camera2", null, 0, 6, -8);
		follower.AddComponent<Camera>();
		// Not tagged MainCamera, so Camera.main never returns this camera.
		follower.AddComponent<testCamera>().target = kart;
		var tunnel = Obj("Tunnel", null, 0, 0, 28).AddComponent<myTunnelScript>();
		// The tunnel runs from z 28 to its target at z 48, 20 units long.
		tunnel.target = Obj("TunnelEnd", null, 0, 0, 48).transform;
		tunnel.material = new Material { name = "tunnelRock" };
		tunnel.material.SetTexture("_BumpMap", new Texture2D(1, 1) { name = "tunnelBump" });
		tunnel.resolution = 1;
		tunnel.radialSegments = 8;
		Shape("Lantern", null, 2, 3, 30, Gold).AddComponent<myAttenuation>();
		Shape("Bonus", null, 0, 1.5f, 40, Gold).AddComponent<rotateBonus>();
		Obj("myPrefabNewAdmob", null, 0, 0, 0).AddComponent<adInterstitial>();
	}

	static void Tutorial () {
		var kart = Obj("Kart", null, 0, 0, 0);
		var rider = Obj("Player", kart.transform, 0, 0, 0);
		// playerTuto receives the same fields as player through Rider.
		Rider(rider, rider.AddComponent<playerTuto>());
		MainCamera(kart.transform, 0, 2.5f, -3);
		// Track takes dynamic, so the unrelated genRails and genRailsTuto share one setup; a field
		// one of them lacks fails only at run time with a binder exception.
		Track(Obj("RailsTuto", null, 0, 0, 0).AddComponent<genRailsTuto>(), kart);
		// Monsters wait at z 48 and z 64, with idRail 8 and 0.
		Spot("MonsterSpot1", 48, monsterTypeTuto.Orc, 8);
		Spot("MonsterSpot2", 64, monsterTypeTuto.Zombie, 0);
	}

	/// <summary>The fields that genRails and genRailsTuto share: a rail takes about a second.</summary>
	static void Track (dynamic g, GameObject kart) {
		// The tracking object is KartBehind, a plain shape at the origin.
		g.Kart = kart;
		g.KartBehind = Shape("KartBehind", null, 0, 0, 0, Rock);
		g.nbRails = 20;
		g.idStart = 6;
		g.elapsedRef = 0.25;
		// Six rail prefabs: straight, boss (red), right and left by 30 degrees of yaw, up and down
		// by 15 degrees of pitch.
		g.listRailsPrefabs = new GameObject[] { Rail("RailStraight", 0, 0), Rail("RailBoss", 0, 0), Rail("RailRight", 30, 0), Rail("RailLeft", -30, 0), Rail("RailUp", 0, -15), Rail("RailDown", 0, 15) };
	}

	/// <summary>The fields that player and playerTuto share.</summary>
	static void Rider (GameObject o, dynamic p) {
		// Like Track, p is dynamic, so this serves both player and playerTuto.
		o.tag = "Player";
		o.AddComponent<Collider>();
		o.AddComponent<AudioSource>();
		p.playerAnimCtrl = o.AddComponent<Animator>();
		p.soundSlap = Clip("slap");
		p.soundGrowl = Clip("growl");
		p.soundMagic = Clip("magic");
		p.soundJump = Clip("jump");
		Shape("Body", o.transform, 0, 0, 0, Rock);
		// headHat and headNoHat share the position (0, 1, 0) and both start active.
		p.headHat = Shape("headHat", o.transform, 0, 1, 0, Black);
		p.headNoHat = Shape("headNoHat", o.transform, 0, 1, 0, Gold);
		p.whereParticleHit = Obj("whereParticleHit", o.transform, 0, 1, 1).transform;
		// The particle systems live on inactive prefabs, so they never show until copied.
		p.particleSysDown = Prefab("particleDown").AddComponent<ParticleSystem>();
		p.particleSysHit = Prefab("particleHit").AddComponent<ParticleSystem>();
		p.particleSysYes = Prefab("particleYes").AddComponent<ParticleSystem>();
		p.jumpAltitudeMax = 5f;
		p.jumpAltitudeDurationRef = 0.4f;
		p.jumpAltitudeDurationRefMin = 0.6f;
		p.fovMin = 60f;
		p.fovMax = 80f;
		p.bDoubleBoundAllowed = true;
		p.nbSecBe4GameOver = 3f;
	}

	/// <summary>A rail 4 long that turns by yaw or pitch degrees: Ct1, Ct2 and End on its arc.</summary>
	static GameObject Rail (string name, float yaw, float pitch) {
		// Example, yaw 30: angle = 0.5236 rad and radius = 4 / 0.5236 = 7.64; End is at (7.64 * (1
		// - cos 30), 0, 7.64 * sin 30) = (1.02, 0, 3.82), an arc of length 4 turned 30 degrees.
		var o = Prefab(name);
		var r = o.AddComponent<rail>();
		// Positive yaw turns right; negative pitch tilts up, which matches side = (0, 1, 0) below.
		r.bRight = yaw > 0;
		r.bLeft = yaw < 0;
		r.bUp = pitch < 0;
		r.bDown = pitch > 0;
		// The field points at the prefab itself; Instantiate remaps it to the copy.
		o.AddComponent<railTransparency>().parentGetParam = o;
		// The track shape is centred at z 2, halfway along a straight rail.
		Shape("Track", o.transform, 0, 0, 2, name == "RailBoss" ? Red : Rock);
		// The floor of 1e-4 keeps a straight rail from dividing by zero: radius 40000 puts Ct1,
		// Ct2 and End on the z axis at 1.33, 2.67 and 4.
		double angle = Math.Max((Math.Abs(yaw) + Math.Abs(pitch)) * Math.PI / 180, 1e-4), radius = 4 / angle;
		// For a straight rail Math.Sign(0) is 0, so side is zero and there is no sideways offset.
		var side = yaw != 0 ? new Vector3(Math.Sign(yaw), 0, 0) : new Vector3(0, -Math.Sign(pitch), 0);
		string[] points = { "Ct1", "Ct2", "End" };
		for (int i = 1; i <= 3; i++) {
			double a = angle * i / 3;
			var point = Obj(points[i - 1], o.transform, 0, 0, 0).transform;
			point.localPosition = side * (float)(radius * (1 - Math.Cos(a))) + new Vector3(0, 0, (float)(radius * Math.Sin(a)));
			// The points turn by a third of the rail's angle each: 10, 20 and 30 degrees for
			// RailRight.
			point.localRotation = Quaternion.Euler(pitch * i / 3, yaw * i / 3, 0);
		}
		return o;
	}

	static GameObject Monster (string name, monsterType type, float size) {
		var o = Creature(Prefab(name), size);
		var life = o.AddComponent<monsterLife>();
		life.type = type;
		// 200 for ordinary monsters, 400 for the size-2 bosses.
		life.bonusTrouilleValue = 200 * size;
		return o;
	}

	/// <summary>A tutorial monster under an object on the track ahead of the kart.</summary>
	static void Spot (string name, float z, monsterTypeTuto type, int idRail) {
		// Spot object at z on the track, with the monster, named after its type, at its local
		// origin.
		var life = Creature(Obj(type.ToString(), Obj(name, null, 0, 0, z).transform, 0, 0, 0), 1).AddComponent<monsterLifeTuto>();
		life.type = type;
		life.idRail = idRail;
		life.bonusTrouilleValue = 200;
	}

	static GameObject Creature (GameObject o, float size) {
		o.AddComponent<Animation>();
		var box = o.AddComponent<Collider>();
		// A trigger box of size x 1.5 size x size, so 1 x 1.5 x 1 for ordinary monsters.
		box.isTrigger = true;
		box.size = new Vector3(size, 1.5f * size, size);
		Shape("Body", o.transform, 0, 0, 0, Green);
		return o;
	}

	static GameObject MainCamera (Transform parent, float x, float y, float z) {
		var cam = Obj("Main Camera", parent, x, y, z);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Two units ahead along the camera's own +z.
		Obj("InFrontOfCamera", cam.transform, 0, 0, 2);
		return cam;
	}

	static GameObject Obj (string name, Transform parent, float x, float y, float z) {
		var o = new GameObject(name);
		// The parent is set before localPosition: the parent setter keeps the world position, so
		// the reverse order would turn (x, y, z) into a world position instead of an offset from
		// the parent.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Shape (string name, Transform parent, float x, float y, float z, Color color) {
		var o = Obj(name, parent, x, y, z);
		// Each shape gets its own material, named after the object.
		o.AddComponent<Renderer>().sharedMaterial = new Material { name = name, color = color };
		return o;
	}

	static GameObject Text (string name, float x, float y, float z, string text) {
		var o = Obj(name, null, x, y, z);
		o.AddComponent<TextMesh>().text = text;
		return o;
	}

	static GameObject Prefab (string name) {
		var o = new GameObject(name);
		// The constructor still puts it in Loop.objects, but as inactive it is never shown or
		// found by GameObject.Find; Instantiate makes its copies active.
		o.SetActive(false);
		return o;
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
}
