// Stands in for the Unity scenes "Menu" and "Game" with their prefabs and assets (object data, sounds, messages),
// which are not among the scripts: each scene is built in code with the plainest objects that the scripts look up,
// in an order that lets each Start find the singletons it uses. Art is a blank placeholder: a sprite or a sound is
// only a name.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Must run before the first LoadScene. Builders are added in build order, so Menu gets index 0
	/// and Game 1; naming layer 8 "Tiles", the layer buildTile puts tiles on, makes
	/// LayerMask.GetMask("Tiles") give 1 &lt;&lt; 8 = 256.
	/// </summary>
	public static void register() {
		LayerMask.names[8] = "Tiles";
		Engine.addScene("Menu", buildMenu);
		Engine.addScene("Game", buildGame);
	}

	/// <summary>
	/// The objects given the DontDestroyOnLoad component (background, data, sound and purchases)
	/// are the ones buildGame does not build again.
	/// </summary>
	static GameObject[] buildMenu() {
		Camera camera = buildCamera();

		GameObject background = new GameObject("Background", typeof(ParticleSystem), typeof(BackgroundScript), typeof(DontDestroyOnLoad));

		GameObject data = new GameObject("DataManager", typeof(DontDestroyOnLoad));
		// set writes fields by name in name/value pairs; the curve runs straight from (0, 0) to
		// (1, 1), so a curve-driven move advances at an even rate.
		data.AddComponent<DataManager>().set("moveCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), "allObjectTypes", buildObjectData());

		GameObject sound = new GameObject("SoundManager", typeof(DontDestroyOnLoad));
		SoundData sounds = ScriptableObject.CreateInstance<SoundData>();
		sounds.clickClip = named<AudioClip>("click");
		sounds.wooshSound = named<AudioClip>("woosh");
		sounds.menuClip = named<AudioClip>("menu music");
		sounds.gameClip = named<AudioClip>("game music");
		// Arguments are evaluated left to right, so the first AudioSource added becomes efxSource
		// and the second musicSource.
		sound.AddComponent<SoundManager>().set("efxSource", sound.AddComponent<AudioSource>(), "musicSource", sound.AddComponent<AudioSource>(), "soundData", sounds);

		GameObject iap = new GameObject("IAPManager", typeof(IAPManager), typeof(DontDestroyOnLoad));

		// The canvas sits at the origin with no parent, so its children's positions are pixels on
		// the 1080 by 1920 screen: (540, 960) is the centre.
		Transform canvas = ui("Canvas", null, 0, 0).transform;
		buildMessageManager(canvas);
		GameObject moves = buildMoves(canvas, 540, 1300);
		GameObject time = ui("Time", canvas, 540, 1300);
		text(time.transform, "Speed run");
		GameObject title = ui("Title", canvas, 540, 1600);
		image(title.transform, "title");
		GameObject play = ui("Play", canvas, 540, 960);
		image(play.transform, "play");
		GameObject restart = ui("Restart", canvas, 540, 760);
		image(restart.transform, "restart");
		Image sfx = image(ui("Sfx", canvas, 340, 400).transform, "");
		Image music = image(ui("Music", canvas, 740, 400).transform, "");
		image(ui("RestorePurchases", canvas, 540, 200).transform, "restore purchases").gameObject.AddComponent<IOSRestorePurchaseButton>();
		title.AddComponent<FadeWobbleUIScript>();
		play.AddComponent<FadeWobbleUIScript>();

		GameObject menu = new GameObject("MenuManager", typeof(ButtonEvent));
		menu.AddComponent<MenuManager>().set("restartButton", restart, "timeContainer", time, "movesContainer", moves,
			"sfxImage", sfx, "sfxEnabledSprite", named<Sprite>("sfx on"), "sfxDisabledSprite", named<Sprite>("sfx off"),
			"musicImage", music, "musicEnabledSprite", named<Sprite>("music on"), "musicDisabledSprite", named<Sprite>("music off"));

		// Only roots are listed; the engine takes in each root's children and sorts everything by
		// creation order, so this order does not decide which Awake runs first.
		return new GameObject[] { camera.gameObject, background, data, sound, iap, canvas.gameObject, menu };
	}

	static GameObject[] buildGame() {
		Camera camera = buildCamera();
		Transform canvas = ui("Canvas", null, 0, 0).transform;
		buildMessageManager(canvas);

		GameObject moves = buildMoves(canvas, 900, 1800);
		GameObject time = ui("Time", canvas, 900, 1800);
		text(time.transform, "Unlimited");
		GameObject game = new GameObject("GameManager", typeof(ButtonEvent));
		game.AddComponent<GameManager>().set("timeContainer", time, "movesContainer", moves);

		GameObject map = new GameObject("Map");
		// The tile and centre built here are not returned as roots, so they stay out of the scene
		// and serve as templates to copy; tilesToRemove is empty.
		map.AddComponent<Map>().set("TilePrefab", buildTile(), "CenterPrefab", buildCenter(), "radius", 3, "innerRadius", 1,
			"tilesToRemove", new Vector2[0], "mapCamera", camera);

		GameObject queue = new GameObject("Queue");
		queue.AddComponent<SelectionManager>().set("yPos", -5, "xRadius", 2.5f, "normalScale", 0.6f, "lastScale", 1, "spawnTime", 0.1f,
			"numberOfPlaceHolder", 4, "placeHolderPrefab", sprite("Placeholder", "placeholder", typeof(SpawnMover)),
			"lastPlaceHolderPrefab", sprite("Next", "next", typeof(SpawnMover)));

		GameObject score = ui("Score", canvas, 540, 1800);
		RectTransform scoreIcon = (RectTransform)image(ui("Icon", score.transform, -80, 0).transform, "score").transform;
		score.AddComponent<ScoreManager>().set("scoreText", text(score.transform, "0"), "highScoreText", text(ui("High", score.transform, 0, -60).transform, "0"),
			"ScoreIconTransform", scoreIcon);

		GameObject speedRun = ui("SpeedRun", canvas, 180, 1800);
		// Another template: it has no parent and is not returned, so it stays outside the scene.
		GameObject difference = new GameObject("TimeDifference", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(TimeDifference));
		speedRun.AddComponent<SpeedRunManager>().set("spaceObjectIcon", image(ui("Level", speedRun.transform, -100, 0).transform, ""),
			"timeText", text(speedRun.transform, ""), "fastestTimeText", text(ui("Fastest", speedRun.transform, 0, -60).transform, ""),
			"fastColor", new Color(0.3f, 1, 0.3f), "slowColor", new Color(1, 0.3f, 0.3f), "timeDifferencePrefab", difference);

		GameObject start = new GameObject("StartManager");
		start.AddComponent<StartManager>().set("timeToMoveDuringGenerating", 0.05f);

		return new GameObject[] { camera.gameObject, canvas.gameObject, game, map, queue, start };
	}

	/// <summary>
	/// The camera sits at z = -10 with CameraPositioning; the Camera component is returned so Map
	/// can be given it and callers can list its object as a root.
	/// </summary>
	static Camera buildCamera() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<CameraPositioning>().set("radius", 3.5f, "minSize", 5);
		return camera.AddComponent<Camera>();
	}

	static void buildMessageManager(Transform canvas) {
		// Text i becomes the message of MessageType i, so these texts must stay in the order of
		// that enum.
		string[] texts = {
			"You made a black hole: you win!",
			"Game over: the board is full.",
			"No moves left. Watch an ad for more, or get unlimited moves.",
			"Tap a free tile to place the next object. Three equal objects that touch merge into the next one. Fill the centre's neighbours with its own type to level up."
		};
		MessageData[] messages = new MessageData[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			messages[i] = ScriptableObject.CreateInstance<MessageData>();
			messages[i].type = (MessageManager.MessageType)i;
			// Each message template is a loose object, not under the canvas, so it stays out of
			// the scene.
			messages[i].prefab = new GameObject(messages[i].type + "Message", typeof(RectTransform), typeof(TextMeshProUGUI));
			messages[i].prefab.GetComponent<TextMeshProUGUI>().text = texts[i];
			messages[i].prefab.AddComponent<SingleMessage>().set("type", messages[i].type);
		}
		ui("MessageManager", canvas, 540, 960).AddComponent<MessageManager>().set("allMessageDatas", messages);
		// AdManager is parented to the canvas because an object outside every returned tree would
		// never enter the scene.
		new GameObject("AdManager", typeof(AdManager)).transform.parent = canvas;
	}

	static GameObject buildMoves(Transform canvas, float x, float y) {
		GameObject moves = ui("Moves", canvas, x, y);
		moves.AddComponent<MoveManager>().set("moveText", text(moves.transform, ""));
		return moves;
	}

	/// <summary>
	/// Builds one entry per type from stardust (1) to blackhole (5); every array here is indexed by
	/// i = type - 1.
	/// </summary>
	static SpaceObjectData[] buildObjectData() {
		// Only stardust, asteroid and planet get a spawn probability above zero; star and
		// blackhole get 0.
		float[] probability = { 6, 3, 1, 0, 0 };
		float[] pitch = { 1.2f, 1.1f, 1f, 0.9f, 0.8f };
		int[] points = { 1, 2, 3, 5, 10 };
		GameObject scorePrefab = sprite("Score", "score");
		scorePrefab.AddComponent<ScoreObject>();

		SpaceObjectData[] all = new SpaceObjectData[5];
		for (int i = 0; i < all.Length; i++) {
			SpaceObjectData data = all[i] = ScriptableObject.CreateInstance<SpaceObjectData>();
			data.type = (SpaceObject.Type)(i + 1);
			// Capped at the last type: i = 0 gives asteroid (2), i = 3 gives blackhole (5), and i
			// = 4 gives min(6, 5) = 5, so blackhole's next type is itself.
			data.nextType = (SpaceObject.Type)System.Math.Min(i + 2, all.Length);
			data.prefab = sprite(data.type.ToString(), data.type.ToString());
			data.prefab.AddComponent<SpaceObject>().set("type", data.type);
			data.soundPitch = pitch[i];
			data.amountToCombine = 3;
			data.scorePrefab = scorePrefab;
			data.pointsPerScoreObject = points[i];
			// The count grows with the type: stardust 1, planet 3, blackhole 5, each worth
			// points[i].
			data.numberOfScoreSpawns = i + 1;
			data.spawnProbability = probability[i];
			data.UIIcon = named<Sprite>(data.type.ToString());
		}
		return all;
	}

	static GameObject buildTile() {
		GameObject tile = sprite("Tile", "tile");
		tile.layer = 8;
		tile.AddComponent<colorFlash>().set("normalColor", Color.white, "flashColor", new Color(1, 0.9f, 0.5f), "flashTime", 0.3f);
		tile.AddComponent<CircleCollider2D>().radius = 0.5f;
		tile.AddComponent<Maptile>().set("interactable", true);
		tile.AddComponent<SpawnMover>();
		return tile;
	}

	static GameObject buildCenter() {
		GameObject center = sprite("Center", "center");
		center.AddComponent<CircleCollider2D>().radius = 1.2f;
		GameObject connection = sprite("Connection", "connection");
		connection.AddComponent<ConnectionEffect>();
		// Six points on a hexagonal ring, 60 degrees apart, each about sqrt 3 from the centre:
		// (0.866, 1.5) has length sqrt(0.75 + 2.25) = sqrt 3 ≈ 1.732.
		Vector2[] neighbourPositions = {
			new Vector2(0.866f, 1.5f), new Vector2(1.732f, 0), new Vector2(0.866f, -1.5f),
			new Vector2(-0.866f, -1.5f), new Vector2(-1.732f, 0), new Vector2(-0.866f, 1.5f)
		};
		center.AddComponent<CenterMapTile>().set("neighbourPositions", neighbourPositions, "color", new Color(0.6f, 0.8f, 1), "connectionEffectPrefab", connection);
		center.AddComponent<SpawnMover>();
		return center;
	}

	/// <summary>
	/// An asset is a bare object carrying only its name; nothing is loaded, and two calls with one
	/// name give two different objects.
	/// </summary>
	static T named<T>(string name) where T : Object, new() {
		T asset = new T();
		asset.name = name;
		return asset;
	}

	/// <summary>
	/// The object is loose, in no scene until it is listed as a root, parented into one, or copied.
	/// </summary>
	static GameObject sprite(string name, string spriteName, params System.Type[] components) {
		GameObject spriteObject = new GameObject(name, components);
		spriteObject.AddComponent<SpriteRenderer>().sprite = named<Sprite>(spriteName);
		return spriteObject;
	}

	static GameObject ui(string name, Transform parent, float x, float y) {
		GameObject element = new GameObject(name, typeof(RectTransform));
		// Parent first, then localPosition: setting the parent keeps the world position, so the
		// other order would leave (x, y) as a world point, not an offset from the parent.
		element.transform.parent = parent;
		element.transform.localPosition = new Vector3(x, y, 0);
		return element;
	}

	static TextMeshProUGUI text(Transform element, string value) {
		TextMeshProUGUI label = element.gameObject.AddComponent<TextMeshProUGUI>();
		label.text = value;
		return label;
	}

	static Image image(Transform element, string spriteName) {
		Image picture = element.gameObject.AddComponent<Image>();
		picture.sprite = named<Sprite>(spriteName);
		return picture;
	}
}
