// The host's scenes, built in code as the engine's scene files would hold them: Boot (the framework
// and the menus, kept across loads), Game (the level) and FacebookExample (the SDK's example menus).
using System;
using System.Reflection;
using SimpleFramework;
using SimpleFramework.UI;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each builder is a parameterless method registered with Engine under a scene name. It creates
/// root objects and fills the public fields that a serialized scene would otherwise hold.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before any scene loads, and Commands.Start calls it first. The scene name Game maps
	/// to Level, so GlobalMenu.ChangeLevel's LoadLevel("Game", 0) rebuilds the level through this
	/// table.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Boot", Boot);
		Engine.RegisterScene("Game", Level);
		Engine.RegisterScene("FacebookExample", FacebookExample);
	}

	/// <summary>
	/// All components are added when the object is constructed, before it is parented. A null
	/// parent leaves it a root object.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>
	/// Looked up again on each use, not cached. It gives null when no such font is under Resources,
	/// because Resources.Load returns null and the as cast keeps it.
	/// </summary>
	static TMP_FontAsset Font { get { return Resources.Load("LiberationSans SDF", typeof(TMP_FontAsset)) as TMP_FontAsset; } }

	/// <summary>
	/// With a key, it adds the localizing component that matches the text type:
	/// LocalizedTextMeshPro for world-space TextMeshPro, and LocalizedTextMeshProUGUI for any other
	/// TMP_Text.
	/// </summary>
	static T Text<T>(string name, Transform parent, string localizedKey = null) where T : TMP_Text
	{
		GameObject go = Make(name, parent, typeof(T));
		T text = go.GetComponent<T>();
		text.font = Font;
		if (localizedKey != null)
		{
			Type localized = typeof(T) == typeof(TextMeshPro) ? typeof(LocalizedTextMeshPro) : typeof(LocalizedTextMeshProUGUI);
			// Reflection is needed because the component type is picked at run time. localizedKey
			// must be a public field, or GetField returns null and SetValue throws.
			localized.GetField("localizedKey").SetValue(go.AddComponent(localized), localizedKey);
		}
		return text;
	}

	/// <summary>
	/// The extra component types go on before the Button. The listener is the menu method passed
	/// in, so a tap from the host's tap command on this object ends in, for example,
	/// GlobalMenu.Play.
	/// </summary>
	static GameObject Button(string name, Transform parent, UnityAction onClick, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	/// <summary>
	/// The path is relative to Resources and has no extension. The result is null when nothing is
	/// found there.
	/// </summary>
	static TextAsset TextFile(string path) { return Resources.Load(path, typeof(TextAsset)) as TextAsset; }

	/// <summary>
	/// The level-clear overlay is built before the start menu because the menu's levelClearText
	/// field points at it.
	/// </summary>
	static void Boot()
	{
		Make("GameDataController", null, typeof(GameDataController));
		Make("GameController", null, typeof(GameController));

		SoundEngine soundEngine = Make("SoundEngine", null).AddComponent<SoundEngine>();
		// The mixer and its two groups are plain objects that carry only a name.
		soundEngine.masterMixer = new AudioMixer { name = "Master" };
		soundEngine.SFXAudioMixer = new AudioMixerGroup { name = "SFX" };
		soundEngine.BGMAudioMixer = new AudioMixerGroup { name = "BGM" };

		Sounds sounds = Make("Sounds", null, typeof(DontDestroy)).AddComponent<Sounds>();
		// Every public AudioClip field of Sounds gets a clip named after that field. BGM is an
		// array, not an AudioClip field, so it is skipped here and filled below with ten clips,
		// BGM0 to BGM9.
		foreach (FieldInfo f in typeof(Sounds).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(sounds, new AudioClip(f.Name));
		sounds.BGM = new AudioClip[10];
		for (int i = 0; i < sounds.BGM.Length; i++)
			sounds.BGM[i] = new AudioClip("BGM" + i);

		Make("LoadingScreen", null, typeof(LoadingScreen));

		SceneTransitionEffects transitions = Make("SceneTransitionEffects", null, typeof(DontDestroy)).AddComponent<SceneTransitionEffects>();
		// SceneTransitionEffects addresses these by index: 0 is FadeToWhite and 1 is
		// FadeToWhiteHighscore. Both carry the same effect component.
		transitions.effects = new[]
		{
			Make("FadeToWhite", transitions.transform, typeof(Canvas), typeof(CanvasGroup), typeof(TransitionEffectFadeToWhite)),
			Make("FadeToWhiteHighscore", transitions.transform, typeof(Canvas), typeof(CanvasGroup), typeof(TransitionEffectFadeToWhite)),
		};

		Make("EventSystem", null, typeof(EventSystem), typeof(DontDestroy));
		Make("FacebookController", null, typeof(FacebookController), typeof(DontDestroy));
		// XMLServerData derives from XMLData, so this is the object GlobalMenu.ChangeLevel finds
		// to count the levels in Data. Fonts feeds LocalizedFonts.
		Make("XMLServerData", null, typeof(DontDestroy)).AddComponent<XMLServerData>().xmlFile = TextFile("Data");
		Make("LocalizedFonts", null, typeof(DontDestroy)).AddComponent<LocalizedFonts>().xmlFile = TextFile("Fonts");

		LevelClearTextClear levelClearText = Make("LevelClearText", null, typeof(DontDestroy)).AddComponent<LevelClearTextClear>();
		// Two localized texts and a plain square make up the overlay. Each gets a CanvasGroup and
		// starts inactive. GlobalMenu calls Show on this overlay when START returns after a
		// cleared level.
		levelClearText.animatingText = new[]
		{
			Text<TextMeshProUGUI>("ClearText", levelClearText.transform, "Level.Clear").gameObject,
			Text<TextMeshProUGUI>("NewHighscoreText", levelClearText.transform, "Level.NewHighscore").gameObject,
			Make("ClearSquare", levelClearText.transform),
		};
		foreach (GameObject overlay in levelClearText.animatingText)
		{
			overlay.AddComponent<CanvasGroup>();
			overlay.SetActive(false);
		}

		// GlobalMenu enables this Canvas in START and disables it in LEVEL. Commands.Show treats a
		// disabled Canvas as hiding every text beneath it.
		GlobalMenu menu = Make("StartMenu", null, typeof(Canvas), typeof(DontDestroy)).AddComponent<GlobalMenu>();
		menu.levelClearText = levelClearText;
		// Play and Replay share menu.Play, which resets the time scale to 1. They differ only in
		// their extra component.
		Button("Play", menu.transform, menu.Play, typeof(LevelButtonPlay));
		Button("Replay", menu.transform, menu.Play, typeof(LevelButtonReplay));
		// Next and Prev move the saved level by one. ChangeLevel ignores a move below 0, past the
		// highest unlocked level, or past the last Level in the XML.
		Button("Next", menu.transform, menu.NextLevel, typeof(RectTransform), typeof(LevelButtonNext));
		Button("Prev", menu.transform, menu.PrevLevel, typeof(RectTransform), typeof(LevelButtonPrev));
		Text<TextMeshProUGUI>("LevelLabel", menu.transform, "Menu.Level");
		// GlobalMenu calls Invalidate on this item after each level change and on each return to
		// START.
		menu.menuItemLevel = Make("MenuItemLevel", menu.transform).AddComponent<MenuItemLevel>();
		menu.menuItemLevel.levelCurrentTextfield = Text<TextMeshProUGUI>("LevelCurrent", menu.menuItemLevel.transform);
		menu.menuItemLevel.levelTotalTextfield = Text<TextMeshProUGUI>("LevelTotal", menu.menuItemLevel.transform);

		MenuButtons buttons = Make("MenuButtons", menu.transform).AddComponent<MenuButtons>();
		Transform b = buttons.transform;
		buttons.worldRankingButton = Make("WorldRanking", b);
		buttons.soundToggleButton = Make("SoundToggle", b);
		SoundToggleButton toggle = buttons.soundToggleButton.AddComponent<SoundToggleButton>();
		toggle.on = Make("SoundOn", toggle.transform);
		toggle.off = Make("SoundOff", toggle.transform);
		buttons.achievementsButton = Make("Achievements", b);
		buttons.settingsButton = Make("Settings", b);
		buttons.rateButton = Make("Rate", b);
		buttons.shareButton = Make("Share", b);
		buttons.shareOnFacebookButton = Make("ShareOnFacebook", b, typeof(FacebookShareButton));
		buttons.appInviteFacebookButton = Make("AppInviteFacebook", b);
		buttons.gameCenterButton = Make("GameCenter", b);
		// bottomButtons holds four of the button objects created above, the same objects, not
		// copies.
		buttons.bottomButtons = new[] { buttons.worldRankingButton, buttons.achievementsButton, buttons.rateButton, buttons.shareButton };

		Scoreboard scoreboard = Make("Scoreboard", null, typeof(Canvas), typeof(CanvasGroup), typeof(DontDestroy)).AddComponent<Scoreboard>();
		scoreboard.panel1 = Make("Panel1", scoreboard.transform, typeof(RectTransform));
		scoreboard.scoreTextfield = Text<TextMeshProUGUI>("Score", scoreboard.panel1.transform);
		scoreboard.totalHighscore = Make("TotalHighscore", scoreboard.transform);
		Text<TextMeshProUGUI>("TotalHighscoreLabel", scoreboard.totalHighscore.transform, "Menu.TotalHighscore");
		scoreboard.totalHighscoreTextfield = Text<TextMeshProUGUI>("TotalHighscoreValue", scoreboard.totalHighscore.transform);
		scoreboard.scoreImprovent = Text<TextMeshProUGUI>("ScoreImprovement", scoreboard.totalHighscore.transform);

		InGameMenu inGameMenu = Make("InGameMenu", null, typeof(Canvas), typeof(DontDestroy)).AddComponent<InGameMenu>();
		Button("Pause", inGameMenu.transform, inGameMenu.Pause);

		DialogWindow dialog = Make("DialogWindow", null, typeof(Canvas), typeof(DontDestroy)).AddComponent<DialogWindow>();
		dialog.background = Make("DialogBackground", dialog.transform).AddComponent<GUIButton>();
		dialog.titleTextfield = Text<TextMeshProUGUI>("DialogTitle", dialog.transform);
		dialog.buttonsHolder = Make("DialogButtons", dialog.transform);
		dialog.prefabButton = Make("DialogButton", null);
		Text<TextMeshProUGUI>("DialogButtonLabel", dialog.prefabButton.transform);
		// Every object used as a template goes through MakeAsset: this dialog button, the brick,
		// and the five particle systems.
		Engine.MakeAsset(dialog.prefabButton);
	}

	/// <summary>
	/// KillScript goes on each effect along with the caller's extra components. The ParticleSystem
	/// is returned because VFXParticles' fields and its Spawn method take that type.
	/// </summary>
	static ParticleSystem Particles(string name, params Type[] components)
	{
		GameObject go = Make(name, null, components);
		go.AddComponent<KillScript>();
		return go.AddComponent<ParticleSystem>();
	}

	static void Level()
	{
		GameObject rig = Make("CameraRig", null, typeof(MainCameraRig));
		// An orthographic size of 8 is half the view height, so the camera shows 16 world units
		// vertically.
		Make("Camera", rig.transform, typeof(Camera), typeof(MainCamera)).GetComponent<Camera>().orthographicSize = 8f;

		GameObject brick = Make("Brick", null, typeof(Brick), typeof(BoxCollider2D));
		Make("BrickSprite", brick.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color32(5, 14, 48, 255);
		Engine.MakeAsset(brick);
		BrickSpawner spawner = Make("BrickSpawner", null).AddComponent<BrickSpawner>();
		spawner.prefab = brick.GetComponent<Brick>();
		// Commands.Drag circles a finger round this object's screen position, and Commands.Hit
		// picks bricks from its bricks list.
		spawner.container = Make("BrickContainer", null, typeof(DragRotateSlowDown)).AddComponent<BrickContainer>();

		Ball ball = Make("Ball", null, typeof(Rigidbody2D), typeof(CircleCollider2D)).AddComponent<Ball>();
		ball.sprite = Make("BallSprite", ball.transform, typeof(SpriteRenderer));
		Make("Eyes", ball.sprite.transform, typeof(SpriteRenderer), typeof(CharacterEyes));
		Make("Trail", ball.transform, typeof(TrailRenderer));
		// Commands.Miss finds this trigger by the name OutOfBounds and sends its collider to the
		// ball's OnTriggerEnter2D, so the name has to stay. It sits 12 units below the origin.
		GameObject outOfBounds = Make("OutOfBounds", null, typeof(BoxCollider2D));
		outOfBounds.GetComponent<BoxCollider2D>().isTrigger = true;
		outOfBounds.transform.position = new Vector3(0f, -12f, 0f);

		Make("LevelController", null, typeof(LevelController));

		VFXParticles vfx = Make("VFXParticles", null).AddComponent<VFXParticles>();
		vfx.brickFirstTouched = Particles("BrickFirstTouched");
		vfx.brickBlackGrains = Particles("BrickBlackGrains");
		vfx.brickGlitter = Particles("BrickGlitter");
		vfx.playerRespawn = Particles("PlayerRespawn");
		vfx.playerRespawn.gameObject.AddComponent<PSFXPlayerRespawn>().flare = Make("Flare", vfx.playerRespawn.transform, typeof(SpriteRenderer));
		vfx.confetti = Particles("Confetti", typeof(UnscaledTimeParticleSystem), typeof(PSFXConfetti));
		// VFXParticles.Spawn instantiates these prefabs as its own children, which
		// RemoveAllParticleChildren later destroys.
		foreach (ParticleSystem prefab in new[] { vfx.brickFirstTouched, vfx.brickBlackGrains, vfx.brickGlitter, vfx.playerRespawn, vfx.confetti })
			Engine.MakeAsset(prefab.gameObject);

		Tutorial tutorial = Make("Tutorial", null).AddComponent<Tutorial>();
		tutorial.rotationGraphics = Make("RotationGraphics", tutorial.transform, typeof(SpriteRenderer));
		// Because this is TextMeshPro rather than the UGUI type, Text adds LocalizedTextMeshPro
		// for the key.
		Text<TextMeshPro>("TutorialText", tutorial.transform, "Tutorial.Rotate");
	}

	static void FacebookExample()
	{
		GameObject menus = Make("FacebookExample", null);
		// Each menu type is looked up by its full name in the assembly that holds GameController.
		// GetType returns null for a name it does not find there.
		foreach (string menu in new[] { "AccessTokenMenu", "AppEvents", "AppLinks" })
			menus.AddComponent(typeof(GameController).Assembly.GetType("Facebook.Unity.Example." + menu));
	}
}
