// The scenes, built in code as the Unity editor would lay them out: GameObjects, their components and
// the fields set in the inspector. Prefabs are children of an inactive "Prefabs" object, as assets
// outside the scene; art and sounds are blank and named after their field.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Application.LoadLevel passes its name to Host.LoadLevel, so a scene can be reached only
		// under a name registered here; each LevelMenu entry below names Game.
		Host.Register("Menu", Menu);
		Host.Register("LevelMenu", LevelMenuScene);
		Host.Register("About", About);
		Host.Register("ShowAd", ShowAd);
		Host.Register("Game", Game);
	}

	/// <summary>
	/// The tag is set as the object is made, and objects start active, so callers that need a
	/// hidden object, such as the guns and the enemy's parts, call SetActive(false) afterwards.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	static Texture2D Tex(string name) => new Texture2D { name = name };

	static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };

	/// <summary>A skin whose custom styles are named after their index.</summary>
	static GUISkin Skin() => new GUISkin { customStyles = Enumerable.Range(0, 30).Select(i => new GUIStyle("style" + i)).ToArray() };

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Audio(GameObject g, string clip, bool playOnAwake = false)
	{
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		source.playOnAwake = playOnAwake;
		return source;
	}

	/// <summary>
	/// Each pair sets how long Play of that name keeps isPlaying true; a name left out runs the
	/// Animation's defaultLength of 0.5.
	/// </summary>
	static Animation Anim(GameObject g, params (string name, float length)[] clips)
	{
		Animation animation = g.AddComponent<Animation>();
		foreach (var clip in clips) animation.lengths[clip.name] = clip.length;
		return animation;
	}

	static AndroidPlugin Plugin() => Obj("AndroidPlugin", Vector3.zero).AddComponent<AndroidPlugin>();

	public static void Menu()
	{
		GameObject target = Obj("Target", Vector3.zero);
		GameObject music = Obj("MenuMusic", Vector3.zero);
		Audio(music, "menuMusic", true);
		AndroidPlugin plugin = Plugin();
		GameObject cam = Obj("Main Camera", new Vector3(0, 4, -12), tag: "MainCamera");
		cam.AddComponent<Camera>();
		menu m = cam.AddComponent<menu>();
		m.mySkin = Skin();
		m.MenuAudio = music;
		m.androidPlugin = plugin;
		cam.AddComponent<MenuHandler>().cameraObj = cam;
		cam.AddComponent<SmoothLookAt>().target = target.transform;
		MoveCameraMenu levels = cam.AddComponent<MoveCameraMenu>();
		levels.enabled = false;
		levels.menuAudio = music;
		levels.skins = Skin();
		levels.LevelLocked = Tex("LevelLocked");
		// Reflection fills every public field whose name starts with Game with a blank texture of
		// that name, so a new field of that kind needs no change here; a field of another type
		// would make SetValue throw.
		foreach (var field in typeof(MoveCameraMenu).GetFields().Where(f => f.Name.StartsWith("Game")))
			field.SetValue(levels, Tex(field.Name));
	}

	public static void LevelMenuScene()
	{
		GameObject g = Obj("LevelMenu", Vector3.zero);
		Audio(g, "click");
		LevelMenu levelMenu = g.AddComponent<LevelMenu>();
		levelMenu.androidPlugin = Plugin();
		levelMenu.skins = Skin();
		levelMenu.showLatestLavel = true;
		foreach (var field in typeof(LevelMenu).GetFields().Where(f => f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)))
			field.SetValue(levelMenu, Tex(field.Name));
		// There are eleven entries, numbered from 1 so that the names match the level: entry 3
		// gets levelTexture3, levelBackground3, PlayBackground3 and Mission 3.
		for (int i = 1; i <= 11; i++)
			levelMenu.levels.Add(new LevelMenu.Levels
			{
				sceneNameToLoad = "Game",
				levelTexture = Tex("levelTexture" + i),
				levelBackground = Tex("levelBackground" + i),
				PlayBackground = Tex("PlayBackground" + i),
				missionObjective = "Mission " + i,
			});
	}

	public static void About()
	{
		GameObject g = Obj("AboutScreen", Vector3.zero);
		Audio(g, "click");
		AboutScreen about = g.AddComponent<AboutScreen>();
		about.texBg = Tex("texBg");
		about.mySkin = Skin();
	}

	public static void ShowAd() => Obj("ShowAd", Vector3.zero).AddComponent<showAd>();

	/// <summary>
	/// This eye point sits two units above the origin; the camera, spawn and fire points, way
	/// points, tank points and generator are all placed from it.
	/// </summary>
	static readonly Vector3 eye = new Vector3(0, 2, 0);

	/// <summary>The level direction at a yaw in degrees (0 is +Z, the camera's start).</summary>
	static Vector3 Dir(float yaw) => Quaternion.Euler(0, yaw, 0) * Vector3.forward;

	/// <summary>Checkpoint k faces 30k degrees: its eight spawn points stand in a line along it.</summary>
	public static float CheckpointYaw(int k) => 30 * k;

	public static void Game()
	{
		GameObject prefabs = Obj("Prefabs", new Vector3(0, -100, 0));
		prefabs.SetActive(false);
		GameObject Prefab(string name, string tag = "Untagged", bool active = true)
		{
			GameObject p = Obj(name, Vector3.zero, prefabs.transform, tag);
			p.SetActive(active);
			return p;
		}
		GameObject Effect(string name, float time = 2)
		{
			GameObject p = Prefab(name);
			p.AddComponent<DestroyAfterTime>().time = time;
			return p;
		}

		// The player: the Main Camera, with a box tagged Player around it.
		GameObject cam = Obj("Main Camera", eye, tag: "MainCamera");
		// ViewportPointToRay uses this 40-degree view: tan 20° ≈ 0.364 and the aspect 1280/720 ≈
		// 1.78, so viewport point (1, 1) gives the local direction (0.647, 0.364, 1).
		cam.AddComponent<Camera>().fieldOfView = 40;
		cam.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		cam.AddComponent<AudioSource>();
		PlayerRotation player = cam.AddComponent<PlayerRotation>();
		PlayerProperties properties = cam.AddComponent<PlayerProperties>();
		cam.AddComponent<MouseLock>().SPlayerRotation = player;
		waypoint way = cam.AddComponent<waypoint>();
		Anim(cam, Enumerable.Range(1, 10).Select(i => ("Waypoint" + i, 2f)).ToArray());
		cam.AddComponent<ImageEffectBase>().shader = new Shader { name = "ImageEffectShader" };
		Box(Obj("Player", eye, cam.transform, "Player"), new Vector3(3, 3, 3));
		GameObject spawn = Obj("PlayerSpawn", eye);
		GameObject firePos = Obj("EnemyFirePos", eye);

		// The guns, all hidden until PlayerProperties shows the saved one.
		GameObject Gun(string name, params (string, float)[] clips)
		{
			GameObject gun = Obj(name, eye + new Vector3(0.3f, -0.3f, 0.5f), cam.transform);
			Anim(gun, clips);
			gun.SetActive(false);
			return gun;
		}
		properties.SPlayerRotation = player;
		properties.GunTT = Gun("GunTT", ("TTFire", 0.3f), ("TTReload", 1f));
		properties.GunMachine = Gun("GunMachine", ("Fire", 0.3f), ("Reload", 2f));
		properties.RL = Gun("RL");
		GameObject rocket = Obj("Rocket", eye + new Vector3(0.3f, -0.2f, 1), properties.RL.transform);
		rocket.AddComponent<Rigidbody>();

		player.SPlayerProperties = properties;
		player.character = cam.GetComponent<CharacterController>();
		player.guiSkin = Skin();
		player.snipper = Tex("snipper");
		player.cameraPos = spawn;
		player.enemyFirePos = firePos;
		player.rlRocket = rocket;
		player.prefebRLPartical = Obj("RLPartical", eye, properties.RL.transform);
		player.gunFireFlamePos = Obj("GunFireFlamePos", eye + new Vector3(0.3f, -0.2f, 1.2f), properties.GunMachine.transform);
		player.gunFireFlame = Effect("GunFireFlame");
		player.prefebFireEffect = Effect("FireEffect");
		player.prefebMetal = Effect("MetalEffect");
		player.prefebWood = Effect("WoodEffect");
		player.prefebTerrain = Effect("TerrainEffect");
		player.prefabExplosion = Effect("Explosion", 3);
		player.enemyRegdollPrefab = Effect("EnemyRagdoll");
		// Every AudioClip field of PlayerRotation gets a one-second clip named after the field, so
		// its sound shows in the log as sound followed by that name.
		foreach (var field in typeof(PlayerRotation).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(player, Clip(field.Name));

		way.SPlayerRotation = player;
		way.guiSkin = Skin();
		// These are ten points 20 units from the eye, the k-th at yaw 30k; k = 3 gives yaw 90 and
		// Dir = (1, 0, 0), so that point is (20, 2, 0).
		way.wayPointRotation = Enumerable.Range(1, 10).Select(k => eye + Dir(CheckpointYaw(k)) * 20).ToArray();

		// The enemies: eleven checkpoints of eight spawn points, in a line from 20 to 34 units away.
		GameObject enemy = Prefab("Enemy", "Enemy1", false);
		Box(enemy, new Vector3(2, 4, 2));
		Anim(enemy, ("Fire", 0.5f), ("FireSitting", 1f), ("StandingGetHit", 0.3f));
		Obj("Sparks", Vector3.zero, enemy.transform).SetActive(false);
		Obj("Flame", new Vector3(0, 1.5f, 0), enemy.transform).SetActive(false);
		GameObject enemyAudio = Obj("EnemyAudio", Vector3.zero, enemy.transform);
		Audio(enemyAudio, "enemyFire");
		enemyAudio.SetActive(false);
		GameObject spark = Prefab("Sparks");
		spark.AddComponent<Rigidbody>();

		GameObject ai = Obj("CharacterEnemyAI", Vector3.zero);
		CharacterEnemyAI enemyAI = ai.AddComponent<CharacterEnemyAI>();
		enemyAI.androidPlugin = Plugin();
		enemyAI.SPlayerRotation = player;
		enemyAI.playerObject = properties;
		enemyAI.SparkPrefab = spark;
		enemyAI.playerHitSound = Obj("PlayerHitSound", eye);
		Audio(enemyAI.playerHitSound, "playerHit", true);
		enemyAI.playerHitSound.SetActive(false);
		// The prefixes must match CharacterEnemyAI's field names letter for letter, forth
		// included: GetField gives null for a name it lacks, and SetValue on that null then
		// throws.
		string[] order = { "first", "second", "third", "forth", "fifth", "sixth", "seventh", "eighth", "ninth", "tenth", "eleventh" };
		for (int k = 0; k < order.Length; k++)
		{
			// Checkpoint k + 1 faces yaw 30k: checkpoint 1 faces +Z, and checkpoint 4 (k = 3)
			// faces +X.
			Vector3 dir = Dir(CheckpointYaw(k));
			GameObject[] points = Enumerable.Range(0, 8).Select(j =>
			{
				// Point j stands 20 + 2j units out at height 0.5, so j = 0 is at 20 and j = 7 at
				// 34; each is turned to face back toward the origin.
				GameObject point = Obj($"Checkpoint{k + 1}Point{j + 1}", new Vector3(0, 0.5f, 0) + dir * (20 + 2 * j));
				point.transform.rotation = Quaternion.LookRotation(-dir);
				return point;
			}).ToArray();
			typeof(CharacterEnemyAI).GetField(order[k] + "WaypointEnemyArray").SetValue(enemyAI, points);
			typeof(CharacterEnemyAI).GetField(order[k] + "WaypointEnemyPrefab").SetValue(enemyAI, Enumerable.Repeat(enemy, 8).ToArray());
		}

		// The mini tanks: one point beside the line of each checkpoint from the third on.
		GameObject bullet = Prefab("TankBullet");
		bullet.AddComponent<Rigidbody>();
		Box(bullet, new Vector3(0.5f, 0.5f, 0.5f));
		bullet.AddComponent<MIniTanksBulletCollision>().playerObject = properties;
		GameObject tank = Prefab("MiniTank", "MiniTank", false);
		Box(tank, new Vector3(3, 2, 4));
		Audio(tank, "tankEngine");
		MiniTankAI tankAI = tank.AddComponent<MiniTankAI>();
		tankAI.bullet = bullet.transform;
		tankAI.bulletPosition = Obj("BulletPosition", Vector3.zero, tank.transform).transform;
		tankAI.enemyAudio = Clip("tankFire");
		// Entries are checkpoint indexes k as in the loop above, so 2 is the third checkpoint; 7
		// appears twice, which puts MiniTankPoint7 and MiniTankPoint8 at one spot.
		int[] tankCheckpoint = { 2, 3, 4, 5, 6, 7, 7, 8, 9 };
		enemyAI.miniTankArray = tankCheckpoint.Select((k, m) =>
		{
			float yaw = CheckpointYaw(k);
			// Each point lies 20 units along the checkpoint's yaw and 4 to its right: for k = 2,
			// Dir(60) = (0.866, 0, 0.5) and Dir(150) = (0.5, 0, -0.866), giving (19.32, 2, 6.54).
			return Obj("MiniTankPoint" + (m + 1), eye + Dir(yaw) * 20 + Dir(yaw + 90) * 4);
		}).ToArray();
		enemyAI.miniTankPrefab = Enumerable.Repeat(tank, tankCheckpoint.Length).ToArray();

		// The helicopter: seven start points in the sky around the player.
		GameObject apache = Prefab("Apache", "Heli");
		Box(apache, new Vector3(4, 2, 6));
		Audio(apache, "heli", true);
		apache.AddComponent<EnemyBulletRotate>().speed = 1;
		HeliInstantiate heli = Obj("HeliInstantiate", Vector3.zero).AddComponent<HeliInstantiate>();
		heli.heli = apache.transform;
		// These are seven points 30 units out and 9 up, 50 degrees apart: i = 0 is at (0, 9, 30),
		// and i = 6, at yaw 300, is at (-25.98, 9, 15).
		heli.heliStartPosition = Enumerable.Range(0, 7).Select(i => Obj("HeliStart" + (i + 1), new Vector3(0, 9, 0) + Dir(i * 50) * 30).transform).ToArray();

		// The ground, with trees around the generator's point.
		Vector3 genPoint = eye + Dir(-45) * 22;
		// genPoint is eye + Dir(-45) × 22 = (-15.56, 2, 15.56); the terrain's corner sits at
		// (-200, 0, -200), so it spans -200 to 200 on x and z.
		GameObject ground = Obj("Terrain", new Vector3(-200, 0, -200), tag: "Terrain");
		Terrain terrain = ground.AddComponent<Terrain>();
		terrain.terrainData = new TerrainData { size = new Vector3(400, 50, 400) };
		// Tree positions are fractions of the terrain's 400-unit size, (x + 200) / 400, so the
		// tree one unit off genPoint on x and z lands at (0.4636, 0, 0.5414).
		terrain.terrainData.treeInstances = new[] { new Vector3(1, 0, 1), new Vector3(-2, 0, 3), new Vector3(3, 0, -2) }
			.Select(p => new TreeInstance { position = new Vector3((genPoint.x + p.x + 200) / 400, 0, (genPoint.z + p.z + 200) / 400) }).ToArray();
		BoxCollider groundBox = Box(ground, new Vector3(400, 1, 400));
		// With its centre at (200, -0.5, 200) in the terrain's own space, the box covers -200 to
		// 200 on x and z and -1 to 0 in height, with its top at ground level.
		groundBox.center = new Vector3(200, -0.5f, 200);

		// A health box and a container a short turn away from the first line of fire.
		Box(Obj("Health", eye + Dir(-15) * 10, tag: "Health"), new Vector3(2, 2, 2));
		// Health is 10 units out at yaw -15 and Container 12 units out at yaw 15, on either side
		// of checkpoint 1's line along +Z.
		Box(Obj("Container", eye + Dir(15) * 12, tag: "Container"), new Vector3(3, 3, 3));

		// The generators: one whose trigger holds the player's start (the last point, of vehicles),
		// and one that spawns crates behind the player without end.
		GameObject vehicle = Prefab("Vichel", "Vichel");
		Box(vehicle, new Vector3(2.5f, 3, 2.5f));
		GameObject generator = Obj("ObjectGenerator", eye);
		// The 6-unit trigger centred on the eye spans -3 to 3 on x and z and -1 to 5 in height, so
		// the start point is inside it.
		Box(generator, new Vector3(6, 6, 6), true);
		ObjectGenerator gen = generator.AddComponent<ObjectGenerator>();
		gen.audio = Audio(generator, "generate");
		gen.audioSound = gen.audio.clip;
		gen.genOnTrigger = true;
		gen.isLastGeneratingPoint = true;
		gen.enemyTag = "Vichel";
		gen.soundOnGameEnd = new[] { Clip("gameEnd", 5) };
		// There is one point, at genPoint with radii 2 and 4, and its only object is the vehicle
		// template, tagged Vichel to match enemyTag.
		gen.genratePoints = new[] { new ObjectGenerator.GenPoints { genPoint = Obj("GenPoint", genPoint).transform, objsToGen = new[] { vehicle }, genRadiusMin = 2, genRadiusMax = 4 } };
		ObjectGenerator crates = Obj("CrateGenerator", Vector3.zero).AddComponent<ObjectGenerator>();
		crates.genUnlimitedObjects = true;
		// The crate point is eye + Dir(180) × 30 = (0, 2, -30), opposite checkpoint 1's line, with
		// counts between 1 and 3.
		crates.genratePoints = new[] { new ObjectGenerator.GenPoints { genPoint = Obj("CratePoint", eye + Dir(180) * 30).transform, objsToGen = new[] { Prefab("Crate") }, totalObjsToGenMin = 1, totalObjsToGenMax = 3 } };
	}
}
