/*
 * Builds each scene's objects in code and hands the builders to HeadlessPlayer. Register ties each
 * scene name to a builder, and the three level names share BuildLevel. Each builder makes a main
 * camera, then the objects and their scripts' fields, through helpers that make positioned
 * children, blank textures and centre-pivoted sprites. Content that should not wake while it is
 * being wired goes under roots that start inactive (UIParent, Level and the menu pages).
 * deleteAllPrefs has to be set before Start is built, because BuildStart copies it.
 */
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Unity's part of building each scene, as the editor's scene files would: the objects, the
	/// scripts' fields, and blank placeholder art. Prefabs stay out of the live scene.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Program passes this name to HeadlessPlayer.Start, so it must match a name registered
		/// below.
		/// </summary>
		public const string First = "Start";
		/// <summary>
		/// Each name becomes a scene built by BuildLevel, so adding a name adds another level scene
		/// with the same content.
		/// </summary>
		public static readonly string[] Levels = { "Iraq", "Syria", "Qaza" };

		/// <summary>
		/// LoadFirstMenu's inspector flag.
		/// </summary>
		public static bool deleteAllPrefs;

		/// <summary>
		/// Must run before HeadlessPlayer.Start, which Program calls with First right after.
		/// </summary>
		public static void Register()
		{
			HeadlessPlayer.RegisterScene("Start", BuildStart);
			HeadlessPlayer.RegisterScene("FirstMenu", BuildFirstMenu);
			HeadlessPlayer.RegisterScene("Stats", BuildStats);
			foreach (string level in Levels)
			{
				HeadlessPlayer.RegisterScene(level, BuildLevel);
			}
		}

		/// <summary>
		/// localPosition is set after parenting, so x and y are relative to the parent; with a null
		/// parent the object sits at the scene root at world x, y and z 0.
		/// </summary>
		static GameObject Make(string name, Transform parent, float x, float y)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>
		/// A blank texture of the given pixel size that carries the given name.
		/// </summary>
		static Texture2D Art(string name, int width, int height)
		{
			return new Texture2D(width, height) { name = name };
		}

		static Sprite Image(string name, int width, int height)
		{
			// The rect covers the whole texture and the pivot is its centre, so the sprite is
			// centred on its object; at Sprite.Create's default of 100 pixels per unit a 256 by 96
			// image is 2.56 by 0.96 units.
			Sprite sprite = Sprite.Create(Art(name, width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		static SpriteRenderer Show(GameObject go, Sprite sprite)
		{
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
			renderer.sprite = sprite;
			return renderer;
		}

		/// <summary>
		/// Returns the same object so the call can wrap Make; components added to an inactive
		/// object get no Awake until it is activated.
		/// </summary>
		static GameObject Inactive(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		static Camera MainCamera()
		{
			// Camera.main looks objects up by the MainCamera tag; at z -10 the camera faces the
			// sprites, which lie at z 0 unless placed otherwise.
			GameObject go = Make("Main Camera", null, 0, 0);
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0, 0, -10);
			return go.AddComponent<Camera>();
		}

		static GUIText Caption(string name, Transform parent, bool enabled)
		{
			// GUIText is placed by its position in viewport units, so 0.5, 0.5 is the screen's
			// centre while the parent sits at the origin; every call here passes enabled as false.
			GUIText text = Make(name, parent, 0.5f, 0.5f).AddComponent<GUIText>();
			text.enabled = enabled;
			return text;
		}

		/// <summary>
		/// A sprite, a box collider of the sprite's size and Button, named after the script's field.
		/// </summary>
		static Button MakeButton(string name, Transform parent, float x, float y)
		{
			GameObject go = Make(name, parent, x, y);
			Button button = go.AddComponent<Button>();
			button.imageButtonNormal = Image(name, 256, 96);
			button.imageButtonHover = Image(name + "_hover", 256, 96);
			button.spriteRenderer = Show(go, button.imageButtonNormal);
			// Matches the 256 by 96 sprite at 100 pixels per unit; if the image size above changes
			// and this does not, the clickable area and the picture disagree.
			go.AddComponent<BoxCollider2D>().size = new Vector2(2.56f, 0.96f);
			return button;
		}

		static GameObject Page(string name, Transform parent)
		{
			// Each menu page starts inactive, so its script wakes only when the page is activated.
			return Inactive(Make(name, parent, 0, 0));
		}

		// ---------------------------------------------------------------- Start

		static void BuildStart()
		{
			MainCamera();

			FontAssets fonts = Make("FontAssets", null, 0, 0).AddComponent<FontAssets>();
			fonts.englishFont = new Font("English");
			fonts.persianFont_extender = new Font("PersianExtender");
			fonts.persianFont_beirut = new Font("PersianBeirut");

			// The caption and icon both start disabled; LoadingManager switches loading on and off
			// through SetLoading around each scene load.
			LoadingDatabase loading = Make("LoadingDatabase", null, 0, 0).AddComponent<LoadingDatabase>();
			loading.guiCaption = Caption("LoadingCaption", loading.transform, false);
			loading.guiCaption.text = "Loading";
			loading.guiDatabase = Make("LoadingIcon", loading.transform, 0, 0).AddComponent<GUITexture>();
			loading.guiDatabase.texture = Art("loading", 64, 64);
			loading.guiDatabase.enabled = false;

			// Copies the static flag that Program sets from the command line; it is read when
			// Start is built, so a later change affects only later builds.
			Make("LoadFirstMenu", null, 0, 0).AddComponent<LoadFirstMenu>().deleteAllPrefs = deleteAllPrefs;
		}

		// ---------------------------------------------------------------- FirstMenu

		static void BuildFirstMenu()
		{
			MainCamera();
			UISceneActivate activate = Make("UI", null, 0, 0).AddComponent<UISceneActivate>();
			// UIParent starts inactive and the whole menu is built under it; after this scene
			// loads, LoadingManager calls UISceneActivate's Activate.
			Transform ui = Inactive(Make("UIParent", activate.transform, 0, 0)).transform;
			activate.uiParent = ui;

			SelectLanguagePage languagePage = Make("SelectLanguage", ui, 0, 0).AddComponent<SelectLanguagePage>();
			languagePage.backgroundNormal = Image("background", 1280, 720);
			languagePage.backgroundArabi = Image("background_arabic", 1280, 720);
			// The background renderer sits beside the page under UIParent, not on the page itself,
			// and starts on the normal image.
			languagePage.backgroundSprite = Show(Make("Background", ui, 0, 0), languagePage.backgroundNormal);

			// Menu and Splash both start inactive; Menu is made first so that the splash
			// controller can be given its transform.
			GameObject menu = Inactive(Make("Menu", ui, 0, 0));
			GameObject splash = Inactive(Make("Splash", ui, 0, 0));
			Show(splash, Image("splash", 512, 256));
			splash.AddComponent<SplashController>().menu = menu.transform;
			RuntimeAnimatorController splashClip = new RuntimeAnimatorController("SplashClip");
			// The splash clip's single event, FinishAnimation, is keyed to 2 seconds and waits on
			// no parameter, like a human's Escape in Clip.
			splashClip.AddEvent(null, 2f, "FinishAnimation");
			splash.AddComponent<Animator>().runtimeAnimatorController = splashClip;
			languagePage.splash = splash.transform;

			FirstMenuController controller = menu.AddComponent<FirstMenuController>();
			menu.AddComponent<QuitMessage>();
			// HighscorePage is given this same renderer below, so both scripts act on one tablet
			// object.
			controller.tablet = Show(Make("Tablet", menu.transform, 5.5f, 4f), Image("tablet", 300, 120));
			controller.usernameGuiText = Caption("Username", menu.transform, false);
			controller.ScoreGuiText = Caption("Score", menu.transform, false);

			// Each button is named after the field it fills, so names such as back_btn repeat on
			// several pages under different parents.
			FirstPage main = Page("MainPage", menu.transform).AddComponent<FirstPage>();
			controller.firstPage = main.transform;
			main.fight_btn = MakeButton("fight_btn", main.transform, -3f, 2f);
			main.profile_btn = MakeButton("profile_btn", main.transform, 0f, 2f);
			main.characters_btn = MakeButton("characters_btn", main.transform, 3f, 2f);
			main.scores_btn = MakeButton("scores_btn", main.transform, -3f, 0f);
			main.settings_btn = MakeButton("settings_btn", main.transform, 0f, 0f);
			main.exit_btn = MakeButton("exit_btn", main.transform, 3f, 0f);

			SelectWeaponPage weaponPage = Page("SelectWeaponPage", menu.transform).AddComponent<SelectWeaponPage>();
			weaponPage.shaher_btn = MakeButton("shaher_btn", weaponPage.transform, -3f, 2f);
			weaponPage.shaher_image = MakeButton("shaher_image", weaponPage.transform, -3f, 0.5f);
			weaponPage.sayad_btn = MakeButton("sayad_btn", weaponPage.transform, 3f, 2f);
			weaponPage.sayad_image = MakeButton("sayad_image", weaponPage.transform, 3f, 0.5f);
			weaponPage.start_btn = MakeButton("start_btn", weaponPage.transform, 3f, -3f);
			weaponPage.back_btn = MakeButton("back_btn", weaponPage.transform, -6f, -3.5f);

			SelectLevelPage levelPage = Page("SelectLevelPage", menu.transform).AddComponent<SelectLevelPage>();
			levelPage.iraq_btn = MakeButton("iraq_btn", levelPage.transform, -5f, 2f);
			levelPage.iraq_image_btn = MakeButton("iraq_image_btn", levelPage.transform, -5f, 0.5f);
			levelPage.syria_btn = MakeButton("syria_btn", levelPage.transform, 0f, 2f);
			levelPage.syria_image_btn = MakeButton("syria_image_btn", levelPage.transform, 0f, 0.5f);
			levelPage.qaza_btn = MakeButton("qaza_btn", levelPage.transform, 5f, 2f);
			levelPage.qaza_image_btn = MakeButton("qaza_image_btn", levelPage.transform, 5f, 0.5f);
			levelPage.selectWeapon = MakeButton("selectWeapon", levelPage.transform, 3f, -3f);
			levelPage.back_btn = MakeButton("back_btn", levelPage.transform, -6f, -3.5f);
			levelPage.weaponSelectPage = weaponPage.transform;
			// Lock and LevelText are made as prefabs, and LevelText has no parent.
			levelPage.lockSprite = HeadlessPlayer.AsPrefab(Show(new GameObject("Lock"), Image("lock", 64, 64)));
			levelPage.statsText = HeadlessPlayer.AsPrefab(Caption("LevelText", null, false));

			MainInfoPage infoPage = Page("InfoPage", menu.transform).AddComponent<MainInfoPage>();
			infoPage.friends_btn = MakeButton("friends_btn", infoPage.transform, -3f, 2f);
			infoPage.enemies_btn = MakeButton("enemies_btn", infoPage.transform, 0f, 2f);
			infoPage.weapon_btn = MakeButton("weapon_btn", infoPage.transform, 3f, 2f);
			infoPage.back_btn = MakeButton("back_btn", infoPage.transform, -6f, -3.5f);
			// Each gallery is its own page under Menu, built by Gallery; the info page holds only
			// their transforms.
			infoPage.weaponPage = Gallery("WeaponInfoPage", menu.transform, "weapon_shaher", "weapon_sayad");
			infoPage.enemyPage = Gallery("EnemyInfoPage", menu.transform, "enemy_1", "enemy_2");
			infoPage.friendsPage = Gallery("FriendInfoPage", menu.transform, "friend_1", "friend_2");

			ProfilePage profilePage = Page("ProfilePage", menu.transform).AddComponent<ProfilePage>();
			profilePage.newUser_btn = MakeButton("newUser_btn", profilePage.transform, 3f, 2f);
			profilePage.delete_btn = MakeButton("delete_btn", profilePage.transform, 3f, 0.5f);
			profilePage.back_btn = MakeButton("back_btn", profilePage.transform, -6f, -3.5f);

			HighscorePage highscorePage = Page("HighscorePage", menu.transform).AddComponent<HighscorePage>();
			highscorePage.refresh_btn = MakeButton("refresh_btn", highscorePage.transform, 3f, -3.5f);
			highscorePage.back_btn = MakeButton("back_btn", highscorePage.transform, -6f, -3.5f);
			highscorePage.rankingGuiText = Caption("Ranking", highscorePage.transform, false);
			highscorePage.tablet = controller.tablet;

			SettingsPage settingsPage = Page("SettingsPage", menu.transform).AddComponent<SettingsPage>();
			settingsPage.back_btn = MakeButton("back_btn", settingsPage.transform, -6f, -3.5f);

			// The main page's links are set last, once every page they point at exists, and before
			// Menu is ever activated.
			main.selectLevelPage = levelPage.transform;
			main.infosPage = infoPage.transform;
			main.profilePage = profilePage.transform;
			main.highscorePage = highscorePage.transform;
			main.settingPage = settingsPage.transform;
		}

		/// <summary>
		/// The image sprites' names are the keys of the localized images, as "InfoPage." + name.
		/// </summary>
		static Transform Gallery(string name, Transform parent, string firstImage, string secondImage)
		{
			Encyclopedia page = Page(name, parent).AddComponent<Encyclopedia>();
			page.back_btn = MakeButton("back_btn", page.transform, -6f, -3.5f);
			page.next_btn = MakeButton("next_btn", page.transform, 6f, -3.5f);
			// The renderer is created with a null sprite, so the gallery shows nothing until a
			// script sets one.
			page.background = Show(Make("Gallery", page.transform, 0, 0.5f), null);
			// Two images per gallery, each 256 by 96 like a button.
			page.images = new Sprite[] { Image(firstImage, 256, 96), Image(secondImage, 256, 96) };
			return page.transform;
		}

		// ---------------------------------------------------------------- Stats

		static void BuildStats()
		{
			MainCamera();
			UISceneActivate activate = Make("UI", null, 0, 0).AddComponent<UISceneActivate>();
			// As in FirstMenu, UIParent starts inactive and the stats page is built under it.
			activate.uiParent = Inactive(Make("UIParent", activate.transform, 0, 0)).transform;
			StatsPage stats = Make("StatsPage", activate.uiParent, 0, 0).AddComponent<StatsPage>();
			// The tablet and the star images are plain textures, not sprites.
			stats.tablet = Art("stats_tablet", 1024, 768);
			stats.onStarsGuiTexture = Art("star_on", 64, 64);
			stats.offStarsGuiTexture = Art("star_off", 64, 64);
		}

		// ---------------------------------------------------------------- Iraq, Syria, Qaza

		static void BuildLevel()
		{
			Camera camera = MainCamera();
			CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
			cameraController.xCameraLimit = 12f;
			cameraController.yCameraLimit = 3f;
			cameraController.sensitivity = 0.1f;
			cameraController.blurEffect = camera.gameObject.AddComponent<BlurEffect>();
			cameraController.blurEffect.enabled = false;
			// As a child at local 0, 0, the scope camera stays at the main camera's position when
			// it moves.
			Camera scopeCamera = Make("Scope Camera", camera.transform, 0, 0).AddComponent<Camera>();
			GameObject scope = Make("Scope", camera.transform, 0, 0);
			// The parent camera sits at z -10, so local z 10 puts the scope at world z 0, the
			// plane of the sprites.
			scope.transform.localPosition = new Vector3(0, 0, 10);
			Show(scope, Image("scope", 400, 400));

			// Level starts inactive, so the scripts under it wake only once it is switched on;
			// SniperView's Awake hides scope, so scope has to be assigned before then. The camera,
			// the scope and LevelManager stay outside Level.
			GameObject level = Inactive(Make("Level", null, 0, 0));

			CloudManager clouds = Make("Clouds", level.transform, 0, 0).AddComponent<CloudManager>();
			clouds.clouds = new Cloud[] { CloudPrefab("Cloud1"), CloudPrefab("Cloud2") };

			Fog fog = Make("Fog", level.transform, 0, -1f).AddComponent<Fog>();
			fog.startPositionX = 20f;
			fog.speed = 0.5f;
			Show(fog.gameObject, Image("fog", 1600, 200));

			SniperView sniperView = Make("SniperView", level.transform, 0, 0).AddComponent<SniperView>();
			sniperView.scope = scope;

			KeepBread breath = Make("KeepBread", level.transform, 0, 0).AddComponent<KeepBread>();
			breath.heartAudioSource = breath.gameObject.AddComponent<AudioSource>();
			breath.heartAudioSource.clip = new AudioClip("heart");
			breath.progressBarEmpty = Art("progress_empty", 100, 20);
			breath.progressBarFull = Art("progress_full", 100, 20);

			GameObject gui = Make("GUI", level.transform, 0, 0);
			gui.AddComponent<GUIManager>();
			GUIPortableScore portableScore = gui.AddComponent<GUIPortableScore>();
			portableScore.portableScore = HeadlessPlayer.AsPrefab(Caption("PortableScore", null, false));
			portableScore.speed = 0.1f;

			EnemyFactory factory = Make("EnemyFactory", level.transform, 0, 0).AddComponent<EnemyFactory>();
			// Eight points for humans, two per distance with one Standup and one Movable each; y
			// rises from -2.5 for Near through -1 and 0.5 to 2 or 2.5 for VeryFar.
			factory.spawnPoints = new SpawnPoint[]
			{
				Spawn(level, -10f, -2.5f, HumanDistanceType.Near, HumanMovementType.Movable),
				Spawn(level, 7f, -2.5f, HumanDistanceType.Near, HumanMovementType.Standup),
				Spawn(level, -4f, -1f, HumanDistanceType.Normal, HumanMovementType.Standup),
				Spawn(level, 11f, -1f, HumanDistanceType.Normal, HumanMovementType.Movable),
				Spawn(level, 2f, 0.5f, HumanDistanceType.Far, HumanMovementType.Movable),
				Spawn(level, -11.5f, 0.5f, HumanDistanceType.Far, HumanMovementType.Standup),
				Spawn(level, 5f, 2f, HumanDistanceType.VeryFar, HumanMovementType.Standup),
				Spawn(level, -7f, 2.5f, HumanDistanceType.VeryFar, HumanMovementType.Movable),
			};
			// Animals use their own two points, both Near and Movable.
			factory.spawnAnimalPoints = new SpawnPoint[]
			{
				Spawn(level, 0f, -2.8f, HumanDistanceType.Near, HumanMovementType.Movable),
				Spawn(level, 10f, -2.8f, HumanDistanceType.Near, HumanMovementType.Movable),
			};
			factory.enemies = new EnemyController[] { Human("Enemy1", HumanType.Enemy), Human("Enemy2", HumanType.Enemy), Human("Enemy3", HumanType.Enemy) };
			factory.civilians = new EnemyController[] { Human("Civilian1", HumanType.Civilian), Human("Civilian2", HumanType.Civilian) };
			factory.animals = new EnemyController[] { Human("Animal1", HumanType.Animal) };
			// Each clip fires Escape at its length: 8 seconds for Walk1, 10 for Walk2 and 6 for
			// Stand.
			factory.animatorList = new RuntimeAnimatorController[] { Clip("Walk1", 8f), Clip("Walk2", 10f), Clip("Stand", 6f) };
			factory.rangeTimeEnemyFactory = new Vector2(2f, 4f);
			factory.maxSynchEnemy = 4;
			// The Arrow prefab and its sprite share one object, and the renderer starts disabled.
			GameObject arrowObject = new GameObject("Arrow");
			factory.arrow = HeadlessPlayer.AsPrefab(arrowObject.AddComponent<Arrow>());
			factory.arrow.arrowSprite = Show(arrowObject, Image("arrow", 64, 64));
			factory.arrow.arrowSprite.enabled = false;

			// LevelManager stays active outside Level, and levelParent hands it the Level root.
			LevelManager levelManager = Make("LevelManager", null, 0, 0).AddComponent<LevelManager>();
			levelManager.cloudManager = clouds;
			levelManager.enemyFactory = factory;
			levelManager.levelTime = 60f;
			levelManager.levelParent = level.transform;
			// The pause menu is a prefab, and its menuBack is set through the returned component.
			levelManager.pauseMenu = HeadlessPlayer.AsPrefab(new GameObject("PauseMenu").AddComponent<PauseMenu>());
			levelManager.pauseMenu.menuBack = Art("pause_back", 1280, 720);

			// FireController shares LevelManager's object and starts disabled; it is given the
			// camera controller, the sniper view and the scope camera made above.
			FireController fire = levelManager.gameObject.AddComponent<FireController>();
			fire.enabled = false;
			fire.shotClips = new AudioClip[] { new AudioClip("shot1"), new AudioClip("shot2") };
			fire.bulletFall = new AudioClip("bullet_fall");
			fire.mainCameraController = cameraController;
			fire.sniperView = sniperView;
			fire.scopeCamera = scopeCamera;
			fire.shotParticles = new Transform[] { HeadlessPlayer.AsPrefab(Show(new GameObject("ShotParticle"), Image("shot", 32, 32))).transform };
		}

		static Cloud CloudPrefab(string name)
		{
			// Both clouds get the same bounds and differ only in name and sprite.
			Cloud cloud = HeadlessPlayer.AsPrefab(new GameObject(name).AddComponent<Cloud>());
			cloud.leftBound = -22f;
			cloud.rightBound = 22f;
			cloud.speedBound = new Vector2(0.5f, 1.5f);
			cloud.yBound = new Vector2(3f, 5f);
			Show(cloud.gameObject, Image(name, 300, 120));
			return cloud;
		}

		/// <summary>
		/// Nearer points show humans bigger.
		/// </summary>
		static SpawnPoint Spawn(GameObject level, float x, float y, HumanDistanceType distance, HumanMovementType movement)
		{
			// The name joins both enums, such as SpawnNearMovable, so two points with the same
			// pair get the same name.
			SpawnPoint point = Make("Spawn" + distance + movement, level.transform, x, y).AddComponent<SpawnPoint>();
			point.distanceType = distance;
			point.enemyType = movement;
			// The sorting layer is the enum member's name, such as Near.
			point.sortingLayer = distance.ToString();
			// For a distance whose number is 1 the scale is 1.0, for 2 it is 0.8, for 3 it is 0.6
			// and for 4 it is 0.4.
			point.scaleEnemy = 1.2f - 0.2f * (int)distance;
			return point;
		}

		/// <summary>
		/// The root holds EnemyController and the Animator; under it a child on the Character layer;
		/// under that the head, body and feet colliders and the sprite.
		/// </summary>
		static EnemyController Human(string name, HumanType type)
		{
			GameObject root = new GameObject(name);
			// AsPrefab is called on the bare root before any component is added, and its result is
			// not kept.
			HeadlessPlayer.AsPrefab(root);
			EnemyController human = root.AddComponent<EnemyController>();
			root.AddComponent<Animator>();
			human.humanType = type;
			GameObject character = Make("Character", root.transform, 0, 0);
			// Only this child gets the Character layer; the parts made under it keep the layer a
			// new GameObject starts with.
			character.layer = LayerMask.NameToLayer("Character");
			// The boxes are 0.6 wide and stacked: feet from -0.8 to -0.4, body from -0.4 to 0.6
			// and head from 0.6 to 1.0, touching without overlap inside the sprite's -1 to 1.
			human.colliders = new Collider2D[]
			{
				Part(character, "collider_head", 0.8f, 0.4f),
				Part(character, "collider_body", 0.1f, 1.0f),
				Part(character, "collider_feet", -0.6f, 0.4f),
			};
			// At 100 pixels per unit the 60 by 200 sprite is 0.6 by 2 units, the same width as the
			// colliders.
			human.enemySprite = Show(Make("Sprite", character.transform, 0, 0), Image(name, 60, 200));
			human.deathSounds = new AudioClip[] { new AudioClip("death") };
			human.recoilSounds = new AudioClip[] { new AudioClip("recoil") };
			return human;
		}

		static Collider2D Part(GameObject character, string colliderTag, float y, float height)
		{
			// The object is named after the tag without its prefix, so collider_head becomes head;
			// the tag keeps the full spelling of ColliderEnemyType's members.
			GameObject part = Make(colliderTag.Substring("collider_".Length), character.transform, 0, y);
			part.tag = colliderTag;
			BoxCollider2D collider = part.AddComponent<BoxCollider2D>();
			collider.size = new Vector2(0.6f, height);
			return collider;
		}

		/// <summary>
		/// A human leaves when its clip ends; once isDead is set it calls playDeathSound, then Dead.
		/// </summary>
		static RuntimeAnimatorController Clip(string name, float length)
		{
			RuntimeAnimatorController clip = new RuntimeAnimatorController(name);
			clip.AddEvent(null, length, "Escape");
			// playDeathSound and Dead both wait on isDead, half a second apart.
			clip.AddEvent("isDead", 0f, "playDeathSound");
			clip.AddEvent("isDead", 0.5f, "Dead");
			return clip;
		}
	}
}
