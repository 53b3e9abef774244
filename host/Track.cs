// The run's part of GameScene: the bug, the pickup and obstacle prefabs, the HUD pieces the run
// drives, and the track sections ModulePool loads from Resources "Modules". Each section is a
// plain straight piece with three lanes (x -1, 0, 1), 20 units long on z.
using UnityEngine;

namespace GameHost
{
	public static class Track
	{
		const float Length = 20f;

		public static void Build(Kit kit, GameHud hud, LevelController level, Prefabs prefabs)
		{
			// The bug stands at the start of the starting section, where the level is.
			Character bug = kit.Single<Character>("Bug");
			bug.tag = "Player";
			Box(bug.gameObject, new Vector3(0.5f, 0.5f, 0.5f));

			level.loadingScreen = kit.Part("loadingScreen", level.transform);
			level.loadingScreen.SetActive(false);
			hud.boldEffect = kit.Part("boldEffect", hud.transform);
			hud.boldEffect.AddComponent<ParticleEmitter>();
			ComboAnimation combo = kit.Single<ComboAnimation>("comboAnimation", hud.transform);
			combo.camera = kit.hud;
			combo.comboTextObject = kit.Part("comboText", combo.transform);
			kit.Fill(combo.comboTextObject.AddComponent<CCText>());
			combo.comboSystem = kit.Part("comboSystem", combo.transform).AddComponent<ParticleSystem>();

			prefabs.redCherryPrefab = Cherry(kit, "redCherry", CherryType.RED);
			prefabs.yellowCherryPrefab = Cherry(kit, "yellowCherry", CherryType.YELLOW);
			prefabs.greenCherryPrefab = Cherry(kit, "greenCherry", CherryType.GREEN);
			prefabs.flashPrefab = PowerUp(kit, "flash");
			prefabs.magnetPrefab = PowerUp(kit, "magnet");
			prefabs.melonPrefab = PowerUp(kit, "melon");
			prefabs.shieldPrefab = PowerUp(kit, "shield");
			prefabs.mistPrefab = PowerUp(kit, "mist");
			prefabs.drunkenPrefab = PowerUp(kit, "drunken");

			// Prefab assets stay registered for the whole game; the scene is built again for each run.
			if (Resources.LoadAll("Modules", typeof(GameObject)).Length == 0) Sections(kit);
		}

		static GameObject Cherry(Kit kit, string name, CherryType type)
		{
			GameObject prefab = kit.Prefab(name, typeof(global::Cherry));
			prefab.GetComponent<global::Cherry>().cherryType = type;
			Box(prefab, new Vector3(0.5f, 0.5f, 0.5f));
			return prefab;
		}

		static GameObject PowerUp(Kit kit, string id)
		{
			GameObject prefab = kit.Prefab(id, typeof(global::PowerUp));
			prefab.GetComponent<global::PowerUp>().powerUpId = id;
			Box(prefab, new Vector3(0.5f, 0.5f, 0.5f));
			return prefab;
		}

		/// <summary>A box standing on the ground at the object's position.</summary>
		static void Box(GameObject go, Vector3 size)
		{
			BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			box.center = new Vector3(0, size.y / 2, 0);
		}

		static void Sections(Kit kit)
		{
			GameObject rock = kit.Prefab("rock", typeof(CollisionObject));
			Box(rock, new Vector3(0.8f, 0.6f, 0.4f));

			Module start = Section("moduleStart", new[] { "moduleEasy_1" }, new[] { "module_1" }, "", rock);
			start.startingModule = true;
			Module tutorial = Section("moduleTutorial_1", new[] { "moduleEasy_1" }, new[] { "module_1" }, "", rock);
			Module easy1 = Section("moduleEasy_1", new[] { "moduleEasy_2" }, new[] { "module_1" }, "moduleTransition", rock);
			Module easy2 = Section("moduleEasy_2", new[] { "moduleEasy_1" }, new[] { "module_1" }, "moduleTransition", rock);
			Module normal1 = Section("module_1", new[] { "moduleEasy_1" }, new[] { "module_2" }, "moduleTransition", rock);
			Module normal2 = Section("module_2", new[] { "moduleEasy_1" }, new[] { "module_1" }, "moduleTransition", rock);
			Obstacle(kit, easy1, 0, 2);
			Obstacle(kit, easy2, 1);
			Obstacle(kit, normal1, 2);
			Obstacle(kit, normal2, 1);
			// A gap in the left lane from z 12 to 16, past the trigger halfway (a save puts the bug at the end
			// of the gap), and a bridge piece that falls in the middle lane.
			Module transition = Section("moduleTransition", new[] { "moduleEasy_1" }, new[] { "module_1" }, "", rock, 12f, 16f);
			GameObject piece = kit.Part("bridgePiece", transition.transform);
			piece.transform.localPosition = new Vector3(0, -0.1f, 10);
			Box(piece, new Vector3(0.9f, 0.1f, 2f));
			transition.bridgeFall = new[] { piece.AddComponent<BridgeFall>() };

			foreach (Module m in new[] { start, tutorial, easy1, easy2, normal1, normal2, transition })
				Resources.Add("Modules", m.gameObject);
		}

