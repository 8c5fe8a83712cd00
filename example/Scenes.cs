/*
 * Builds every scene and prefab in code. Register hands Host one builder method per scene name,
 * and each builder creates its objects with Obj, attaches components and fills the fields the
 * scripts read. The prefab methods make templates through Host.MakePrefab and are wired into
 * script fields, mostly on GameControllerScript in Level. The helpers at the bottom fix shared
 * conventions: positions passed as absolute coordinates, screen elements placed in screen
 * fractions, boxes two units deep, and sprites cut from sheet pixels.
 */
using UnityEngine;

/// <summary>
/// The game's scenes and prefabs, built in code as the engine player would load them from the
/// scene files: the objects, components, names, tags and field values the scripts look up and use.
/// Art and sounds are blank placeholders with names. The world is 45 x 30 units, seen by an
/// orthographic camera of size 15 centred on (22.5, 15).
/// </summary>
public static class Scenes
{
	/// <summary>Registers the scenes; StartScreen and Level take the indices 0 and 1, which
	/// AudioHandler expects.</summary>
	public static void Register()
	{
		// Reordering these first two lines changes the indices they take; the other scenes follow
		// them.
		Host.RegisterScene("StartScreen", StartScreen);
		Host.RegisterScene("Level", Level);
		Host.RegisterScene("DorsaVioLogo", DorsaVioLogo);
		Host.RegisterScene("GameOver", GameOver);
		Host.RegisterScene("Menu", Menu);
	}

	// ---- scenes ----

	static void DorsaVioLogo()
	{
		// A GUITexture reads its position as screen fractions, so this centres the logo. With zero
		// scale and a zero pixel inset, GetScreenRect gives a zero-size rect until the inset is
		// changed.
		GameObject logo = Obj("DorsaVioLogo", null, 0.5f, 0.5f, 0);
		logo.transform.localScale = Vector3.zero;
		logo.AddComponent<GUITexture>().texture = Tex("DorsaVioLogo", 600, 341);
		logo.AddComponent<DorsaVioLogo>();
		logo.AddComponent<DorsaVioScale>();
	}

	static void StartScreen()
	{
		// This camera is not tagged MainCamera, so Camera.main finds nothing in this scene; only
		// Level's camera is tagged.
		MakeCamera("Main Camera");
		StartScreenGUI gui = Obj("StartScreenGUI").AddComponent<StartScreenGUI>();
		gui.audioHandlerPrefab = AudioHandlerPrefab();
		gui.startScreenBG = Tex("startScreenBG", 960, 640);
		gui.vignette = Tex("vignette", 960, 640);
		gui.playButton = Tex("playButton", 256, 128);
		gui.scoreTextOffset = new Vector2(20, 20);
		gui.guiSkin = new GUISkin { name = "StartScreenSkin" };
		gui.difficultyStyle = "DifficultyButton";
		Obj("AdmobAdListener").AddComponent<AdmobAdListener>();
	}

	static void GameOver()
	{
		GameOverGUI gui = Obj("GameOverGUI").AddComponent<GameOverGUI>();
		gui.startScreenBG = Tex("startScreenBG", 960, 640);
		gui.vignette = Tex("vignette", 960, 640);
		gui.guiSkin = new GUISkin { name = "GameOverSkin" };
	}

	static void Menu()
	{
		GameObject play = Obj("PlayButton", null, 0.5f, 0.45f, 0);
		PlayButton button = play.AddComponent<PlayButton>();
		button.baseSize = new Vector2(0.3f, 0.2f);
		button.playTexture = play.AddComponent<GUITexture>();
		button.playTexture.texture = Tex("playButton", 256, 128);
		// Obj sets position, not a local offset, so the fractions given to Text are absolute
		// screen fractions, not relative to the button.
		button.loadingText = Text("LoadingText", play.transform, 0.02f, 0.08f, "LOADING...");
		button.audioHandlerPrefab = AudioHandlerPrefab();

		GameObject difficulty = Obj("DifficultyGUI");
		difficulty.AddComponent<DifficultyGUI>().difText = Text("DifficultyText", difficulty.transform, 0.7f, 0.2f, "");

		GameObject scores = Obj("Highscore");
		Highscore highscore = scores.AddComponent<Highscore>();
		// On a 960 x 640 screen, fractions (0.05, 0.95) put the text's top at pixel 608 and its
		// rect at x 48, y 576, since GUIText subtracts one LineHeight of 32.
		highscore.newScore = Text("NewScoreText", scores.transform, 0.05f, 0.95f, "");
		highscore.highScore = Text("HighScoreText", scores.transform, 0.05f, 0.88f, "");
	}

