// The level, built in code as the scene would hold it: every script in src/ wired as its fields ask.
// The walking course runs along x = 3 from z = -40 towards the maze, whose cubes stand at z >= 1.5.
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	/// <summary>
	/// Build fills these so that Program.Status and the tests can read the player, doors, HUD and
	/// fade after the level is made.
	/// </summary>
	public static GameObject player, portcullis, exitGate, patrol;
	public static coinCounter hud;
	public static CanvasGroup fade;
	/// <summary>
	/// One bling clip is shared by every coin, item and the HUD; opens goes to both the front door
	/// and the exit trigger, and winner to both the exit and final triggers.
	/// </summary>
	static readonly AudioClip bling = new AudioClip("bling", 0.5f), winner = new AudioClip("winner", 3), opens = new AudioClip("gate opens", 2);

	static GameObject Make(string name, float x, float y, float z)
	{
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	static GameObject Cube(string name, float x, float y, float z, Vector3 scale)
	{
		var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.name = name;
		cube.transform.position = new Vector3(x, y, z);
		cube.transform.localScale = scale;
		return cube;
	}

	/// <summary>
	/// A label built with shown false is inactive, so GameObject.Find skips it and the tests' Shown
	/// gives null until a script activates it.
	/// </summary>
	static Text Label(string name, string text, bool shown)
	{
		var label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		label.gameObject.SetActive(shown);
		return label;
	}

	static void Item(string item, float x, float z)
	{
		var made = Make(item, x, 1, z);
		made.AddComponent<Renderer>();
		made.AddComponent<AudioSource>();
		var pick = made.AddComponent<pickmeUp>();
		pick.player = player;
		pick.item = item;
		pick.s_pickmeup = new AudioClip("pick me up", 0.5f);
		pick.s_bling = bling;
		pick.myStyle = new GUIStyle();
	}

	/// <summary>
	/// Every trigger sits on the course at x = 3 with box extents (1, 1, 0.5). Against the player's
	/// extents (0.5, 1, 0.5), a trigger at z = -12 overlaps from z = -13 to -11.
	/// </summary>
	static T Trigger<T>(string name, float z) where T : MonoBehaviour, new()
	{
		var made = Make(name, 3, 1, z);
		made.AddComponent<AudioSource>();
		var box = made.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2, 2, 1);
		return made.AddComponent<T>();
	}

	/// <summary>
	/// The level name and layer table are set before any script is added, because AddComponent
	/// sends Awake at once.
	/// </summary>
	public static void Build(int mode, string levelName)
	{
		Application.loadedLevelName = levelName;
		// Names layer 8, the layer the player is put on below.
		LayerMask.layers["playerz"] = 8;
		Make("Keep", 0, 0, 0).AddComponent<keeper>();
		keeper.gamemode = mode;

		// With the controller's height of 2, y = 1 is half the height; the crouch test expects y
		// to stay at height / 2.
		player = Make("Player", 3, 1, -40);
		player.tag = "Player";
		player.layer = 8;
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		var mousex = player.AddComponent<MouseLook>();
		player.AddComponent<AudioSource>();
		var steps = player.AddComponent<mazeruncrouch>();
		steps.soft_walk = new AudioClip("soft walk", 0.5f);
		steps.soft_run = new AudioClip("soft run", 0.4f);
		steps.water_walk = new AudioClip("water walk", 0.5f);
		// Starting below full health lets pickups show: a Medic Kit caps at 100 and a Bandage
		// gives 90.
		player.AddComponent<playerHealth>().health = 40;
		var camera = Make("Camera", 3, 1.8f, -40);
		camera.transform.parent = player.transform;
		var mousey = camera.AddComponent<MouseLook>();

		Cube("Floor", 0, -0.05f, 0, new Vector3(200, 0.1f, 200));
		// A 4 by 4 pad at z = -20 tagged "water", where the step sound test expects water walk.
		Cube("Water", 3, 0, -20, new Vector3(4, 0.1f, 4)).tag = "water";

		var hudObject = Make("HUD", 0, 0, 0);
		hudObject.AddComponent<AudioSource>();
		hud = hudObject.AddComponent<coinCounter>();
		hud.s_bling = bling;
		hud.s_dong = new AudioClip("dong", 1);
		hud.s_mazemusic = new AudioClip("maze music", 30);
		hud.countText = Label("timer", "", true);
		hud.buttonText = Label("coins", "0", true);
		hud.coin_go = Make("coin icon", 0, 0, 0);
		hud.stars = Label("stars", "* * *", false).gameObject;
		hud.pCanvas = Label("pause screen", "Paused: 1 resume, 2 menu, 3 quit", false).gameObject;
		hud.qCanvas = Label("quit screen", "Thanks for playing", false).gameObject;
		hud.mousex = mousex;
		hud.mousey = mousey;
		hud.text_go = Label("prompt", "Press E to pick up the coin", false).gameObject;

		// Coins lie along the start of the course; the first is 3 ahead of the player at z = -37.
		foreach (var at in new[] { new Vector3(3, 1, -37), new Vector3(6, 1, -35), new Vector3(0, 1, -30) })
		{
			var coin = Make("coin", at.x, at.y, at.z).AddComponent<pickupCoin>();
			coin.player = player;
			coin.text_go = hud.text_go;
			coin.s_bling = bling;
		}
		Item("Bandage", 3, -33);
		Item("Medic Kit", 3, -31);
		Item("endlevel", 2, -13.5f);

		// The portcullis stands between a control at z = -26, in front, and one at -24, behind it.
		// Only the front one has an AudioSource and the open and close clips.
		portcullis = Make("Portcullis", 3, 1.47f, -25);
		var front = Make("door front", 3, 1, -26);
		front.AddComponent<AudioSource>();
		var open1 = front.AddComponent<openPortcullis1>();
		open1.player = player;
		open1.portcullis = portcullis;
		open1.text_go = Label("front door prompt", "Press E to raise the portcullis", false).gameObject;
		open1.s_opens = opens;
		open1.s_closes = new AudioClip("gate closes", 2);
		var open2 = Make("door back", 3, 1, -24).AddComponent<openPortcullis2>();
		open2.player = player;
		open2.portcullis = portcullis;
		open2.text_go = Label("back door prompt", "Press E to raise the portcullis", false).gameObject;

		// Starts clear; the exit and next-level triggers share it to fade the screen.
		fade = Make("fade", 0, 0, 0).AddComponent<CanvasGroup>();
		fade.alpha = 0;
		exitGate = Make("exit gate", 3, 1.5f, -12);
		// The four triggers stand at z = -12, -8, -5 and -2, in the order the course meets them.
		var open = Trigger<triggerOpen>("exit", -12);
		open.player = player;
		open.gate = exitGate;
		open.stars = hud.stars;
		open.s_winner = winner;
		open.s_opens = opens;
		open.winText = Label("exit text", "", true);
		open.fadeCanvas = fade;
		var bonus = Trigger<triggerBonus>("bonus", -8);
		bonus.player = player;
		bonus.winText = Label("bonus text", "", true);
		var final = Trigger<triggerFinal>("final", -5);
		final.s_winner = winner;
		final.winText = Label("final text", "", true);
		final.text = "The end of the maze.";
		var up = Trigger<triggerUp>("next level", -2);
		up.player = player;
		up.pleasewait = Label("please wait", "Please wait...", false).gameObject;
		up.level = "map1";
		up.fadeCanvas = fade;

		// Four child points form a 4 by 4 square. They are parented in this order, which the
		// patrol test sees as its visiting order.
		var path = Make("path", -10, 1, -30);
		foreach (var at in new[] { new Vector3(-10, 1, -30), new Vector3(-6, 1, -30), new Vector3(-6, 1, -26), new Vector3(-10, 1, -26) })
			Make("point", at.x, at.y, at.z).transform.parent = path.transform;
		patrol = Make("Patrol", -10, 1, -30);
		var follow = patrol.AddComponent<FollowPath_x>();
		follow.PathFolder = path;
		follow.closedLoop = true;

		// myMazeGenerator is added before michmaze, so its Awake has filled MazeString by the time
		// michmaze is added. The builder is given the Maze object itself, and the tests find the
		// wall cubes among its children.
		var maze = Make("Maze", 0, 0, 0);
		maze.AddComponent<myMazeGenerator>();
		var builder = maze.AddComponent<michmaze>();
		builder.mazecube = maze;
		builder.brick = new Material();
		Make("Maze text", 0, 0, 0).AddComponent<myjavamaze>();
	}
}
