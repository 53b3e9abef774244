// The game's four scenes in build order, made in code as the scene files would hold them:
// 0 TheZero, 1 TheFirst, 2 GameScene, 3 ChooseHeroScene.
using UnityEngine;

namespace GameHost
{
	/// <summary>
	/// Hands the engine a builder for each scene name, and the order of registration is the scene
	/// index, so the LoadScene(0) call in Program starts TheZero. TheFirst builds the loaders and
	/// the services that last for the whole game. GameScene and ChooseHeroScene each make a fresh
	/// Kit, add cameras, input and the shared popup prefabs through Popups, and wire their own
	/// objects. Both call FillAll last, so the Kit fills a field only when the builder left it
	/// unset.
	/// </summary>
	public static class SceneBuilders
	{
		public static void Register()
		{
			Engine.AddScene("TheZero", TheZero);
			Engine.AddScene(Scenes.THE_FIRST, TheFirst);
			Engine.AddScene(Scenes.GAME, GameScene);
			Engine.AddScene(Scenes.CHOOSE_HERO, ChooseHeroScene);
		}

		/// <summary>The OpenUDID demo, outside the build order: the demo component and its camera.</summary>
		public static void OpenUDIDDemo()
		{
			// A bare tagged camera and the demo component; no Kit is used here, so no fields are
			// filled.
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("OpenUDIDDemo").AddComponent<Cshp_Demo_OpenUDID>();
		}

		static void TheZero()
		{
			// global:: reaches the game's TheZero class, which this method's own name hides inside
			// SceneBuilders.
			new GameObject("TheZero").AddComponent<global::TheZero>();
		}

		/// <summary>The loaders and the services that live on for the whole game (TheFirst keeps its object).</summary>
		static void TheFirst()
		{
			Kit kit = new Kit();
			kit.Cameras();
			GameObject loader = new GameObject("NextLevelLoader");
			NextLevelLoader next = loader.AddComponent<NextLevelLoader>();
			next.bar = kit.Part("LoadingBar", loader.transform);
			next.bar.transform.localScale = new Vector3(0, 1, 1);

			// Made with new GameObject rather than kit.Root, so Kit.FillAll would not reach it;
			// the components that need fields are filled one by one below, and the rest keep only
			// what is set here.
			GameObject first = new GameObject("TheFirst");
			// global:: is needed for the same reason as in TheZero; the loader made above is
			// handed over directly.
			first.AddComponent<global::TheFirst>().nextLevelLoader = next;
			first.AddComponent<GoalsOperations>().xmlData = (TextAsset)Resources.Load("GoalsData");
			first.AddComponent<Localizer>();
			first.AddComponent<BalanceLoaderOperations>().xmlData = (TextAsset)Resources.Load("BalanceData");
			first.AddComponent<AdMediationLoader>().xmlData = (TextAsset)Resources.Load("AdMediation");
			first.AddComponent<FlurryOperations>();
			first.AddComponent<AdsManager>();
			first.AddComponent<PurchaseOperations>();
			first.AddComponent<TransactionOperations>();
			first.AddComponent<ParseOperations>();
			first.AddComponent<DistimoOperations>();
			first.AddComponent<EtceteraOperations>();
			first.AddComponent<LocalNotificationsOperations>();
			first.AddComponent<PushNotificationOperations>();
			first.AddComponent<AchievementsAndScoresOperations>();
			first.AddComponent<SharingOperations>();
			first.AddComponent<CollectData>();
			kit.Fill(first.AddComponent<FontLocalizer>());
			// SoundManager and CherrySoundManager sit under the TheFirst object; BackgroundMusic
			// gets a null parent and stays a root object.
			Sound<SoundManager>(kit, "SoundManager", first.transform);
			Sound<CherrySoundManager>(kit, "CherrySoundManager", first.transform);
			Sound<BackgroundMusic>(kit, "BackgroundMusic", null);
		}

		static void Sound<T>(Kit kit, string name, Transform parent) where T : MonoBehaviour
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.AddComponent<AudioSource>();
			kit.Fill(go.AddComponent<T>());
		}