	static void Level()
	{
		GameObject cam = MakeCamera("Main Camera");
		// Camera.main looks the camera up by this tag, so without it any script reading
		// Camera.main gets null.
		cam.tag = "MainCamera";
		cam.AddComponent<AdjustLevelToResolution>();

		GameObject sprites = Obj("SpriteManager");
		sprites.tag = "SpriteManager";
		sprites.AddComponent<LinkedSpriteManager>().texture = Tex("spriteSheet", 2048, 1024);

		GameObject controller = Obj("GameController");
		controller.tag = "GameController";
		GameControllerScript gcs = controller.AddComponent<GameControllerScript>();
		LevelGUI levelGUI = controller.AddComponent<LevelGUI>();
		LoadingGUI loading = controller.AddComponent<LoadingGUI>();
		// LoadingGUI starts disabled and draws nothing until something enables it.
		loading.enabled = false;
		loading.guiSkin = new GUISkin { name = "LevelSkin" };
		Obj("AvatarSpawnPos1", controller.transform, -6, 15, 0);
		Obj("AvatarSpawnPos2", controller.transform, 12, 15, 0);

		GameObject input = Obj("PlayerInput");
		input.tag = "PlayerInput";
		input.AddComponent<PlayerInput>().gcs = gcs;

		GameObject heatMeter = Obj("HeatMeter", null, 41, 26, -1);
		// The sprite is 4 x 4 game units, cut from sheet pixel (1294, 223) in a 111 x 111 pixel
		// cell, on draw layer 5. The effects below are animated with 8 frames at 16 per second,
		// which Animate lays out as two rows of four.
		gcs.HeatIcon = SheetSprite(Obj("HeatIcon", heatMeter.transform, 41, 26, -1), 4, 4, 1294, 223, 111, 111, 5);
		gcs.heatFireEffect = Animate(SheetSprite(Obj("HeatFireEffect", heatMeter.transform, 41, 26, -2), 5, 5, 0, 1024, 128, 128, 6), 8, 16);
		gcs.heatFireEffect.hideFromStart = true;
		gcs.heatWaterEffect = Animate(SheetSprite(Obj("HeatWaterEffect", heatMeter.transform, 41, 26, -2), 5, 5, 0, 768, 128, 128, 6), 8, 16);
		gcs.heatWaterEffect.hideFromStart = true;

		GameObject pause = Obj("PauseButton", null, 0.95f, 0.92f, 0);
		pause.AddComponent<GUITexture>().texture = Tex("PauseButton", 64, 64);
		// Zero scale means the rect comes only from the inset. On a 960 x 640 screen this gives a
		// 64 x 64 rect at x 880, y 556.8, centred on the position.
		pause.GetComponent<GUITexture>().pixelInset = new Rect(-32, -32, 64, 64);
		pause.transform.localScale = Vector3.zero;
		pause.AddComponent<PauseButtonScript>();

		GameObject tilt = Obj("TiltToSteer", null, 22.5f, 20, -2);
		tilt.AddComponent<TiltToSteer>();
		SheetSprite(tilt, 8, 4, 512, 128, 256, 128, 4);

		GameObject elements = Obj("GUIElements");
		GUIElements guiElements = elements.AddComponent<GUIElements>();
		guiElements.as18 = new Font { name = "as18" };
		guiElements.as36 = new Font { name = "as36" };
		guiElements.scoreText = Text("ScoreText", elements.transform, 0, 0, "SCORE : 0");
		// The score text shares the same Font object as as36.
		guiElements.scoreText.font = guiElements.as36;
		GameObject vignette = Obj("Vignette", elements.transform, 0, 0, 0);
		// With zero scale and no inset, the vignette's rect stays zero-size until its pixelInset
		// is set.
		vignette.transform.localScale = Vector3.zero;
		guiElements.vignette = vignette.AddComponent<GUITexture>();
		guiElements.vignette.texture = Tex("vignette", 960, 640);
		// LevelGUI and GUIElements hold the same GUIText, so a change through either is seen by
		// both.
		levelGUI.scoreText = guiElements.scoreText;
		levelGUI.audioHandlerPrefab = AudioHandlerPrefab();
		levelGUI.ownSkin = new GUISkin { name = "LevelSkin" };

		// Placed one screen width inside; AdjustLevelToResolution moves each out by the world x
		// of the screen's right edge, so they end just outside the screen's left and right edges.
		float edge = 45;
		// The world edge of 45 matches a 3:2 screen. With the camera centred on x 22.5 and size
		// 15, the right edge is at 22.5 + 15 x 1.5 = 45, so the boundaries move from 44 and 1 to
		// -1 and 46.
		Box(Obj("LeftBoundary", null, -1 + edge, 15, 0), 2, 40, false).tag = "LeftBoundary";
		Box(Obj("RightBoundary", null, 46 - edge, 15, 0), 2, 40, false).tag = "RightBoundary";
		GameObject lava = Obj("SeaOfLava", null, 22.5f, 0.5f, 0);
		// This solid box spans x -7.5 to 52.5 and y -1 to 2, wider than the 45-unit world.
		Box(lava, 60, 3, false);
		lava.AddComponent<SeaOfLava>();
		// Box returns the KillZone object's collider, and gameObject leads back to that object, so
		// KillZone lands beside the trigger.
		Box(Obj("KillZone", null, 22.5f, -15, 0), 200, 10, true).gameObject.AddComponent<KillZone>();

		gcs.avatarPrefab = AvatarPrefab();
		gcs.avatarDummyPrefab = DeadAvatarPrefab();
		gcs.avatarChimneyDummyPrefab = ChimneyDummyPrefab();
		gcs.doomBallPrefab = Hazard("DoomBall", 14, 0, 0);
		gcs.doomBallPrefab.AddComponent<FireBall>().fireEffect = EffectPrefab("FireEffect", 0, 1024);
		gcs.waterDropPrefab = Hazard("WaterDrop", 10, 128, 0);
		// The water drop's tag is set on the template itself.
		gcs.waterDropPrefab.tag = "Water";
		gcs.waterDropPrefab.AddComponent<WaterDrop>().waterDropEffectPrefab = EffectPrefab("WaterEffect", 0, 768);
		gcs.tsunamiPrefab = TsunamiPrefab();
		gcs.volcanoPrefab = VolcanoPrefab();
		gcs.decorPrefabs = new[] { DecorPrefab("Decor1", 0, 640), DecorPrefab("Decor2", 512, 640) };
		gcs.floatingText = FloatingTextPrefab();
		gcs.gameOverTextPrefab = GameOverTextPrefab();
		gcs.advertisePrefab = AdvertisementPrefab();
		gcs.pausePrefab = PausePrefab();
	}

