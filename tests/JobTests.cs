// One test a job, through the level as the example builds it, then the rules those jobs rest on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene, the time and the game's counters are static. That is why parallel runs are turned off
/// and each test starts from a reset.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Engine.Reset only empties the engine. The game's own statics (coin counts, the timer, the
	/// pause and won flags, the portcullis time) survive between tests, so they are cleared here
	/// too.
	/// </summary>
	public JobTests()
	{
		Engine.Reset();
		coinCounter.numcoins = 0;
		coinCounter.count = 0;
		coinCounter.gamemode = 1;
		coinCounter.OK = coinCounter.won = coinCounter.pause = false;
		openPortcullis1.uptime1 = 0;
	}

	/// <summary>
	/// The first frame runs every script's Start before a test sends keys.
	/// </summary>
	static void Start(int mode = 1, string level = "map1")
	{
		Level.Build(mode, level);
		Engine.Frame();
	}

	static void Run(int frames, params string[] keys)
	{
		for (int i = 0; i < frames; i++) Engine.Frame(keys);
	}

	/// <summary>
	/// Puts the player straight onto the course at x = 3, facing yaw degrees from +z. Movement only
	/// changes position, so nothing pushes back.
	/// </summary>
	static void Place(float z, float yaw = 0)
	{
		Level.player.transform.position = new Vector3(3, 1, z);
		Level.player.transform.rotation = Quaternion.Euler(0, yaw, 0);
	}

	// A hidden text gives null.
	static string Shown(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

	/// <summary>
	/// Gives null once the clip's length has passed or the source was stopped.
	/// </summary>
	static string Playing(GameObject source) => source.GetComponent<AudioSource>().isPlaying ? source.GetComponent<AudioSource>().clip.name : null;

	[Theory]
	[InlineData(0, 0f, "1", false)]
	[InlineData(99, 0f, "100", true)]
	[InlineData(0, 30f, "0", false)]
	public void CoinIsCountedAboutASecondAfterE(int before, float yaw, string after, bool wins)
	{
		// 35 frames of "w" at 3 per second move the player 3 × 0.02 × 35 = 2.1, to z = -37.9,
		// which Place then repeats with a yaw. The coin at z = -37 is then 0.9 ahead. At yaw 30 no
		// prompt shows and nothing is counted. Starting at 99, the coin makes 100 and shows the
		// stars.
		Start();
		coinCounter.numcoins = before;
		Run(35, "w");
		Place(-37.9f, yaw);
		Run(1, "e");
		Assert.Equal(yaw < 30, Shown("prompt") != null);
		// 45 frames are 0.9 s, too soon for the count. 10 more make 1.1 s, and the count has
		// changed.
		Run(45);
		Assert.Equal("0", Shown("coins"));
		Run(10);
		Assert.Equal(after, Shown("coins"));
		Assert.Equal(wins, Shown("stars") != null);
		Assert.Equal("", Shown("timer"));
	}

	[Fact]
	public void TimerModeCountsSecondsAndCoinsStay()
	{
		// In timer mode E neither prompts nor takes a coin. 60 frames are 1.2 s, shown as "001".
		// The coin label is blank and all three coins remain.
		Start(2);
		Run(35, "w");
		Run(1, "e");
		Assert.Null(Shown("prompt"));
		Run(60);
		Assert.Equal("001", Shown("timer"));
		Assert.Equal("", Shown("coins"));
		Assert.Equal(3, Engine.objects.Count(o => o.name == "coin"));
		// Leaving by the menu button and building again starts the timer from zero: another 60
		// frames show "001" again.
		Level.hud.GetButton(2);
		Engine.Reset();
		Start(2);
		Run(60);
		Assert.Equal("001", Shown("timer"));
	}

	[Theory]
	[InlineData(1, null)]
	[InlineData(2, "menu")]
	[InlineData(3, null)]
	public void PauseScreenAndItsButtons(int button, string loaded)
	{
		Start();
		// Pausing sets timeScale to 0, so deltaTime is 0 and ten frames of "right" leave the yaw
		// at 0. MouseLook is also disabled.
		Run(1, "p");
		Assert.True(coinCounter.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Shown("pause screen"));
		Assert.False(Screen.lockCursor);
		Run(10, "right");
		Assert.Equal(0, Level.player.transform.eulerAngles.y);
		Assert.False(Level.player.GetComponent<MouseLook>().enabled);
		// Button 1 resumes and locks the cursor, 2 loads "menu", and 3 shows the quit screen and
		// stays paused.
		Level.hud.GetButton(button);
		Assert.Equal(button == 3, coinCounter.pause);
		Assert.Equal(button == 3 ? 0 : 1, Time.timeScale);
		Assert.Equal(button == 3, Shown("quit screen") != null);
		Assert.Null(Shown("pause screen"));
		Assert.Equal(button == 1, Screen.lockCursor);
		Assert.Equal(loaded, Application.levelLoaded);
	}

	[Theory]
	[InlineData("w", true, 3f, 2f)]
	[InlineData("left shift", true, 5f, 2f)]
	[InlineData("left shift", false, 3f, 2f)]
	[InlineData("right shift", false, 5f, 2f)]
	[InlineData("c", true, 1f, 1f)]
	public void WalkRunAndCrouch(string key, bool grounded, float speed, float height)
	{
		// Walking gives 3, and running gives 5 when grounded. Per the data, left shift in the air
		// does not run, but right shift does. Crouch gives 1 and a height of 1. Backwards speed is
		// always half of forward.
		Start();
		Level.player.GetComponent<CharacterController>().isGrounded = grounded;
		Run(100, key, "w");
		var movement = Level.player.GetComponent<CharacterMotor>().movement;
		Assert.Equal(speed, movement.maxForwardSpeed);
		Assert.Equal(speed, movement.maxSidewaysSpeed);
		Assert.Equal(speed / 2, movement.maxBackwardsSpeed);
		Assert.Equal(height, Level.player.GetComponent<CharacterController>().height, 2);
		Assert.Equal(height / 2, Level.player.transform.position.y, 2);
	}

	[Theory]
	[InlineData(-40f, "w", "soft walk")]
	[InlineData(-40f, "left shift", "soft run")]
	[InlineData(-20f, "left shift", "water walk")]
	public void StepSounds(float z, string key, string clip)
	{
		// Five frames of walking start a step clip; one frame without keys stops it.
		Start();
		Place(z);
		Run(5, key, "w");
		Assert.Equal(clip, Playing(Level.player));
		Run(1);
		Assert.Null(Playing(Level.player));
	}

	[Theory]
	[InlineData(-26.9f, 0f, "front door prompt", true)]
	[InlineData(-23.1f, 180f, "back door prompt", true)]
	[InlineData(-26.9f, 20f, "front door prompt", false)]
	public void DoorRaisesThePortcullisThenLowersIt(float z, float yaw, string prompt, bool facing)
	{
		Start();
		// The front control at z = -26 is 0.9 ahead at z = -26.9 facing 0. The back control at -24
		// is reached from -23.1 facing 180. At yaw 20 the player is not facing the control and
		// nothing opens.
		Place(z, yaw);
		Run(1);
		Run(1, "e");
		Assert.Equal(facing, Shown(prompt) != null);
		Assert.Equal(facing, openPortcullis1.uptime1 >= 6.9f && openPortcullis1.uptime1 <= 11);
		Transform portcullis = Level.portcullis.transform;
		float top = 0;
		// Runs until the open time counts down to 0. The portcullis peaks at about 4, then after
		// 330 more frames (6.6 s) it is back at its start height.
		while (openPortcullis1.uptime1 > 0)
		{
			Run(1);
			top = Math.Max(top, portcullis.position.y);
		}
		if (facing) Assert.InRange(top, 4, 4.01f);
		Run(330);
		Assert.InRange(portcullis.position.y, 1.46f, 1.47f);
	}

	[Theory]
	[InlineData("Medic Kit", -32.6f, 0f, 100)]
	[InlineData("Bandage", -34.6f, 0f, 90)]
	[InlineData("Medic Kit", -32.6f, 20f, 40)]
	public void MedkitHealsAndIsGone(string item, float z, float yaw, int health)
	{
		Start();
		// Both items are 1.6 ahead of the player. The prompt is drawn only when the player is
		// looking at the item, which 0 degrees counts as and 20 does not. Starting from health 40,
		// a Medic Kit gives 100 and a Bandage gives 90.
		Place(z, yaw);
		Run(1);
		bool looking = yaw < 15;
		Assert.Equal(looking, GUI.drawn.Contains("Press E to pick up " + item));
		Run(1, "e");
		Assert.Equal(health, Level.player.GetComponent<playerHealth>().health);
		GameObject picked = Engine.objects.First(o => o.name == item);
		Assert.Equal(looking ? "bling" : null, Playing(picked));
		Assert.Equal(!looking, picked.renderer.enabled);
		// A second E neither heals again nor draws a prompt. After 70 frames (1.4 s) the picked
		// item has left the scene.
		Run(1, "e");
		Assert.Empty(GUI.drawn);
		Run(70, "e");
		Assert.Equal(health, Level.player.GetComponent<playerHealth>().health);
		Assert.Equal(!looking, Engine.objects.Any(o => o.name == item));
	}

	[Theory]
	[InlineData(1, 0f, false)]
	[InlineData(2, 0f, true)]
	[InlineData(2, 361f, false)]
	public void ExitGateSlidesOpen(int mode, float count, bool wins)
	{
		// z = -13 is just inside the exit trigger at -12. The gate then reaches x = 7 within 210
		// frames (4.2 s). A win needs mode 2 with a count of 0; a count of 361 gives none, and
		// mode 1 gives none either without the coins.
		Start(mode);
		coinCounter.count = count;
		Place(-13);
		Run(1);
		Assert.Equal("You escaped the maze!", Shown("exit text"));
		Run(210);
		Assert.Equal(7, Level.exitGate.transform.position.x, 1);
		Assert.Equal(wins, coinCounter.won);
		Assert.Equal(wins, Shown("stars") != null);
	}

	[Theory]
	[InlineData(1, false, "")]
	[InlineData(1, true, "Bonus:\n\nYou collected all the coins.")]
	[InlineData(2, false, "Bonus:\n\nYou beat the timer.")]
	public void BonusAndFinalTexts(int mode, bool allCoins, string bonus)
	{
		// Five frames at the exit come first, then the bonus trigger at -8 shows its text by mode
		// and result. The final trigger at -5 clears the bonus text after 160 frames, and its own
		// text is gone 250 frames after the player walks away.
		Start(mode);
		coinCounter.won = allCoins;
		Place(-13);
		Run(5);
		Place(-8);
		Run(1);
		Assert.Equal(bonus, Shown("bonus text"));
		Place(-5);
		Run(160);
		Assert.Equal("", Shown("bonus text"));
		Assert.Equal("The end of the maze.", Shown("final text"));
		Place(-30);
		Run(250);
		Assert.Equal("", Shown("final text"));
	}

	[Theory]
	[InlineData("map1", false, 0)]
	[InlineData("map6", true, 7)]
	public void NextLevelFadesThenLoads(string level, bool pleaseWait, int coinsAfter)
	{
		// 25 frames (0.5 s) on the trigger at -2 stop the player and bring the fade to about half,
		// with nothing loaded yet. 30 more frames load the level. For map6 a wait label shows and
		// the coin count stays 7; for map1 it resets to 0.
		Start();
		coinCounter.numcoins = 7;
		GameObject.Find("next level").GetComponent<triggerUp>().level = level;
		Place(-2);
		Run(25);
		Assert.False(Level.player.GetComponent<CharacterMotor>().enabled);
		Assert.InRange(Level.fade.alpha, 0.4f, 0.6f);
		Assert.Null(Application.levelLoaded);
		Run(30);
		Assert.Equal(level, Application.levelLoaded);
		Assert.Equal(pleaseWait, Shown("please wait") != null);
		Assert.Equal(coinsAfter, coinCounter.numcoins);
	}

	// Points 0 to 3 of the patrol's path, and "m" halfway along the closing leg from 3 back to 0.
	[Theory]
	[InlineData(true, false, "0123m012")]
	[InlineData(false, true, "01232101")]
	[InlineData(false, false, "01230123")]
	public void PatrolFollowsItsPath(bool closedLoop, bool pingpong, string visits)
	{
		Start();
		var follow = Level.patrol.GetComponent<FollowPath_x>();
		follow.closedLoop = closedLoop;
		follow.usePingpong = pingpong;
		// The fifth mark, (-10, -28), lies midway between the last point and the first. It is only
		// passed on a closed loop.
		var marks = new[] { (-10, -30), (-6, -30), (-6, -26), (-10, -26), (-10, -28) };
		string seen = "0";
		// 600 frames are 12 s of movement. A mark is added only when it differs from the last one
		// seen, so a pause at a point counts once.
		for (int frame = 0; frame < 600; frame++)
		{
			Run(1);
			Vector3 at = Level.patrol.transform.position;
			for (int i = 0; i < marks.Length; i++)
			{
				string mark = i < 4 ? i.ToString() : "m";
				if (Math.Abs(at.x - marks[i].Item1) + Math.Abs(at.z - marks[i].Item2) < 0.1f && !seen.EndsWith(mark)) seen += mark;
			}
		}
		Assert.StartsWith(visits, seen);
	}

	[Fact]
	public void PatrolInTheEditorDrawsItsLegsAndStays()
	{
		// There is no Start call here. After Build, isPlaying is false, so only ExecuteInEditMode
		// scripts run. The patrol stays at its first point and draws one line per leg of the
		// four-point loop.
		Level.Build(1, "map1");
		Application.isPlaying = false;
		Run(5);
		Assert.Equal(new Vector3(-10, 1, -30), Level.patrol.transform.position);
		Assert.Equal(4, Debug.lines.Count);
	}

	[Fact]
	public void MazeTextIsClosedButForItsOpeningsAndEveryCellIsReached()
	{
		for (int seed = 0; seed < 12; seed++)
		{
			UnityEngine.Random.InitState(seed);
			var maze = new GameObject("maze").AddComponent<myjavamaze>();
			// For 6 by 6 cells, display gives 2 × 6 + 1 = 13 rows of 4 × 6 + 1 = 25 characters.
			// Cell (r, c) sits at row 2r + 1, column 4c + 2.
			string[] rows = ((string)maze.display(maze.makemaze(6, 6))).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(13, rows.Length);
			for (int r = 0; r < 13; r++)
				for (int c = 0; c < 25; c++)
				{
					bool border = r == 0 || r == 12 || c == 0 || c == 24;
					// The border is solid except for an entrance at the top, columns 1 to 3, and
					// an exit on the right at row 11.
					bool opening = (r == 0 && c >= 1 && c <= 3) || (r == 11 && c == 24);
					if (border) Assert.Equal(opening, rows[r][c] == ' ');
				}
			var reached = new bool[13, 25];
			var todo = new System.Collections.Generic.Stack<(int, int)>();
			// Flood fill from the first cell through blank characters; every cell centre must then
			// be reached.
			todo.Push((1, 2));
			while (todo.Count > 0)
			{
				var (r, c) = todo.Pop();
				if (r < 0 || r > 12 || c < 0 || c > 24 || reached[r, c] || rows[r][c] != ' ') continue;
				reached[r, c] = true;
				todo.Push((r + 1, c));
				todo.Push((r - 1, c));
				todo.Push((r, c + 1));
				todo.Push((r, c - 1));
			}
			for (int r = 0; r < 6; r++)
				for (int c = 0; c < 6; c++) Assert.True(reached[2 * r + 1, 4 * c + 2], $"seed {seed}: cell {r},{c} not reached");
		}
	}

	[Theory]
	[InlineData("map1")]
	[InlineData("map5")]
	public void CubesStandOnEveryInnerWall(string level)
	{
		// makemaze(9, 9) draws 19 rows of 37 characters. Taking every second character gives a 19
		// by 19 grid with its entrance at (0, 1) and its exit at (17, 18).
		Start(1, level);
		GameObject maze = GameObject.Find("Maze");
		string[] grid = maze.GetComponent<myMazeGenerator>().MazeString.Split('\n');
		Assert.Equal(19, grid.Length);
		Assert.All(grid, row => Assert.Equal(19, row.Length));
		Assert.Equal('0', grid[0][1]);
		Assert.Equal('0', grid[17][18]);
		Assert.Equal('X', grid[8][8]);
		// On map5 no cube stands on the centre wall at (8, 8). Its cell is opened in the copy
		// before the expected positions are taken.
		if (level == "map5") grid[8] = grid[8].Substring(0, 8) + "0" + grid[8].Substring(9);
		// Each inner wall at row i, column j has a cube at (3j, 1.5, 3i), in row-by-row order. For
		// example, (8, 8) gives (24, 1.5, 24).
		var expected = from i in Enumerable.Range(1, 17) from j in Enumerable.Range(1, 17) where grid[i][j] == 'X' select new Vector3(j * 3, 1.5f, i * 3);
		var cubes = maze.GetComponentsInChildren(typeof(BoxCollider)).Select(c => c.transform).ToList();
		Assert.Equal(expected, cubes.Select(t => t.position));
		Assert.All(cubes, t => Assert.Equal(new Vector3(3, 3, 3), t.localScale));
	}
}
