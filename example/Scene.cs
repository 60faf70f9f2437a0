// The host's part: builds the game's scene in code, wired the way the scripts read it. Plain boxes and
// blank materials and textures stand in for the art.
using UnityEngine;

public static class Scene
{
	// Starts the game: screen size, seed, and the scene builder, which Application.LoadLevel reuses.
	public static void Start(int seed)
	{
		Screen.width = 1280;
		Screen.height = 720;
		Random.seed = seed;
		Engine.LoadScene(Build);
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	static Renderer Paint(GameObject go, params Material[] materials)
	{
		var renderer = Add<Renderer>(go);
		renderer.sharedMaterials = materials.Length > 0 ? materials : new[] { new Material(go.name) };
		return renderer;
	}

	static BoxCollider Box(GameObject go, float sx, float sy, float sz, float cy)
	{
		var box = Add<BoxCollider>(go);
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, cy, 0);
		return box;
	}

	static MeshFilter Mesh(GameObject go)
	{
		var filter = Add<MeshFilter>(go);
		filter.mesh = new Mesh { vertices = new Vector3[4] };
		return filter;
	}

	static Material[] Materials(string name, int count)
	{
		var materials = new Material[count];
		for (int i = 0; i < count; i++) materials[i] = new Material(name + i);
		return materials;
	}

	static Transform[] Children(GameObject parent, string name, int count)
	{
		var parts = new Transform[count];
		for (int i = 0; i < count; i++) parts[i] = Make(name + i, parent, 0, 0, 0).transform;
		return parts;
	}

	static void Build()
	{
		// Prefabs: active objects under one inactive holder.
		var prefabs = Make("Prefabs", null, 0, -100, 0);
		prefabs.SetActive(false);
		var fish = Make("Fish", prefabs, 0, 0, 0);
		Add<FishInput>(fish);
		Add<FishOutput>(fish);
		Paint(fish);
		var rainFall = Make("RainFall", prefabs, 0, 0, 0);
		Add<RainFall>(rainFall);
		Paint(rainFall);
		var petal = Make("Petal", prefabs, 0, 0, 0);
		Add<PetalFall>(petal);
		Add<ColorChange>(petal);
		Mesh(petal);
		Paint(petal);
		var waterMark = Make("WaterMark", prefabs, 0, 0, 0);
		Add<WaterMark>(waterMark);
		Paint(waterMark);

		// A thin box whose top is the water's surface, so the fish's upward probes stay under it.
		var water = Make("Water", null, 450, 0, 0);
		Box(water, 1100, 0.1f, 200, -0.05f);
		Paint(water);

		// The player, origin in the middle of its box, on the higher of the two start blocks. Its body sits
		// in a z-up model child at its feet, turned to x 270 once the parts are in place.
		var player = Make("Player", null, -1.5f, 2.2f, 0);
		Box(player, 0.5f, 1.8f, 0.5f, 0);
		Add<Rigidbody>(player);
		Add<PlayerInput>(player);
		var output = Add<PlayerOutput>(player);
		Add<RigidbodySet>(player);
		Add<PlayerRay>(player);
		var model = Make("Model", player, 0, -0.9f, 0);
		var jump = new Transform[4];
		for (int i = 0; i < 4; i++) jump[i] = Make("Jump" + i, model, 0, 0, 0).transform;
		var head = Make("Head", jump[0].gameObject, 0, 0, 1.5f);
		Paint(head, Materials("Head", 2));
		Add<BodyColor>(head);
		var trunk = Make("Trunk", jump[1].gameObject, 0, 0, 0.9f);
		Paint(trunk, Materials("Trunk", 2));
		Add<BodyColor>(trunk);
		var legsRoot = Make("LegsRoot", jump[3].gameObject, 0, 0, 0.3f);
		var legs = Make("Legs", legsRoot, 0, 0, 0);
		Paint(legs, Materials("Legs", 2));
		Add<LegController>(legs);
		var arms = Add<ArmController>(jump[2].gameObject);
		arms.hands = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			var hand = Make("Hand" + i, jump[2].gameObject, 0.3f - 0.6f * i, -0.2f, 1);
			Paint(hand);
			arms.hands[i] = hand.transform;
		}
		model.transform.localEulerAngles = new Vector3(270, 0, 0);
		output.body = new[] { head.transform, trunk.transform, legs.transform };
		output.bodyJump = jump;

		// The light rig: the camera behind the player, the paper cover in front of the camera.
		var light = Make("Light", null, 0, 0, 0);
		var ambient = Add<AmbientLight>(light);
		var camera = Make("Main Camera", light, 0, 3, -12);
		Add<Camera>(camera);
		Add<CameraController>(camera);
		Add<AreaController>(camera);
		Paint(Make("Paper", camera, 0, 0, 1));
		ambient.swallowMaterial = new Material("Swallow");
		var mountains = Make("Mountains", null, 0, 20, 150);
		Paint(mountains);
		ambient.thoseMaterials = mountains.renderer.sharedMaterials;