	// ---- prefabs ----

	static GameObject AvatarPrefab()
	{
		GameObject avatar = Host.MakePrefab(Obj("Avatar"));
		// The cork hovers where the tilt leaves it; only the dead cork falls.
		avatar.AddComponent<Rigidbody>().useGravity = false;
		AvatarMove move = avatar.AddComponent<AvatarMove>();
		avatar.AddComponent<AvatarCollisionHandler>();
		GameObject cork = Obj("Cork", avatar.transform, 0, 0, 0);
		// The tag and the box sit on the Cork child, while the Rigidbody is on the root.
		// Collider.attachedRigidbody walks up the parents, so the cork's box still finds that
		// body.
		cork.tag = "Avatar";
		Box(cork, 3, 3, false);
		move.corkSprite = SheetSprite(cork, 4, 4, 0, 128, 128, 128, 2);
		move.propellaSprite = Propeller(avatar.transform);
		move.propellaSprite.gameObject.AddComponent<PropelaScript>();
		return avatar;
	}

	static CustomSprite Propeller(Transform parent)
	{
		// The root is at the origin when this runs, so y 2.2 acts as the propeller's offset above
		// the cork.
		GameObject propeller = Obj("Propela", parent, 0, 2.2f, 0);
		AudioSource heli = propeller.AddComponent<AudioSource>();
		heli.clip = new AudioClip("heli");
		heli.volume = 0.5f;
		return SheetSprite(propeller, 2, 2, 128, 128, 128, 64, 3);
	}