		/// <summary>The title screen and the run: cameras, input, popups, HUD, level and its controllers.</summary>
		static void GameScene()
		{
			Kit kit = new Kit();
			kit.Cameras();
			kit.Input();
			// Runs before the title, HUD and level are added with Single, so when the popup
			// prefabs are filled only the main camera and PopupManager are registered scene
			// components; fields of other component types inside the prefabs get child parts of
			// their own.
			Popups(kit);

			TitleMain title = kit.Single<TitleMain>("TitleMain");
			// The buttons come in once the intro is over.
			title.mainMenuButton = kit.Part("mainMenuButton", title.transform).AddComponent<MainMenuButton>();
			title.coinButton = kit.Part("coinButton", title.transform);
			title.coinButton.AddComponent<CoinButton>();
			title.chooseBugButton = kit.Part("chooseBugButton", title.transform);
			title.chooseBugButton.AddComponent<ChooseBugButton>();
			title.friendsButton = kit.Part("friendsButton", title.transform);
			title.friendsButton.AddComponent<FriendsButton>();
			title.eyes = kit.Part("eyes", title.transform).AddComponent<AnimateTiledTexture>();
			ButterflyPath butterfly = kit.Part("butterFly", title.transform).AddComponent<ButterflyPath>();
			// Follows the "ButterflyPath" path added near the end of this builder, whose first and
			// last nodes are both the origin, so the loop closes.
			butterfly.pathName = "ButterflyPath";
			butterfly.time = 10;
			kit.Part("wing", butterfly.transform).AddComponent<ButterflyWing>();
			title.butterFly = butterfly;
			foreach (GameObject button in new[] { title.mainMenuButton.gameObject, title.coinButton, title.chooseBugButton, title.friendsButton })
				button.SetActive(false);
			// Pinned to the HUD's lower corners, the sides they slide in from.
			Align(title.mainMenuButton.gameObject, HAlign.Right);
			Align(title.friendsButton, HAlign.Left);
			title.logo = kit.Part("logo", title.transform);
			title.logo.transform.position = new Vector3(0, 9, 0);

			// Off the screen's right edge until it slides in to x = 0.
			kit.Single<TapToPlay>("TapToPlay").transform.position = new Vector3(10, -2, 0);
			GameHud hud = kit.Single<GameHud>("GameHud");
			hud.lightningButton = kit.Part("lightningButton", hud.transform);
			kit.Single<LightningCount>("lightningCount", hud.lightningButton.transform);
			// The HUD starts inactive, and Track.Build still adds the run's HUD pieces under it.
			hud.gameObject.SetActive(false);
			LevelController level = kit.Single<LevelController>("LevelController");
			kit.Single<ModulePool>("ModulePool");
			// Puts the bug and the pickup prefabs in place, filling the fields of the Prefabs
			// component, and adds the track sections only on the first build.
			Track.Build(kit, hud, level, kit.Single<Prefabs>("Prefabs"));
			kit.Single<BonusSystem>("BonusSystem");
			kit.Single<MagnetContoller>("MagnetController");
			kit.Single<LightningController>("LightningController").gameObject.AddComponent<AudioSource>();
			kit.Single<MistController>("MistController");
			kit.Single<ShieldController>("ShieldController");
			kit.Single<DrunkController>("DrunkController");

			kit.Path("TitleCameraIntro", new Vector3(-3, 3, -8), new Vector3(-1, 2, -5), new Vector3(0.3f, 0.91f, -2.6f));
			kit.Path("ButterflyPath", new Vector3(0, 0, 0), new Vector3(1, 0.5f, 0), new Vector3(0, 1, 0), new Vector3(-1, 0.5f, 0), new Vector3(0, 0, 0));
			kit.FillAll();
		}

		static void Align(GameObject button, HAlign side)
		{
			HUDAlign align = button.AddComponent<HUDAlign>();
			align.hAlign = side;
			align.vAlign = VAlign.Bottom;
			align.baseX = 0.7f;
			align.baseY = 0.7f;
		}