		var title = Make("Title", null, 0, 0, 0);
		Add<GUITexture>(title);
		Add<WordsCon>(title);
		var poemObject = Make("Poem", null, 0, 0, 0);
		var poem = Add<PoemCon>(poemObject);
		poem.poem = Add<GUITexture>(poemObject);
		poem.texture = new Texture2D[4];
		for (int i = 0; i < 4; i++) poem.texture[i] = new Texture2D(1, 1);

		// The start island: two land blocks with a step down between them, and what stands on them.
		var islands = Make("Islands", null, 0, 0, 0);
		var blockA = Land("IslandA", islands, -2, 4, 1.3f, 10);
		Land("IslandB", islands, 2, 4, 1, 10);
		var shadowTexture = new Texture2D(1, 1);
		for (int kind = 0; kind < 7; kind++)
		{
			var piece = blockA.transform.GetChild(kind).gameObject;
			Paint(piece);
			var atlas = Add<AtlasChooser>(piece);
			atlas.kind = kind;
			atlas.shadowTexture = shadowTexture;
			atlas.isEdge = kind == 0;
		}
		var fadeTree = Tree(islands, petal, 1.5f, 1, -4);
		Add<AlphaFade>(fadeTree);
		Add<AlphaFade>(fadeTree.transform.GetChild(0).gameObject);
		Tree(islands, petal, -3, 1.3f, 3);
		Tree(islands, petal, 3, 1, 4);
		var reed = Make("Reed", islands, -3.5f, 1.3f, -2);
		Paint(reed);
		Add<RandomRot>(reed);
		Add<PosToPlayer>(Make("PosToPlayer", islands, 5, 5, 5)).player = player.transform;
		var splash = Make("RainSplash", islands, -3, 0, -6);
		Paint(splash);
		Add<RainSplash>(splash);
		var disappear = Make("StartDisappear", islands, 0, 3, 2);
		Paint(disappear);
		Add<StartDisappear>(disappear).ifDisappear = true;
		var shore = Add<WaterMarkCreator>(Make("Shore", islands, 0, 0, -5.5f));
		shore.waterArea = water.transform;
		shore.waterMark = waterMark;

		// The raft beside the start island, with its control area, stick and the stick's shadow.
		var raft = Make("Raft", null, 6.1f, 0, 0);
		Box(raft, 4, 0.4f, 2, 0);
		Add<Rigidbody>(raft);
		Add<RaftOutput>(raft);
		Box(Make("ControlArea", raft, -0.75f, 0, 0), 2.5f, 2, 2, 1).isTrigger = true;
		var stick = Make("Stick", raft, 0, 0.2f, 0);
		Paint(stick);
		output.theStick = arms.theStick = Add<StickController>(stick);
		Add<StickShadow>(Make("StickShadow", raft, 0, 0.2f, 0)).theStick = stick.transform;

		// The town far along the water, with its houses and the end.
		var town = Make("Town", null, 0, 0, 0);
		Land("TownLand", town, 911.2f, 98, 0.2f, 20);
		for (int i = 0; i < 2; i++) House(town, 870 + 15 * i);
		var end = Make("End", town, 866, 0.2f, 0);
		Box(end, 1, 3, 4, 1.5f);
		Add<EndEvent>(end);
		var showTown = Make("ShowTown", null, 40, 0, 0);
		Box(showTown, 2, 6, 20, 1).isTrigger = true;
		var show = Add<ShowTown>(showTown);
		show.theTown = town;
		show.theIslands = islands;
		show.theRaft = raft;

		// Scenery tinted by the light.
		var scenery = Make("Scenery", null, 0, 0, 100);
		var sky = Make("Sky", scenery, 0, 30, 0);
		Paint(sky);
		Add<LightSet>(sky).sameAsSky = true;
		var hills = Make("Hills", scenery, 0, 5, 0);
		Paint(hills);
		Add<LightSet>(hills);
		var mist = Make("Mist", scenery, 0, 2, -50);
		Paint(mist);
		Mesh(mist);
		Add<ColorChange>(mist);
		Add<LightSet>(mist).isMeshFade = true;
		var clouds = Make("Clouds", scenery, 0, 25, -20);
		Paint(clouds);
		Add<LightSet>(clouds).isDarkUnseen = true;