	static GameObject DeadAvatarPrefab()
	{
		GameObject dead = Host.MakePrefab(Obj("AvatarDummy"));
		dead.AddComponent<Rigidbody>();
		Box(dead, 3, 3, false);
		SheetSprite(dead, 4, 4, 256, 128, 128, 128, 2);
		return dead;
	}

	static GameObject ChimneyDummyPrefab()
	{
		GameObject dummy = Host.MakePrefab(Obj("AvatarChimneyDummy"));
		// The chimney dummy gets no Rigidbody and no Collider.
		dummy.AddComponent<AvatarDummyChimneyPlacer>().smoothTime = 0.3f;
		SheetSprite(dummy, 4, 4, 0, 128, 128, 128, 2);
		Propeller(dummy.transform).gameObject.AddComponent<DummyPropelaScript>();
		return dummy;
	}

	/// <summary>A pooled object that scrolls in from the left and is met by the cork.</summary>
	static GameObject Hazard(string name, float speed, float u, float v)
	{
		GameObject go = Host.MakePrefab(Obj(name));
		Mover(go, speed);
		Box(go, 2, 2, true);
		// SheetSprite wants the lower-left corner counted from the top, so the bottom of a
		// 128-pixel cell starting at row v is v + 128. DoomBall's cell at (0, 0) becomes (0, 128),
		// and WaterDrop's at (128, 0) becomes (128, 128).
		SheetSprite(go, 2, 2, u, v + 128, 128, 128, 3);
		return go;
	}

	static GameObject EffectPrefab(string name, float u, float v)
	{
		GameObject go = Host.MakePrefab(Obj(name));
		// The mover has speed 0.
		Mover(go, 0);
		// Animate names the animation after this object, so the two effect prefabs play FireEffect
		// and WaterEffect.
		go.AddComponent<Effect>().customSprite = Animate(SheetSprite(go, 4, 4, u, v, 128, 128, 4), 8, 16);
		go.GetComponent<CustomSprite>().loopCycles = 0;
		return go;
	}

	static GameObject TsunamiPrefab()
	{
		GameObject go = Host.MakePrefab(Obj("Tsunami"));
		go.AddComponent<Tsunami>();
		Mover(go, 8);
		Box(go, 10, 20, true);
		// The sprite is 12 x 20 units, two units wider than the 10 x 20 trigger.
		SheetSprite(go, 12, 20, 1024, 1024, 256, 400, 4);
		return go;
	}

