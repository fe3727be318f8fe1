// The game's three scenes as the Unity scenes hold them, built in code: the game's components on
// named objects with the values and references their scripts read, and the buttons wired to the
// scripts' handlers. A field that the scene points at a plain object gets a blank object of the
// field's name, shared by every script whose field has that name. All art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code and registers them, along with the per-character textures
/// and models, through Register. Build starts each scene with an empty name table and an empty list
/// of made scripts, creates a UIRoot, runs the scene's method, and then passes every made script to
/// Fill. Fill points each still-null public field at the blank object or asset named after that
/// field. Shared is the one name-to-object table for a build, so scripts whose fields share a name
/// get the same object. Wiring done in the scene methods stays as set, because Fill skips fields
/// that already hold a value. Pool prefabs and character models are passed to Engine.Asset as
/// builder delegates, and names listed in hidden start inactive.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The z step between two places in the queue. Slot adds one step per place, StageWidth is
	/// three of them (6.15138), and the uppercut trigger is one step deep.
	/// </summary>
	public const float QueueDistance = 2.05046f;
	/// <summary>
	/// 3 × 2.05046 = 6.15138. The ground and crossing triggers take 0.95 of it, about 5.8438.
	/// </summary>
	public const float StageWidth = 3 * QueueDistance;
	/// <summary>The space between two cards of the character list.</summary>
	public const float CardSpacing = 3f;
	/// <summary>
	/// PoolManager adds the prefabs in this order. Ground starts with 12 copies, Queue with 20 and
	/// each of the other ten with 2.
	/// </summary>
	static readonly string[] poolNames = { "Ground", "Queue", "Bone", "Trap", "Sewer", "Child", "Monkey", "Robbery", "Gangster", "Mafia", "Uppercut", "Samurai" };
	/// <summary>
	/// Shared creates an object inactive when its name appears here, but only the first time that
	/// name is made. Objects made directly with O ignore this list, and children of a hidden object
	/// such as hud are not active in the hierarchy.
	/// </summary>
	static readonly string[] hidden = { "gameOverPopup", "optionPopup", "htpPopup", "creditPopup", "pausePopup", "signInPopup", "signFailedPopup",
		"getCharacterPopup", "characterPopup", "showGatchaPopup", "getCharacter", "charPart", "reviveOfferPopup", "resumePopup", "ratePopup",
		"powerupPopup", "hud", "infoPanel", "topLabel", "warningRed", "freeCoinObject", "freeCoinTutObject", "gatchaPlay", "dogWhistleButton",
		"coinBarrier", "bubbleBarrier", "readyGoSprite", "handCursor", "tapLabel", "continueLabel", "leftMask", "rightMask", "fullMask", "adsButton",
		"coinSpriteText", "coinCamera", "fbCheck", "twCheck", "lightingPrefab", "selectButton", "trialSystemPopup" };

	/// <summary>
	/// Maps a name to its object for the scene being built. Build replaces it, so each scene load
	/// starts with no shared objects.
	/// </summary>
	static Dictionary<string, GameObject> shared;
	/// <summary>
	/// Every MonoBehaviour added through C or Fill, in the order it was added. Build fills each
	/// entry once, and the list can grow while it is being filled.
	/// </summary>
	static List<MonoBehaviour> made;
	/// <summary>
	/// The current build's UIRoot, which Shared uses as the parent when none is given.
	/// </summary>
	static GameObject ui;

	/// <summary>
	/// The character names in card order: "Poi" at index 0, then the store's general category item
	/// ids. A card's id is its index plus one.
	/// </summary>
	public static List<string> Characters()
	{
		var names = new List<string> { "Poi" };
		names.AddRange(QueueStoreAssets.GENERAL_CATEGORY.GoodItemIds);
		return names;
	}

	public static void Register()
	{
		// Each character gets a selection texture named after it and a model builder, both under
		// keys that end in its name.
		foreach (string name in Characters())
		{
			Resources.Register("SelectionTexture/" + name, new Texture { name = name });
			Resources.Register("CharObject/" + name, Engine.Asset(() => CharacterModel(name)));
		}
		// A "Normal" model is registered on top of the characters, so it has no card or cry clip.
		Resources.Register("CharObject/Normal", Engine.Asset(() => CharacterModel("Normal")));
		// The scene indices are the ones Host passes to Engine.Start, where 0 is the loading
		// scene.
		Engine.AddScene(0, "loading", () => Build(Loading));
		Engine.AddScene(1, "queue_main", () => Build(MainGame));
		Engine.AddScene(2, "character_list", () => Build(List));
	}

	// ---- helpers ----

	static void Build(Action scene)
	{
		// A new table and list per build, so objects from an earlier scene never satisfy this
		// scene's fields.
		shared = new Dictionary<string, GameObject>();
		made = new List<MonoBehaviour>();
		// UIRoot is made first so that Shared has a default parent before any scene code runs.
		ui = O("UIRoot");
		scene();
		// Reads Count on each pass, because Fill can add scripts to made as it creates components.
		// Those new scripts then get their own fields filled later in the same loop.
		for (int i = 0; i < made.Count; i++) Fill(made[i]);
	}

	/// <summary>
	/// Parents the object before setting localPosition, so x, y and z are relative to the parent.
	/// Passing active false deactivates only this object.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>The z of the player's place after k steps.</summary>
	static float Slot(int k) { return -(20.8918f - 7 * QueueDistance) + k * QueueDistance; }

	/// <summary>
	/// Returns an existing component of that type if there is one, so calling C again on the same
	/// object accumulates settings on a single component. A MonoBehaviour is queued for Fill only
	/// once.
	/// </summary>
	static T C<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		if (c is MonoBehaviour && !made.Contains(c as MonoBehaviour)) made.Add(c as MonoBehaviour);
		return c;
	}

	/// <summary>
	/// Sets the center to (0, 0, cz). Callers that need another offset overwrite center on the
	/// returned box.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger, float cz = 0)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.center = new Vector3(0, 0, cz);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// A child with a MeshFilter holding a new mesh that has the object's name, and a MeshRenderer.
	/// </summary>
	static GameObject Model(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		var go = O(name, parent, x, y, z);
		go.AddComponent<MeshFilter>().mesh = new Mesh { name = name };
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// A MeshRenderer is added next to the particle system on the new child.
	/// </summary>
	static ParticleSystem Particle(string name, GameObject parent)
	{
		var go = O(name, parent);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// The object comes from Shared, so a script field with the same name gets this very button.
	/// The sprite is named "Button-" plus that name.
	/// </summary>
	static UIButton Button(GameObject parent, string name, params Action[] handlers)
	{
		var go = Shared(name, parent);
		var button = C<UIButton>(go);
		C<UISprite>(go).spriteName = "Button-" + name;
		// The click sound is added before the given handlers, so it plays first and the handlers
		// then run in the order given.
		button.onClick.Add(() => ButtonSoundController.instance.PlaySound(go));
		button.onClick.AddRange(handlers);
		return button;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		// Like Button, the label sits on the shared object of its name. Text defaults to the empty
		// string.
		var label = C<UILabel>(Shared(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>The blank object that stands for a field of this name in the scene.</summary>
	static GameObject Shared(string name, GameObject parent = null)
	{
		GameObject go;
		// The first call fixes the parent and the active state. Later calls return the same object
		// whatever parent they pass, which is why Shared("hud") can be called from many places.
		if (!shared.TryGetValue(name, out go))
			shared[name] = go = O(name, parent ?? ui, 0, 0, 0, Array.IndexOf(hidden, name) < 0);
		return go;
	}

	/// <summary>
	/// Objects are named name0 to name{count-1}. For example, Many("warningBark", 3, hud) makes
	/// warningBark0, warningBark1 and warningBark2.
	/// </summary>
	static T[] Many<T>(string name, int count, GameObject parent = null) where T : Component
	{
		var list = new T[count];
		for (int i = 0; i < count; i++) list[i] = C<T>(Shared(name + i, parent));
		return list;
	}

	/// <summary>
	/// Blank assets named name0, name1 and so on. They are not placed in the scene.
	/// </summary>
	static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		var list = new T[count];
		for (int i = 0; i < count; i++) list[i] = new T { name = name + i };
		return list;
	}

	/// <summary>
	/// Each entry holds a mesh named name plus its index, and an array of four default Vector2
	/// values.
	/// </summary>
	static List<AtlasObject> Atlas(string name, int count)
	{
		var list = new List<AtlasObject>();
		for (int i = 0; i < count; i++) list.Add(new AtlasObject(new Mesh { name = name + i }, new Vector2[4]));
		return list;
	}

	/// <summary>Points every empty field of a script at the scene's object or blank asset of that name.</summary>
	static void Fill(MonoBehaviour mb)
	{
		// Walks from the script's own type up through its base types and stops before
		// MonoBehaviour. DeclaredOnly makes each level list only its own public instance fields.
		for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				// Fields already set by a scene method are kept. NonSerialized fields are skipped,
				// as a Unity scene does not set them.
				if (f.GetValue(mb) != null || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
				Type type = f.FieldType;
				// GameObject and Transform fields both resolve to the shared object named after
				// the field, created under UIRoot when it is new.
				if (type == typeof(GameObject)) f.SetValue(mb, Shared(f.Name));
				else if (type == typeof(Transform)) f.SetValue(mb, Shared(f.Name).transform);
				else if (typeof(Component).IsAssignableFrom(type))
				{
					GameObject go = Shared(f.Name);
					// Reuses a component of the field's type on the shared object, or adds one. A
					// field typed Renderer gets a MeshRenderer.
					Component c = go.GetComponent(type) ?? go.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
					// A script added here joins made, so the Build loop fills its fields too.
					if (c is MonoBehaviour && !made.Contains((MonoBehaviour)c)) made.Add((MonoBehaviour)c);
					f.SetValue(mb, c);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				{
					// Other asset types such as textures, materials and clips are created with
					// their parameterless constructor and named after the field. Array fields get
					// an empty array, List fields get an empty list, and fields of other types
					// keep their default value.
					var asset = (UnityEngine.Object)Activator.CreateInstance(type);
					asset.name = f.Name;
					f.SetValue(mb, asset);
				}
				else if (type.IsArray) f.SetValue(mb, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(type));
			}
	}

	// ---- prefabs (assets) ----

	/// <summary>A character model: Control, then the skinned body that CharacterMeshCollection reads.</summary>
	static GameObject CharacterModel(string name)
	{
		// Control is added before Body, so Control is the model's first child.
		var go = O(name);
		go.AddComponent<Animator>();
		O("Control", go);
		var body = O("Body", go);
		body.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = name };
		return go;
	}

	static GameObject Coin(GameObject parent, float x, bool active)
	{
		// The coin sits 0.9 up, at the given x, with a 0.6 × 1 × 0.6 trigger box.
		var coin = O("Coin", parent, x, 0.9f, 0, active);
		Box(coin, 0.6f, 1f, 0.6f, true);
		var movement = coin.AddComponent<CoinMovementController>();
		movement.rotation = new Vector3(0, 0, 3);
		// The particle is parented to the coin's parent, not to the coin, so deactivating the coin
		// leaves the particle active.
		movement.particle = Particle("CoinParticle", parent);
		return coin;
	}

	static GameObject[] Decorations(GameObject parent, string theme, int count)
	{
		var list = new GameObject[count];
		// Theme pieces are named by theme and index, and all start inactive.
		for (int i = 0; i < count; i++) list[i] = O(theme + i, parent, 0, 0, 0, false);
		return list;
	}

	static GameObject PoolPrefab(string name)
	{
		// The trap and the brawlers look for the player and the stage when they are enabled, so
		// their prefabs are saved inactive: they wake when the stage first takes them from the pool.
		var go = O(name, null, 0, 0, 0, name != "Trap" && name != "Uppercut" && name != "Samurai");
		// A name that matches no case still returns a bare object, active unless it is one of the
		// three named above.
		switch (name)
		{
			case "Ground":
				// A 4 × 1 × 5.8438 trigger whose center sits one unit below the ground object.
				Box(go, 4f, 1f, StageWidth * 0.95f, true).center = new Vector3(0, -1, 0);
				var ground = go.AddComponent<BuildingController>();
				ground.buildingMesh = Model("Building", go).GetComponent<MeshFilter>();
				ground.bush = O("Bush", go);
				// The ground's own coin sits at x -1 and starts inactive.
				ground.coin = Coin(go, -1, false);
				ground.barongsaiTheme = Decorations(go, "Barongsai", 1);
				ground.draculaTheme = Decorations(go, "Dracula", 2);
				ground.zombieTheme = Decorations(go, "Zombie", 4);
				ground.halloweenTheme = Decorations(go, "Halloween", 3);
				ground.frankenTheme = Decorations(go, "Franken", 4);
				ground.unicornTheme = Decorations(go, "Unicorn", 3);
				ground.baliTheme = Decorations(go, "Bali", 2);
				break;
			case "Queue":
				// The queue person's box is solid, not a trigger, unlike the ground's box.
				Box(go, 0.8f, 2f, 0.8f, false);
				go.AddComponent<QueueController>();
				Model("Char", go);
				// This coin at x 2 is not assigned to any field, and it starts inactive.
				Coin(go, 2, false);
				break;
			case "Bone":
				var bone = go.AddComponent<BoneObstacle>();
				var boneModel = Model("BoneModel", go, -1, 0.9f);
				Box(boneModel, 0.6f, 1f, 0.6f, true);
				var boneMovement = boneModel.AddComponent<BoneMovementController>();
				// The bone model gets two meshes and two particle textures, both named by index.
				boneMovement.meshs = Assets<Mesh>("Bone", 2);
				boneMovement.boneParticleTexture = Assets<Texture>("BoneParticle", 2);
				boneMovement.particle = Particle("BoneParticle", go);
				boneMovement.rotation = new Vector3(0, 3, 0);
				bone.boneModel = boneModel.GetComponent<Renderer>();
				var coinModel = Coin(go, 1, true);
				// Coin adds no renderer, so one is added here for bone.coinModel to receive.
				coinModel.AddComponent<MeshRenderer>();
				bone.coinModel = coinModel.GetComponent<Renderer>();
				break;
			case "Trap":
				Box(go, 0.8f, 1f, 0.8f, true);
				go.AddComponent<AudioSource>();
				var trap = go.AddComponent<TrapObstacle>();
				trap.trapModel = Model("TrapModel", go);
				trap.trapTexture = new Texture { name = "Trap" };
				break;
			case "Sewer":
				var sewer = go.AddComponent<SewerObstacle2>();
				Box(Model("SewerMan", go, 0, -1f), 0.8f, 1f, 0.8f, false);
				Particle("Smoke", go);
				sewer.coin = Coin(go, 0, true);
				// timerValue and timer start equal at 2.
				sewer.timerValue = sewer.timer = 2f;
				break;
			case "Child":
			case "Monkey":
				// Child and Monkey share one prefab shape scaled to 0.2. Only the texture name
				// tells them apart.
				go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				go.AddComponent<BoxCollider>();
				var child = go.AddComponent<ChildObstacle>();
				child.childGO = Model("Kid", go);
				child.kidAnim = child.childGO.AddComponent<Animator>();
				child.childTex = new Texture { name = name };
				break;
			case "Robbery":
			case "Gangster":
			case "Mafia":
				go.transform.localRotation = Quaternion.Euler(0, 90, 0);
				go.AddComponent<Animator>();
				go.AddComponent<AudioSource>();
				// Robbery gets RobberObstacle and the other two get GangsterObstacle. The same
				// fields are then set on whichever one was added.
				var robber = name == "Robbery" ? go.AddComponent<RobberObstacle>() : go.AddComponent<GangsterObstacle>();
				robber.bulletObject = Model("Bullet", go);
				Box(robber.bulletObject, 0.3f, 0.3f, 0.3f, false);
				// The bullet exists from the start but is inactive.
				robber.bulletObject.SetActive(false);
				// Three textures named after the prefab, such as Robbery0 to Robbery2.
				robber.texture = Assets<Texture>(name, 3);
				robber.speed = 6f;
				robber.delayValue = 2f;
				foreach (string part in name == "Robbery" ? new[] { "PoliceThief" } : new[] { "Gangster", "Cop" }) Model(part, go);
				// Only the Robbery prefab gives its PoliceThief renderer two materials, Police
				// then Thief.
				if (name == "Robbery") go.transform.Find("PoliceThief").GetComponent<Renderer>().sharedMaterials = new[] { new Material { name = "Police" }, new Material { name = "Thief" } };
				break;
			case "Uppercut":
			case "Samurai":
				// A 3 × 2 × 2.05046 trigger centered one queue step back along z.
				Box(go, 3f, 2f, QueueDistance, true, -QueueDistance);
				var uppercut = go.AddComponent<UppercutObstacle>();
				for (int i = 0; i < 2; i++)
				{
					// Two brawlers named DynamicObstacle1 and DynamicObstacle2, at x -1 and x 1,
					// both tagged SpecialObstacle with a solid box.
					var brawler = O("DynamicObstacle" + (i + 1), go, i == 0 ? -1 : 1);
					brawler.tag = "SpecialObstacle";
					brawler.AddComponent<Animator>();
					Box(brawler, 0.8f, 2f, 0.8f, false);
					Model("Human", brawler);
				}
				var warning = O("Warning", go, 0, 2.5f);
				uppercut.warningGO = warning.AddComponent<Animator>();
				var area = O("UppercutArea", go);
				Box(area, 3f, 2f, 0.8f, true);
				uppercut.uppercutArea = area.AddComponent<UppercutArea>();
				uppercut.particleSystem = Particle("UppercutParticle", go);
				// Six textures per brawler prefab, numbered 0 to 5.
				uppercut.texture = Assets<Texture>(name, 6);
				break;
		}
		return go;
	}

	// ---- scene 0: loading ----

	static void Loading()
	{
		var analytics = O("AnalyticsController");
		// The analytics script is pointed at the GoogleAnalyticsV3 component on the same object.
		C<AnalyticsController>(analytics).googleAnalyticsObject = C<GoogleAnalyticsV3>(analytics);
		var loadingUI = O("LoadingUI", ui);
		var loading = C<LoadingController>(O("LoadingController"));
		loading.loadingUI = loadingUI;
		loading.loadingSprite = C<UISprite>(O("LoadingSprite", loadingUI));
		loading.loadingLabel = Label(loadingUI, "LoadingLabel", "Loading");
		var database = C<DatabaseCommonController>(O("DatabaseCommonController"));
		// The two lists hold three entries each, in matching order: 20 with 5, 21 with 10 and 22
		// with 20.
		database.achievementList = new List<int> { 20, 21, 22 };
		database.achievementTarget = new List<int> { 5, 10, 20 };
		C<QueueStoreHandler>(O("QueueStoreHandler")).isUsingStore = true;
		C<SocialController>(O("SocialController"));
		C<TrialDataController>(O("TrialDataController"));
		var music = O("MusicSingleton");
		music.AddComponent<AudioSource>();
		C<MusicSingleton>(music).clip = Assets<AudioClip>("Music", 4);
		var sound = O("ButtonSoundController");
		sound.AddComponent<AudioSource>();
		var buttons = C<ButtonSoundController>(sound);
		buttons.soundClip = Assets<AudioClip>("ButtonSound", 3);
		// One cry clip per character, so the count follows Characters() and grows with the store
		// list.
		buttons.charCry = Assets<AudioClip>("CharCry", Characters().Count);
		buttons.volume = 1f;
		PoolManager();
		var play = C<GooglePlayController>(O("GooglePlayController"));
		play.leaderboardId = "leaderboard_top_score";
		// Twenty-three ids, from achievement_0 to achievement_22.
		play.achievementIds = new string[23];
		for (int i = 0; i < play.achievementIds.Length; i++) play.achievementIds[i] = "achievement_" + i;
	}

	/// <summary>
	/// Each call builds a fresh prefab list: 12 Ground, 20 Queue and 2 each of the other ten, 52
	/// initial objects in all.
	/// </summary>
	static void PoolManager()
	{
		var pools = C<ObjectPoolManager>(O("ObjectPoolManager"));
		pools.objectPrefabs = new List<PoolObjectPrefab>();
		foreach (string name in poolNames)
			pools.objectPrefabs.Add(new PoolObjectPrefab { prefab = Engine.Asset(() => PoolPrefab(name)), initialAmount = name == "Ground" ? 12 : name == "Queue" ? 20 : 2 });
	}

	// ---- scene 1: the main game ----

	static void MainGame()
	{
		var atlas = C<TextureAtlasManager>(O("TextureAtlasManager"));
		// The atlas lists hold 24 buildings, 8 roads, 11 queues, 10 trees and 10 cars.
		atlas.buildings = Atlas("Building", 24);
		atlas.roads = Atlas("Road", 8);
		atlas.queues = Atlas("Queue", 11);
		atlas.trees = Atlas("Tree", 10);
		atlas.cars = Atlas("Car", 10);
		// The main scene carries its own pool manager too; after the loading scene's, it only clears the pools.
		PoolManager();

		var buttons = C<NGUIButtonController>(O("NGUIButtonController"));
		Popups();

		// x -1 and z -(20.8918 - 14.35322) = -6.53858, which is Slot(0).
		var player = O("Player", null, -1, 0, -(20.8918f - 7 * QueueDistance));
		player.tag = "Player";
		// The solid box is raised half a unit.
		Box(player, 0.8f, 2f, 0.8f, false).center = new Vector3(0, 0.5f, 0);
		O("Trail", player, 0, 0, 0, false);
		// The bumper rides 6 units behind the player, along -z, with its own solid box and sound.
		var bumperObject = O("Bumper", player, 0, 0, -6);
		Box(bumperObject, 1f, 1f, 1f, false);
		bumperObject.AddComponent<AudioSource>();
		var bumper = C<BumperController>(bumperObject);
		bumper.anim = bumperObject.AddComponent<Animator>();
		// A 30 × 200 × 200 trigger, 90 units ahead of the player along z.
		var recycle = O("RecycleCollider", player, 0, 0, 90);
		Box(recycle, 30f, 200f, 200f, true);
		C<RecycleController>(recycle);
		var controller = C<PlayerController>(player);
		controller.slipSpeed = 12f;
		controller.decreamentValue = 0.06f;
		controller.increamentValue = 0.002f;
		controller.addValue = 0.0005f;
		controller.maxValue = 0.005f;
		// Three warning sprites under hud, which are then switched off one by one.
		controller.warningBark = Many<UISprite>("warningBark", 3, Shared("hud"));
		foreach (var bark in controller.warningBark) bark.gameObject.SetActive(false);
		controller.particleList = new ParticleSystem[4];
		for (int i = 0; i < 4; i++) controller.particleList[i] = Particle("CharParticle" + i, player);
		// An extra particle named Child sits under the third character particle.
		Particle("Child", controller.particleList[2].gameObject);
		controller.particleTexture = Assets<Texture>("ParticleTexture", 6);
		controller.cloudTex = Assets<Texture>("Cloud", 8);
		controller.coinSFX = player.AddComponent<AudioSource>();
		var rig = O("CameraRig", null, 0, 5, 0);
		// Two cameras under one rig, both tagged MainCamera, with only Camera0 active. Each
		// carries a Cloud model that the cloud transition uses later.
		controller.cameraPrefab = new Camera[2];
		for (int i = 0; i < 2; i++)
		{
			var cameraObject = O("Camera" + i, rig, 0, 0, 0, i == 0);
			cameraObject.tag = "MainCamera";
			controller.cameraPrefab[i] = cameraObject.AddComponent<Camera>();
			Model("Cloud", cameraObject);
		}
		// The coin viewport sits on coinCamera, which starts hidden, and follows the first camera
		// between two corner points on the rig.
		var viewport = C<UIViewport>(Shared("coinCamera"));
		viewport.sourceCamera = controller.cameraPrefab[0];
		viewport.topLeft = O("TopLeft", rig, -1, 1).transform;
		viewport.bottomRight = O("BottomRight", rig, 1, -1).transform;
		// The HUD labels and bars are shared objects under hud, so they stay hidden while hud is
		// inactive.
		controller.scoreLabel = Label(Shared("hud"), "scoreLabel");
		controller.coinLabel = Label(Shared("hud"), "coinLabel");
		controller.dogSpeedLabel = Label(Shared("hud"), "dogSpeedLabel");
		controller.progressBar = C<UIProgressBar>(Shared("progressBar", Shared("hud")));
		controller.playerIcon = C<UISprite>(Shared("playerIcon", Shared("hud")));
		controller.warningRed = C<UISprite>(Shared("warningRed", Shared("hud")));
		// warningRed starts with sprite Warning-Red1 but is hidden by the list.
		controller.warningRed.spriteName = "Warning-Red1";
		var praise = Shared("appreciationSprite", Shared("hud"));
		// The appreciation sprite exists but starts inactive.
		praise.SetActive(false);
		controller.scoreAppreciationMovement = C<UIMovement>(praise);
		controller.scoreAppreciationMovement.speed = 6f;
		controller.scoreAppreciationMovement.delayCount = 1f;
		var popText = C<UISprite>(Shared("coinSpriteText"));
		var popFade = C<TweenAlpha>(popText.gameObject);
		// The coin text fade goes from 1 to 0 and starts disabled.
		popFade.from = 1f; popFade.to = 0f; popFade.enabled = false;

		var stage = C<StageGenerator>(O("StageGenerator"));
		stage.queueDistance = QueueDistance;
		stage.stageWidth = StageWidth;
		stage.obstacleCounterMax = 1;
		// The crossing is built at z -1000 and handed to the stage as its car obstacle.
		stage.carObstacle = Intersection();
		// A null parent makes Shared place both labels under UIRoot.
		stage.bestScoreLabel = Label(null, "bestScoreLabel", "BEST").gameObject;
		stage.lastScoreLabel = Label(null, "lastScoreLabel", "LAST").gameObject;

		var powerUps = C<PowerUpController>(O("PowerUpController"));
		foreach (string name in new[] { "coin", "whistle", "bubble" })
		{
			// Fields such as coinLabel and coinButton are found by name through reflection. The
			// costs are 30, 150 and 200.
			typeof(PowerUpController).GetField(name + "Label").SetValue(powerUps, Label(Shared("powerupPopup"), name + "Cost", name == "coin" ? "30" : name == "whistle" ? "150" : "200"));
			// The buttons are named Coin, Whistle and Bubble. A click passes that same name to
			// UsePowerUp and then hides powerupPopup.
			typeof(PowerUpController).GetField(name + "Button").SetValue(powerUps, Button(Shared("powerupPopup"), char.ToUpper(name[0]) + name.Substring(1),
				() => NGUIButtonController.instance.UsePowerUp(char.ToUpper(name[0]) + name.Substring(1)), () => NGUIButtonController.instance.DisableGameObject(Shared("powerupPopup"))));
		}
		// A fourth cost label, "x2", under the same popup.
		powerUps.coinLabel2 = Label(Shared("powerupPopup"), "coinCost2", "x2");
		powerUps.bubbleBarrier = Shared("bubbleBarrier");
		// The barrier object comes from Shared, so it is hidden at first, and it gets a renderer.
		powerUps.bubbleBarrier.AddComponent<MeshRenderer>();
		// The barrier animation is on an inactive child of the player.
		powerUps.barrierAnimation = C<Animation>(O("BarrierCrash", player, 0, 0, 0, false));
		// The whistle button's object starts inactive because its name is in hidden.
		Button(Shared("hud"), "dogWhistleButton", () => PowerUpController.instance.ActivateWhistle());

		var sfx = C<SFXController>(O("SFXController"));
		// All five AudioSources are separate components on the SFXController's own object,
		// assigned through reflection.
		foreach (string name in new[] { "soundON", "recordSound", "miscSound", "stepSound", "powerUpSound" })
			typeof(SFXController).GetField(name).SetValue(sfx, sfx.gameObject.AddComponent<AudioSource>());
		sfx.recordClip = Assets<AudioClip>("Record", 2);

		Tutorial();
		var cinematic = C<CinematicController>(O("CinematicController"));
		cinematic.introDuration = 1.5f;
		C<RateController>(O("RateController"));
		var ads = C<UnityAdsSingleton>(O("UnityAdsSingleton"));
		// Both ad buttons are shared objects, also wired as the over popup's and revive popup's
		// buttons.
		C<UnityAdsOnLoad>(O("UnityAdsOnLoad")).adsButtons = new[] { Shared("adsButton"), Shared("reviveByAd") };
		// Finds the Cloud child of each camera that was made above.
		C<CloudTransitionController>(O("CloudTransitionController")).cloudObject = new[] { controller.cameraPrefab[0].transform.Find("Cloud").gameObject, controller.cameraPrefab[1].transform.Find("Cloud").gameObject };

		var dash = C<DashEffectController>(O("Dash", Shared("hud")));
		C<UISprite>(dash.gameObject);
		var flash = O("Flash", Shared("hud"));
		// The flash's UIColor drives the sprite on the same object.
		C<UIColor>(flash).bright = C<UISprite>(flash);
		var sun = C<ObjectAnimation>(O("Sun", null, 0, 10, 50));
		sun.isRotate = true;
		sun.rotationValue = new Vector3(0, 1, 0);
		// The tap hint's tween ends by calling StartDelay on the delay script, and that script
		// holds the same tween.
		var hint = C<UIDelay2>(Label(Shared("startPopup"), "TapHint", "Tap to play").gameObject);
		hint.delayDuration = 2f;
		var hintTween = C<TweenPosition>(hint.gameObject);
		hintTween.to = new Vector3(0, 40, 0);
		hintTween.onFinished.Add(hint.StartDelay);
		hint.uiTween = hintTween;
		var shortcut = C<_PlayShortCut>(O("_PlayShortCut"));
		shortcut.disableObject = new List<GameObject> { Shared("startPopup") };
		// The shortcut disables startPopup and enables the delay on gatchaPlay, which Popups has
		// already set up.
		shortcut.enablingTween = new List<UIDelay> { C<UIDelay>(Shared("gatchaPlay")) };

		// The scene's fixed obstacles stand on queue slots that a run reaches after the tutorial's
		// five steps; nothing moves them on.
		var fight = O("FightingObstacle", null, 0, 0, Slot(12));
		// The fight sits at x 0, z Slot(12) = 18.06694.
		fight.AddComponent<Animator>();
		Model("Human", fight);
		Box(Model("Char", fight), 0.8f, 2f, 0.8f, false);
		C<FightingObstacle>(fight).texture = Assets<Texture>("Fighting", 2);
		// The manhole sits at x 1, z Slot(16) = 26.26878.
		var manhole = O("SewerObstacle", null, 1, 0, Slot(16));
		Box(manhole, 0.8f, 1f, 0.8f, true);
		Model("SewerMan", manhole, 0, -1f);
		Model("Cap", manhole);
		C<SewerObstacle>(manhole);
		// The dog sits at x -1, z Slot(20) = 34.47062, with a trigger box.
		var dog = O("DogObstacle", null, -1, 0, Slot(20));
		dog.AddComponent<Animator>();
		dog.AddComponent<BoxCollider>().isTrigger = true;
		C<DogObstacle>(dog);
	}

	static CarObstacle Intersection()
	{
		// The crossing's trigger matches the ground's: 4 × 1 × 5.8438, one unit down.
		var crossing = O("CarObstacle", null, 0, 0, -1000);
		Box(crossing, 4f, 1f, StageWidth * 0.95f, true).center = new Vector3(0, -1, 0);
		crossing.AddComponent<MeshRenderer>();
		var light = Model("TrafficLight", crossing, 2.5f, 2f);
		var cars = C<CarObstacle>(crossing);
		cars.trafficLightGO = light.transform;
		cars.anim = light.AddComponent<Animator>();
		cars.trafficTexture = Assets<Texture>("TrafficLight", 2);
		cars.signage = Model("Signage", crossing, -2.5f);
		cars.snowman = Model("Snowman", crossing, -3f);
		// Obstacle1 sits 3 to the side of the crossing, with a 9 × 2 × 6 trigger offset by (-3.5,
		// 0, -2.5).
		Box(O("Obstacle1", crossing, 3f), 9f, 2f, 6f, true).center = new Vector3(-3.5f, 0, -2.5f);
		var movement = new CarMovementController[2];
		for (int i = 0; i < 2; i++)
		{
			// The cars are top-level objects, not children of the crossing, each starting at x 3.
			var car = O("Car" + (i + 1), null, 3f, 0, 0);
			Box(car, 1.5f, 1.5f, 3f, false);
			movement[i] = C<CarMovementController>(car);
			movement[i].carNo = i + 1;
			movement[i].carMesh = Model("CarMesh", car).GetComponent<MeshFilter>();
			movement[i].rickshawObj = O("Rickshaw", car, 0, 0, 0, false);
			movement[i].rickshawRen = new Renderer[] { movement[i].rickshawObj.AddComponent<MeshRenderer>() };
			movement[i].rickshawTex = Assets<Texture2D>("Rickshaw", 1);
			// A 1 × 1 × 1 trigger 2 units back along z, pointed at its own car's movement.
			var sensor = O("CarCollider", car, 0, 0, -2f);
			Box(sensor, 1f, 1f, 1f, true);
			C<CarCollider>(sensor).carMovement = movement[i];
		}
		// Each car holds the other.
		movement[0].otherCar = movement[1];
		movement[1].otherCar = movement[0];
		return cars;
	}

	static void Popups()
	{
		var start = Shared("startPopup");
		// Shared("trialSystemPopup") is read at click time, by which point the
		// TrialSystemController added further down exists. The start popup is hidden first, then
		// the trial check runs, then the run starts.
		Button(start, "Play", () => NGUIButtonController.instance.DisableGameObject(start),
			() => Shared("trialSystemPopup").GetComponent<TrialSystemController>().OnButtonPlay(), () => PlayerController.instance.StartCor());
		Button(start, "PowerUp", () => NGUIButtonController.instance.ToggleGameObject(Shared("powerupPopup")));
		Button(start, "CharacterList", () => NGUIButtonController.instance.GoToListPage());
		Button(start, "Option", () => NGUIButtonController.instance.ToggleGameObject(Shared("optionPopup")));
		var hud = Shared("hud");
		// The left and right buttons sit under controlButton, inside hud.
		var control = Shared("controlButton", hud);
		Button(control, "leftButton", () => PlayerController.instance.AddMovement("Left"));
		Button(control, "rightButton", () => PlayerController.instance.AddMovement("Right"));
		// One click both pauses the game and toggles the pause popup.
		Button(hud, "pauseButton", () => PlayerController.instance.TogglePauseGame(), () => NGUIButtonController.instance.ToggleGameObjectWhilePlay(Shared("pausePopup")));
		var pause = Shared("pausePopup");
		Button(pause, "Resume", () => NGUIButtonController.instance.DisableGameObject(pause), () => PlayerController.instance.TogglePauseGame());
		Button(pause, "PauseOption", () => NGUIButtonController.instance.DisableGameObject(pause), () => NGUIButtonController.instance.EnableGameObject(Shared("optionPopup")));
		Button(pause, "PauseQuit", () => NGUIButtonController.instance.QuitGame());
		var option = Shared("optionPopup");
		Button(option, "Sound", () => NGUIButtonController.instance.ToggleSoundIcon());
		Button(option, "SFX", () => NGUIButtonController.instance.ToogleSFXIcon());
		Button(option, "Vibrate", () => NGUIButtonController.instance.ToggleVibrate(), () => NGUIButtonController.instance.ToggleVibrateIcon());
		Button(option, "Camera", () => NGUIButtonController.instance.ToggleCamera());
		Button(option, "HowToPlay", () => NGUIButtonController.instance.DisableGameObject(option), () => NGUIButtonController.instance.EnableGameObject(Shared("htpPopup")));
		Button(option, "Credits", () => NGUIButtonController.instance.DisableGameObject(option), () => NGUIButtonController.instance.EnableGameObject(Shared("creditPopup")));
		// The option icons have fixed sprite names, and vibrateSprite starts with none.
		C<UISprite>(Shared("soundSprite", option)).spriteName = "Button-Sound";
		C<UISprite>(Shared("sfxSprite", option)).spriteName = "Button-SFX";
		C<UISprite>(Shared("vibrateSprite", option));
		var revive = Shared("reviveOfferPopup");
		Button(revive, "reviveByCoin", () => PlayerController.instance.ReviveByCoin());
		// The ad button shows an ad and revives in the same click.
		Button(revive, "reviveByAd", () => UnityAdsSingleton.instance.ShowAds(), () => PlayerController.instance.Revive());
		Button(revive, "NoThanks", () => NGUIButtonController.instance.DisableGameObject(revive), () => PlayerController.instance.PlayerDead());
		Label(Shared("resumePopup"), "resumeCountLabel");
		var over = Shared("gameOverPopup");
		Button(over, "Retry", () => NGUIButtonController.instance.RestartGame());
		Button(over, "Quit", () => NGUIButtonController.instance.QuitGame());
		// freeCoinObject, gatchaPlay and adsButton are in hidden, so they start inactive inside
		// the game-over popup.
		Button(over, "freeCoinObject", () => PlayerController.instance.GetFreeCoin());
		Button(over, "gatchaPlay", () => NGUIButtonController.instance.PlayGatcha(), () => NGUIButtonController.instance.GoToListPage());
		Button(over, "adsButton", () => UnityAdsSingleton.instance.ShowAds(), () => NGUIButtonController.instance.DisableGameObject(Shared("adsButton")));
		Button(over, "fbButton", () => NGUIButtonController.instance.FacebookClick());
		Button(over, "twButton", () => NGUIButtonController.instance.TwitterClick());
		C<UISprite>(Shared("fbCheck", over)).spriteName = "Check";
		C<UISprite>(Shared("twCheck", over)).spriteName = "Check";
		// The game-over popup slides in from y -200 over 0.3 s, then starts the ad countdown.
		var overTween = C<TweenPosition>(over);
		overTween.from = new Vector3(0, -200, 0);
		overTween.duration = 0.3f;
		overTween.onFinished.Add(() => UnityAdsSingleton.instance.CountingDown());
		// The same gatchaPlay object carries the button, a ping-pong bounce to y 20 and the delay
		// below.
		var bounce = C<TweenPosition>(Shared("gatchaPlay"));
		bounce.to = new Vector3(0, 20, 0);
		bounce.duration = 0.25f;
		bounce.style = UITweener.Style.PingPong;
		var delay = C<UIDelay>(Shared("gatchaPlay"));
		delay.isCondition = true;
		delay.conditionValue = "Coin";
		delay.tweenType = "Position";
		delay.maxCount = 4;
		delay.delayValue = 2f;
		// Each bounce that finishes calls the delay's Counter.
		bounce.onFinished.Add(delay.Counter);
		var rate = Shared("ratePopup");
		Button(rate, "Rate", () => RateController.instance.Rate());
		Button(rate, "Later", () => RateController.instance.Later());
		Button(rate, "Never", () => RateController.instance.No());
		var trialPopup = Shared("trialSystemPopup");
		var trial = C<TrialSystemController>(trialPopup);
		trial.modelMaterial = new Material { name = "TrialModel" };
		// Two character slots at x -200 and x 200.
		trial.charXforms = new[] { O("TrialSlot1", trialPopup, -200).transform, O("TrialSlot2", trialPopup, 200).transform };
		trial.charLabels = new[] { Label(trialPopup, "TrialName1"), Label(trialPopup, "TrialName2") };
		// Both choose buttons and the exit button call the trial controller's own methods.
		trial.charButtons = new[] { Button(trialPopup, "TrialChar1", trial.OnChooseChar1), Button(trialPopup, "TrialChar2", trial.OnChooseChar2) };
		Button(trialPopup, "TrialExit", trial.OnExit);
		Label(null, "topLabel");
		var confirmation = C<UISprite>(Shared("confirmationPopup"));
		// The confirmation sprite starts fully transparent.
		confirmation.spriteName = "Confirm-Quit";
		confirmation.color = new Color(0, 0, 0, 0);
		Label(null, "topLabelTitle");
		C<UILabel>(Shared("versionLabel"));
	}

	static void Tutorial()
	{
		var hud = Shared("hud");
		var tutorial = C<TutorialController>(O("TutorialController"));
		// The hand cursor is hidden at first and bounces with a ping-pong tween.
		tutorial.handCursor = C<UISprite>(Shared("handCursor", hud));
		tutorial.handCursor.spriteName = "Hand-Cursor";
		tutorial.tweenPosition = C<TweenPosition>(tutorial.handCursor.gameObject);
		tutorial.tweenPosition.style = UITweener.Style.PingPong;
		tutorial.tapLabel = Label(hud, "tapLabel", "Tap here").gameObject;
		tutorial.continueLabel = Label(hud, "continueLabel", "Tap to continue").gameObject;
		C<UISprite>(Shared("leftMask", hud)).spriteName = "Mask";
		C<UISprite>(Shared("rightMask", hud)).spriteName = "Mask";
		// The Mask button on fullMask calls SetReadySprite but starts disabled.
		var mask = Button(Shared("fullMask", hud), "Mask", tutorial.SetReadySprite);
		mask.enabled = false;
		tutorial.readyGoSprite = C<UISprite>(Shared("readyGoSprite"));
	}

	// ---- scene 2: the character list ----

	static void List()
	{
		var names = Characters();
		C<NGUIButtonController>(O("NGUIButtonController"));
		var list = C<CharacterListController>(O("CharacterListController"));
		// One selection texture per character, loaded from the keys Register set.
		list.characterTexture = new Texture[names.Count];
		C<CharacterMeshCollection>(O("CharacterMeshCollection"));
		var preview = C<CharacterPreview>(O("CharacterPreview"));
		var center = O("CharacterCenterCollider");
		Box(center, 1f, 1f, 1f, true);
		var focus = C<CharacterCenterCollider>(center);
		focus.debugLabel = Label(null, "debugLabel");
		focus.partLabel = Label(null, "partLabel");
		for (int i = 0; i < names.Count; i++)
		{
			list.characterTexture[i] = Resources.Load<Texture>("SelectionTexture/" + names[i]);
			// Each character also gets a preview model with Control, Decal and a name label.
			var model = O(names[i], preview.gameObject);
			O("Control", model);
			Model("Decal", model);
			O("PreviewName", model).AddComponent<UILabel>().text = names[i];
			// The list opens on the second character, the first one to buy.
			var card = O("Character" + (i + 1), null, CardSpacing * (i - 1), 0, 0);
			// Card i sits at x = 3 × (i - 1): card 0 at -3, card 1 at 0, card 2 at 3. Host.Drag
			// shifts every card by 3 when one would land at 0.
			Box(card, 1f, 1f, 1f, true);
			var character = C<Character>(card);
			character.id = i + 1;
			character.charName = names[i];
			character.part = 1;
			Model("Char", card);
			// Only card 1 gets x exactly 0. With Poi as the only character, no card is focused
			// here.
			if (card.transform.position.x == 0) focus.focusedChar = character;
		}
		// These three buttons sit under UIRoot.
		Button(null, "buyButton", () => NGUIButtonController.instance.BuyCharacter());
		Button(null, "selectButton", () => CharacterListController.instance.ResetRestart(), focus.SelectCharacter);
		Button(null, "Back", () => NGUIButtonController.instance.GoToMainScreen(), () => CharacterListController.instance.ResetRestart());
		// The gacha's panel: the machine with its play button, the get-character popup, the particle.
		var panel = O("gatchaPanel", ui);
		var gatcha = C<GatchaController>(O("GatchaController", panel));
		// The play button is on gatchaMachine under the panel.
		Button(Shared("gatchaMachine", panel), "PlayGatcha", () => GatchaController.instance.Play());
		// The get-character popup and its two children start hidden.
		var popup = Shared("getCharacterPopup", panel);
		Shared("getCharacter", popup);
		Shared("charPart", popup);
		gatcha.characterLabel = Label(popup, "gatchaCharacterName");
		Button(panel, "CloseGatcha", () => NGUIButtonController.instance.DisableGameObject(panel));
		Button(null, "OpenGatcha", () => NGUIButtonController.instance.EnableGameObject(panel));
		list.gatchaParticle = Particle("GatchaParticle", panel);
		// startPopup also exists in this scene but is inactive, so fields named startPopup get a
		// hidden object.
		Shared("startPopup").SetActive(false);
		C<UISprite>(Shared("confirmationPopup")).color = new Color(0, 0, 0, 0);
	}
}