		// Two fish groups, switched on one after another.
		var groups = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			groups[i] = Make("FishGroup" + i, null, 4 * i, -3, 8);
			var group = Add<FishGroup>(groups[i]);
			group.fishKind = 3 + i;
			group.theFish = fish;
			group.fishMaterial = Materials("Fish", 5);
			groups[i].SetActive(false);
		}

		// Swallows, each one level down in the area that follows the player; one steered by keys.
		var area = Make("SwallowArea", null, 0, 8, 0);
		Add<SwallowArea>(area);
		var swallows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			swallows[i] = Make("Swallow", Make("Flock" + i, area, 0, 0, 0), 5 * i - 5, 2 * i, 5);
			if (i < 2) Add<SwallowInput>(swallows[i]);
			else Add<SwallowController>(swallows[i]);
			Add<SwallowOutput>(swallows[i]);
			var wings = Make("Wings", swallows[i], 0, 0, 0);
			Paint(wings, ambient.swallowMaterial);
			Add<SwallowFlapping>(swallows[i]).wings = wings.transform;
		}
		var swallowShadow = Make("SwallowShadow", null, 0, -8, 0);
		var wingsShadow = Make("WingsShadow", swallowShadow, 0, 0, 0);
		Paint(wingsShadow, ambient.swallowMaterial);
		var shadowPos = Add<ShadowPos>(swallowShadow);
		shadowPos.swallow = swallows[0].transform;
		shadowPos.wings = swallows[0].transform.GetChild(0);
		shadowPos.wingsShadow = wingsShadow.transform;

		// The player's model copied below the water, and local copies of its Jump0 and head on that copy.
		var playerShadow = Make("PlayerShadow", Make("WaterSpace", null, 0, 0, 0), 0, 0, 0);
		var mirror = Add<TransformAs>(playerShadow);
		mirror.targetT = model.transform;
		mirror.isShadow = false;
		var jumpShadow = Make("JumpShadow0", playerShadow, 0, 0, 0);
		Add<TransformAs>(jumpShadow).targetT = jump[0];
		var headShadow = Make("HeadShadow", jumpShadow, 0, 0, 0);
		Paint(headShadow);
		Add<TransformAs>(headShadow).targetT = head.transform;

		// The game's systems.
		var system = Make("GameSystem", null, 0, 0, 0);
		Add<GameInfo>(system);
		Add<GameState>(system);
		Add<AudioSource>(system);
		Add<SystemController>(system).escExit = true;
		Add<Restart>(system);
		Add<UnloadUnusedAssets>(system);
		Add<PrintQuality>(system);
		Add<PhysicsSetting>(system);
		Add<RainCreator>(system).theRainFall = rainFall;
		Add<InitializationController>(system).theObject = groups;
	}

	// A land block on the water: LandSet's 13 parts and the Land child that LandBoxSet fits.
	static GameObject Land(string name, GameObject parent, float x, float sx, float sy, float sz)
	{
		var land = Make(name, parent, x, 0, 0);
		Box(land, sx, sy, sz, 0);
		Add<LandSet>(land).part = Children(land, "Part", 13);
		Paint(Make("Land", land, 0, 0.5f * sy, 0));
		Add<LandBoxSet>(land);
		return land;
	}

	// A peach tree: the tree with its shadow, and a child that reports the tree's visibility.
	static GameObject Tree(GameObject parent, GameObject petal, float x, float y, float z)
	{
		var root = Make("PeachTree", parent, x, y, z);
		Box(root, 3, 5, 1, 2.5f);
		var setting = Add<PeachTreeSetting>(root);
		setting.peachtree = Materials("PeachTree", 16);
		setting.peachtree_hd = Materials("PeachTreeHD", 16);
		setting.peachtreeshadow = Materials("PeachTreeShadow", 16);
		setting.ifShadow = true;
		var quality = Add<TreeQuality>(root);
		quality.thePetal = petal;
		quality.petalMaterial = Materials("Petal", 3);
		Add<LookAtCamera>(root);
		var tree = Make("Tree", root, 0, 0, 0);
		Paint(tree);
		Mesh(tree);
		Add<ColorChange>(tree);
		var shadow = Make("TreeShadow", tree, 0, 0, 0);
		Paint(shadow);
		Mesh(shadow);
		Add<ColorChange>(shadow);
		shadow.SetActive(false);
		var sight = Make("Sight", root, 0, 2.5f, 0);
		Paint(sight);
		Add<IfVisible>(sight);
		return root;
	}

	// A house on the town's land: HouseSet's 21 parts and 10 parts it may drop, its shadow, and the fades.
	static void House(GameObject town, float x)
	{
		var house = Make("House", town, x, 0.2f, 7);
		Box(house, 8, 15, 6, 7.5f);
		Paint(house);
		var set = Add<HouseSet>(house);
		set.part = Children(house, "Part", 21);
		var details = Children(house, "Detail", 10);
		set.canBeDeletedPart = new GameObject[10];
		for (int i = 0; i < 10; i++) set.canBeDeletedPart[i] = details[i].gameObject;
		Add<HouseShadow>(house);
		Add<AlphaFade>(house);
		Add<KeepFade>(house);
	}
}