	static GameObject VolcanoPrefab()
	{
		GameObject volcano = Host.MakePrefab(Obj("Volcano"));
		VolcanoHandler handler = volcano.AddComponent<VolcanoHandler>();
		Mover(volcano, 5);
		Box(volcano, 8, 6, false);
		handler.volcanoSprite = SheetSprite(volcano, 10, 8, 0, 600, 256, 200, 1);
		// The normal rect is the same cut the sprite starts with; the evil rect is the cell 256
		// pixels to its right.
		handler.normalVolcanoRect = new Rect(0, 600, 256, 200);
		handler.evilVolcanoRect = new Rect(256, 600, 256, 200);

		// Children are placed while the volcano sits at the origin, so these y values act as
		// offsets above it.
		handler.arrowGO = Obj("Arrow", volcano.transform, 0, 8, 0);
		handler.arrowGO.AddComponent<Arrow>();
		SheetSprite(handler.arrowGO, 2, 2, 768, 128, 64, 64, 4);

		GameObject chimney = Obj("VolcanoTrigger", volcano.transform, 0, 4.5f, 0);
		Box(chimney, 3, 2, true);
		handler.volcanoTrigger = chimney.AddComponent<VolcanoTriggerScript>();
		handler.volcanoTrigger.volcanoHandler = handler;
		handler.volcanoTrigger.volcanoSprite = handler.volcanoSprite;
		handler.volcanoTrigger.normalColor = Color.green;
		handler.volcanoTrigger.evilColor = Color.red;
		// Positions are absolute, so DummyEnd at y 5 is half a unit above the chimney at 4.5, not
		// 5 above it.
		handler.volcanoTrigger.whereDummyShouldEnd = Obj("DummyEnd", chimney.transform, 0, 5, 0).transform;

		GameObject spew = Obj("Spew", volcano.transform, 0, 11, 0);
		// The spew trigger's box starts disabled.
		Box(spew, 3, 12, true).enabled = false;
		handler.spewTrigger = spew.AddComponent<SpewTrigger>();
		handler.spewTrigger.volcanoHandler = handler;
		// Lava is at y 11, the same height as Spew, so it has no offset from its parent.
		handler.spewSprite = Obj("Lava", spew.transform, 0, 11, 0);
		handler.spewSprite.transform.localScale = Vector3.zero;
		handler.spewTrigger.lavaSprite = SheetSprite(handler.spewSprite, 3, 12, 1280, 512, 64, 256, 2);
		handler.volcanoTrigger.lavaSpew = handler.spewTrigger;

		handler.sizzle = Obj("Sizzle", volcano.transform, 0, 5, 0);
		handler.sizzle.transform.localScale = Vector3.zero;
		handler.sizzleSprite = SheetSprite(handler.sizzle, 4, 2, 1536, 512, 128, 64, 2);
		return volcano;
	}

	static GameObject DecorPrefab(string name, float u, float v)
	{
		GameObject go = Host.MakePrefab(Obj(name));
		Mover(go, 5);
		go.AddComponent<RandomMirror>();
		// Decor draws on layer 0, the lowest layer number used in these scenes.
		SheetSprite(go, 12, 8, u, v, 512, 256, 0);
		return go;
	}

	static GameObject FloatingTextPrefab()
	{
		GameObject go = Host.MakePrefab(Obj("FloatingText"));
		go.AddComponent<TextMesh>();
		// FloatingText gets both a TextMesh and a Renderer.
		go.AddComponent<Renderer>();
		go.AddComponent<FloatingText>().bounceForce = 3;
		return go;
	}

	static GameObject GameOverTextPrefab()
	{
		GameObject go = Host.MakePrefab(Obj("GameOverText"));
		// The template's text is preset before the GameOverText script is added.
		go.AddComponent<TextMesh>().text = "GAME OVER";
		go.AddComponent<GameOverText>();
		return go;
	}

	static GameObject AdvertisementPrefab()
	{
		GameObject ad = Host.MakePrefab(Obj("Advertisement"));
		AddScaling scaling = ad.AddComponent<AddScaling>();
		scaling.backGround = Image("AdBackground", ad.transform, 0);
		scaling.addImg = Image("AdImage", ad.transform, 1);
		scaling.addImg.gameObject.AddComponent<AdvertisementScript>().urlToOpen = "https://example.com/";
		scaling.closeIcon = Image("AdClose", ad.transform, 2);
		scaling.closeIcon.gameObject.AddComponent<AdvertisementClose>();
		return ad;
	}

	static GameObject PausePrefab()
	{
		GameObject go = Host.MakePrefab(Obj("PauseScreen", null, 0.5f, 0.5f, 5));
		go.AddComponent<PauseObject>();
		go.AddComponent<GUITexture>().texture = Tex("PauseScreen", 960, 640);
		return go;
	}