		/// <summary>The hero chooser: the three heroes along the "ChooseCharArc" path, and its popups.</summary>
		static void ChooseHeroScene()
		{
			Kit kit = new Kit();
			kit.Cameras();
			kit.Input();
			Popups(kit);
			ChooseHeroPopup chooser = kit.Single<ChooseHeroPopup>("ChooseHeroPopup");
			chooser.loadingScreen = kit.Part("loadingScreen", chooser.transform);
			chooser.loadingScreen.SetActive(false);
			chooser.upgradesCount = kit.Part("upgradesCount", chooser.transform);
			chooser.upgradesCountText = kit.Part("upgradesCountText", chooser.upgradesCount.transform).AddComponent<CCText>();
			// The camera stands camOffset further for each hero; the code walks the arc shifted by
			// 0.5 in z per hero, so the arc leads from one stand to the next.
			chooser.characters = new Character[CharacterData.BUGS_IDS.Length];
			// Worked through for i = 0, 1, 2 with (0, -1, 4) added: heroes stand at (0, 0, 0), (0,
			// 0, 0.5) and (0, 0, 1), each four ahead of its camera stand and one below it.
			chooser.startCamPoint = new Vector3(0, 1, -4);
			chooser.camOffset = new Vector3(0, 0, 0.5f);
			for (int i = 0; i < chooser.characters.Length; i++)
			{
				chooser.characters[i] = kit.Part("Bug" + (i + 1)).AddComponent<Character>();
				chooser.characters[i].transform.position = chooser.startCamPoint + i * chooser.camOffset + new Vector3(0, -1, 4);
			}
			// Starts at startCamPoint and ends one camOffset further at z -3.5, bending out to x
			// 1.5 on the way.
			kit.Path("ChooseCharArc", new Vector3(0, 1, -4), new Vector3(1.5f, 1.5f, -3.75f), new Vector3(0, 1, -3.5f));
			kit.FillAll();
		}

		static void Popups(Kit kit)
		{
			// Made with Single, so it is the PopupManager that other fields of that type in the
			// scene are filled with.
			PopupManager m = kit.Single<PopupManager>("PopupManager");
			m.hudCam = kit.hud;
			m.mainMenuPrefab = PopupPrefabs.MainMenu(kit);
			m.settingsPopupPrefab = PopupPrefabs.Settings(kit);
			// Generic popups: a part carrying the listed components, each filled by Kit.Prefab.
			m.statisticsPopupPrefab = kit.Prefab("StatisticsPopup", typeof(StatisticsPopup));
			m.pausePopupPrefab = kit.Prefab("PausePopup", typeof(PausePopup), typeof(PauseGoals));
			m.continuePopupPrefab = kit.Prefab("ContinuePopup", typeof(ContinuePopup), typeof(AudioSource));
			m.yesNoPopupPrefab = kit.Prefab("YesNoPopup", typeof(YesNoPopup));
			m.endGamePopupPrefab = PopupPrefabs.EndGame(kit);
			m.storePopupPrefab = PopupPrefabs.Store(kit);
			m.upgradesPopupPrefab = PopupPrefabs.Upgrades(kit);
			m.goalsPopupPrefab = PopupPrefabs.Goals(kit);
			m.completedGoalsPopupPrefab = PopupPrefabs.CompletedGoals(kit);
			m.okPopupPrefab = kit.Prefab("OkPopup", typeof(OkPopup));
			m.bonusPrefab = kit.Prefab("BonusPopup", typeof(BonusPopup));
			m.freePopupPrefab = kit.Prefab("FreePopup", typeof(FreePopup));
			// No component types are given, so this is a plain part with only a renderer and a
			// collider.
			m.coinSurprisePrefab = kit.Prefab("CoinSurprisePopup");
			m.chooseBugPopupPrefab = kit.Prefab("ChooseBugPopup");
			m.friendsPopupPrefab = PopupPrefabs.Friends(kit);
		}
	}
}