		/// <summary>A section: lanes of path points and fruit slots, obstacle and pickup places, and the
		/// trigger halfway that asks for the next section, to be placed at the end.</summary>
		static Module Section(string name, string[] easy, string[] normal, string transition, GameObject obstacle, float gapFrom = 0, float gapTo = 0)
		{
			GameObject root = new GameObject(name);
			Module module = root.AddComponent<Module>();
			module.possibleEasyNextModules = easy;
			module.possibleNextModules = normal;
			module.transitionNextModule = transition;
			module.pathObj = new GameObject[3];
			module.fruitObj = new GameObject[3];
			for (int lane = 0; lane < 3; lane++)
			{
				bool gap = lane == 0 && gapTo > gapFrom;
				module.pathObj[lane] = Child(root, "path" + lane, new Vector3(lane - 1, 0, 0));
				module.pathObj[lane].AddComponent<Path>();
				// Points 2 apart: the gap's inner points are dummies, so are the segments on both sides.
				for (float z = 0; z <= Length; z += 2)
					Child(module.pathObj[lane], "point", new Vector3(0, 0, z)).AddComponent<PathPoint>().isDummy = gap && z > gapFrom && z < gapTo;
				module.fruitObj[lane] = Child(root, "fruits" + lane, new Vector3(lane - 1, 0, 0));
				module.fruitObj[lane].AddComponent<FruitPath>();
				for (int z = 3; z < 19; z++)
					Child(module.fruitObj[lane], "fruit", new Vector3(0, 0, z)).AddComponent<FruitPoint>().isDummy = gap && z >= gapFrom && z <= gapTo;
			}

			module.obstaclePositionsObj = Child(root, "obstaclePositions", Vector3.zero);
			Child(module.obstaclePositionsObj, "place", new Vector3(-1, 0, 12));
			Child(module.obstaclePositionsObj, "place", new Vector3(1, 0, 17));
			module.obstaclesPrefabs = new[] { obstacle };
			module.powerUpPositionObj = new[] { Child(root, "powerUpPlace", new Vector3(-1, 0, 8)), Child(root, "powerUpPlace", new Vector3(1, 0, 14)) };
			module.powerDownPositionObj = new[] { Child(root, "powerDownPlace", new Vector3(0, 0, 16)) };

			PathTaken taken = Child(root, "pathTaken", new Vector3(0, 0, Length / 2)).AddComponent<PathTaken>();
			Box(taken.gameObject, new Vector3(4, 2, 0.5f));
			taken.nextModulePosition = Child(root, "nextModulePosition", new Vector3(0, 0, Length));
			module.pathTaken = new[] { taken };
			module.collisionObject = new CollisionObject[0];
			module.bridgeFall = new BridgeFall[0];
			return module;
		}

		/// <summary>Obstacles that are part of the section, near its end, in the given lanes.</summary>
		static void Obstacle(Kit kit, Module module, params int[] lanes)
		{
			module.collisionObject = new CollisionObject[lanes.Length];
			for (int i = 0; i < lanes.Length; i++)
			{
				GameObject log = kit.Part("log", module.transform);
				log.transform.localPosition = new Vector3(lanes[i] - 1, 0, 15);
				Box(log, new Vector3(0.8f, 0.6f, 0.4f));
				module.collisionObject[i] = log.AddComponent<CollisionObject>();
			}
		}

		static GameObject Child(GameObject parent, string name, Vector3 localPosition)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = localPosition;
			return go;
		}
	}
}