	static GameObject AudioHandlerPrefab()
	{
		GameObject go = Host.MakePrefab(Obj("AudioHandler"));
		AudioHandler handler = go.AddComponent<AudioHandler>();
		// The root's own AudioSource is added after the AudioHandler script and sits apart from
		// the two music sources on the children.
		go.AddComponent<AudioSource>();
		handler.music0 = Obj("Music0", go.transform).AddComponent<AudioSource>();
		handler.music0.clip = new AudioClip("menuMusic");
		handler.music1 = Obj("Music1", go.transform).AddComponent<AudioSource>();
		handler.music1.clip = new AudioClip("levelMusic");
		handler.passingFireBall = new[] { new AudioClip("passingFireBall1"), new AudioClip("passingFireBall2") };
		handler.fireHit = new[] { new AudioClip("fireHit1"), new AudioClip("fireHit2"), new AudioClip("fireHit3") };
		handler.gameOver = new AudioClip("gameOver");
		handler.waterHit = new AudioClip("waterHit");
		handler.tsunami = new AudioClip("tsunami");
		handler.lavaSpew = new AudioClip("lavaSpew");
		handler.lavaDip = new AudioClip("lavaDip");
		handler.volcanoCorked = new AudioClip("volcanoCorked");
		return go;
	}

	// ---- parts ----

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The position is set as an absolute coordinate after parenting, so callers always pass
		// absolute coordinates, even for children.
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject MakeCamera(string name)
	{
		// The view is 2 x 15 = 30 units high and, on a 3:2 screen, 45 wide, centred on (22.5, 15),
		// so it covers x 0 to 45 and y 0 to 30.
		GameObject go = Obj(name, null, 22.5f, 15, -10);
		go.AddComponent<Camera>().orthographicSize = 15;
		return go;
	}

	static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	/// <summary>A screen text at screen fractions (x, y).</summary>
	static GUIText Text(string name, Transform parent, float x, float y, string text)
	{
		// The x and y go to the object's position, which GUIText reads as screen fractions, not
		// world units.
		GUIText t = Obj(name, parent, x, y, 0).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	/// <summary>A screen image centred on the screen; its script sets its pixel inset.</summary>
	static GUITexture Image(string name, Transform parent, float z)
	{
		GameObject go = Obj(name, parent, 0.5f, 0.5f, z);
		// With zero scale, the image's rect size comes only from its pixelInset.
		go.transform.localScale = Vector3.zero;
		GUITexture image = go.AddComponent<GUITexture>();
		image.texture = Tex(name, 600, 300);
		return image;
	}

	/// <summary>A box 2 units deep, so the cork flying in 20 units behind the level meets nothing.</summary>
	static Collider Box(GameObject go, float width, float height, bool trigger)
	{
		// Overlaps compares centre distance against half the summed sizes on each axis. Two boxes
		// of depth 2 meet only when their z values differ by less than 2, since |dz| x 2 must be
		// under 4.
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(width, height, 2);
		box.isTrigger = trigger;
		return box;
	}

	static void Mover(GameObject go, float speed)
	{
		ObjectMover mover = go.AddComponent<ObjectMover>();
		mover.speed = speed;
		// Every mover gets a speedCap of 1, whatever its speed.
		mover.speedCap = 1;
	}

	/// <summary>A sprite of the given size cut from the sheet at pixel (u, v), the lower left
	/// corner counted from the top.</summary>
	static CustomSprite SheetSprite(GameObject go, float width, float height, float u, float v, float du, float dv, int layer)
	{
		// The values are only stored on the CustomSprite here.
		CustomSprite sprite = go.AddComponent<CustomSprite>();
		sprite.sizeInGameUnits = new Vector2(width, height);
		sprite.lowerLeftUVCoords = new Vector2(u, v);
		sprite.uvDimensions = new Vector2(du, dv);
		sprite.layer = layer;
		return sprite;
	}

	/// <summary>Animates the sprite: frames of its own size, four to a row.</summary>
	static CustomSprite Animate(CustomSprite sprite, int frames, int framerate)
	{
		sprite.hasAnimation = true;
		sprite.animationName = sprite.gameObject.name;
		sprite.columns = 4;
		// Rows round up: 8 frames give (8 + 3) / 4 = 2 rows, 5 frames also give 2, and 4 give 1.
		sprite.rows = (frames + 3) / 4;
		sprite.numOfFrames = frames;
		sprite.framerate = framerate;
		return sprite;
	}
}
