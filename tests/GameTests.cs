using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time on the engine stand-in's static scene.
public class GameTests
{
	/// <summary>
	/// Reset clears every kept flag before LoadLevel(0), so even objects kept across loads are
	/// destroyed. It also drops waiting coroutines, pressed keys and axes left by the last test.
	/// </summary>
	public GameTests() => Host.Reset();

	// A scene's GameManager with its texts and a level of tiles standing at the given angles.
	static GameManager Manager(float timeForRotation, params float[] tileAngles)
	{
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.timeRemainingLabel = new GameObject().AddComponent<Text>();
		manager.remainingTimeText = new GameObject().AddComponent<Text>();
		manager.currentLevel = new GameObject("Level").AddComponent<Level>();
		manager.currentLevel.timeForRotation = timeForRotation;
		foreach (var angle in tileAngles) {
			var tile = new GameObject("Cell");
			tile.transform.parent = manager.currentLevel.transform;
			// Turning only about z makes eulerAngles.z read back the given angle.
			tile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
			tile.AddComponent<BoxCollider2D>().isTrigger = true;
			tile.AddComponent<Cell>().audio = tile.AddComponent<AudioSource>();
		}
		return manager;
	}

	/// <summary>
	/// IEEERemainder folds the difference to within half a period of zero. With period 360,
	/// 359.9995 against 0 leaves −0.0005 and passes; with period 90, 270 against 0 leaves 0, so any
	/// whole quarter turn off matches.
	/// </summary>
	static void Near(double expected, double actual, double period = 360) =>
		Assert.InRange(Math.Abs(Math.IEEERemainder(actual - expected, period)), 0, 1e-3);

	/// <summary>
	/// Console output goes to a StringWriter, so anything printed during action, Debug.Log
	/// included, comes back as one string.
	/// </summary>
	static string Log(Action action)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	[Fact]
	public void SpaceLoadsTheIntroScene()
	{
		new GameObject().AddComponent<SpaceBarIntro>().scene = 1;
		// Three frames with no key leave the scene at 0; the press counts only in the Step that
		// follows.
		Host.Step(0.1f, 3);
		Assert.Equal(0, Application.loadedLevel);
		Host.Press(KeyCode.Space);
		Host.Step(0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SoundManagerPlaysAndSurvivesSceneLoads()
	{
		var music = new GameObject();
		var sound = music.AddComponent<SoundManager>();
		sound.audio = music.AddComponent<AudioSource>();
		Host.Step(0.1f);
		Application.LoadLevel(1);
		Assert.False(sound == null);
		Assert.True(sound.audio.isPlaying);
	}

	[Fact]
	public void LevelCountStartsAtOneAndSurvivesSceneLoads()
	{
		var count = new GameObject().AddComponent<LevelCount>();
		// Read before any Step, so only Awake has run.
		Assert.Equal(1, count.levelNum);
		Application.LoadLevel(1);
		Assert.False(count == null);
	}

	[Fact]
	public void LevelScramblesTilesAndAClickTurnsOneClockwiseOnce()
	{
		var level = Manager(10, 0, 0, 0, 0).currentLevel;
		// This 0.125 s step runs Start, and Near with period 90 then accepts any whole quarter
		// turn.
		Host.Step(0.125f);
		Assert.All(level.Cells, c => Near(0, c.transform.eulerAngles.z, 90));
		var cell = level.Cells[0];
		var before = cell.transform.eulerAngles.z;
		Host.Send(cell.gameObject, "OnMouseDown");
		Host.Step(0.125f, 2);
		// A second click 0.25 s after the first; the end angle must still be just one quarter turn
		// less than before.
		Host.Send(cell.gameObject, "OnMouseDown");
		Host.Step(0.125f, 2);
		Assert.True(cell.audio.isPlaying);
		Near(before - 90, cell.transform.eulerAngles.z);
	}

	[Fact]
	public void CellRightHoldsWithinEightDegreesAndAfterAFullCircleOfClicks()
	{
		var cell = Manager(10, 0).currentLevel.Cells[0];
		Host.Step(0.125f);
		// 7 and −7 degrees pass and 9 fails.
		cell.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 7));
		Assert.True(cell.CellRight());
		cell.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 9));
		Assert.False(cell.CellRight());
		cell.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -7));
		Assert.True(cell.CellRight());
		cell.transform.rotation = Quaternion.Euler(new Vector3());
		// Four clicks 0.5 s apart must bring an upright tile round to upright again.
		for (int i = 0; i < 4; i++) {
			Host.Send(cell.gameObject, "OnMouseDown");
			Host.Step(0.125f, 4);
		}
		Assert.True(cell.CellRight());
	}

	[Fact]
	public void RotationPhaseCountsDownAndLosesWhenTimeRunsOut()
	{
		// The one tile at 45 degrees is not upright, so the 3 s run out: "2 s" after 1 s, still
		// scene 0 after 3 s, and scene 8 after the fourth second.
		var manager = Manager(3, 45);
		Host.Step(1);
		Assert.Equal("2 s", manager.remainingTimeText.text);
		Host.Step(1, 2);
		Assert.Equal(0, Application.loadedLevel);
		Host.Step(1);
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void MemoryPhaseCountsWholeSecondsThenLoadsTheNextScene()
	{
		var manager = Manager(10, 45, 45);
		manager.nextScene = 2;
		manager.currentLevel.timeForLearningMaze = 3;
		Host.Step(1);
		// Setting both tiles upright after 1 s starts the memory phase on the next frame: with 3 s
		// it reads "2 s", "1 s" and "0 s", then loads nextScene.
		foreach (var cell in manager.currentLevel.Cells) {
			cell.transform.rotation = Quaternion.Euler(new Vector3());
		}
		Host.Step(1);
		Assert.Equal("Memory", manager.timeRemainingLabel.text);
		Assert.Equal("2 s", manager.remainingTimeText.text);
		Host.Step(1);
		Assert.Equal("1 s", manager.remainingTimeText.text);
		Host.Step(1);
		Assert.Equal("0 s", manager.remainingTimeText.text);
		Assert.Equal(0, Application.loadedLevel);
		Host.Step(1);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void PlayerEnteringALevelWinsItOnce()
	{
		Manager(10);
		var player = new GameObject { tag = "Player" }.AddComponent<BoxCollider2D>();
		var other = new GameObject().AddComponent<BoxCollider2D>();
		// The same three messages go first to a Level and then to a Level3d: the untagged collider
		// once, then the player twice.
		foreach (var level in new[] { new GameObject().AddComponent<Level>().gameObject, new GameObject().AddComponent<Level3d>().gameObject }) {
			var log = Log(() => {
				Host.Send(level, "OnTriggerEnter2D", other);
				Host.Send(level, "OnTriggerEnter2D", player);
				Host.Send(level, "OnTriggerEnter2D", player);
			});
			// Splitting on the phrase gives one more piece than it has occurrences, so one win
			// leaves two pieces.
			Assert.Equal(1, log.Split("PLAYER WON LEVEL").Length - 1);
		}
	}

	[Fact]
	public void InstanceFindsTheNewManagerAfterASceneLoad()
	{
		Manager(10);
		// The win and the load destroy the first manager, and Instance must then give the one
		// built after the load.
		GameManager.Instance.OnPlayerWon();
		Application.LoadLevel(1);
		Assert.Same(Manager(10), GameManager.Instance);
	}

	[Fact]
	public void InitDestroysTheLevelAndStopsTheCountdown()
	{
		var manager = Manager(10, 45);
		var level = manager.currentLevel;
		Host.Step(1);
		// After Init at 1 s, twenty more seconds pass with no load, the text stays at "9 s" and
		// the level is destroyed.
		manager.Init(1);
		Host.Step(1, 20);
		Assert.True(level == null);
		Assert.Equal("9 s", manager.remainingTimeText.text);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Level3dScramblesAboutTheVerticalAndAClickTurnsSmoothlyOnce()
	{
		Manager(10);
		var level = new GameObject().AddComponent<Level3d>();
		var tile = new GameObject();
		tile.transform.parent = level.transform;
		tile.AddComponent<BoxCollider>().isTrigger = true;
		tile.AddComponent<Cell3d>();
		Host.Step(0.125f);
		var start = tile.transform.eulerAngles;
		Near(0, start.y, 90);
		Near(0, start.x);
		Near(0, start.z);
		Host.Send(tile, "OnMouseDown");
		// Checked with no Step, so the turn has already begun inside the click. A second click
		// 0.125 s later still ends 90 degrees less, and a third ends 180 less.
		Near(start.y - 14.0625, tile.transform.eulerAngles.y);
		Host.Step(0.125f);
		Host.Send(tile, "OnMouseDown");
		Host.Step(0.125f, 3);
		Near(start.y - 90, tile.transform.eulerAngles.y);
		Host.Send(tile, "OnMouseDown");
		Host.Step(0.125f, 3);
		Near(start.y - 180, tile.transform.eulerAngles.y);
		// At 90 degrees about y AllCellsRight fails; at −7 it passes.
		tile.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Assert.False(level.AllCellsRight());
		tile.transform.rotation = Quaternion.Euler(new Vector3(0, -7, 0));
		Assert.True(level.AllCellsRight());
	}

	[Fact]
	public void MazeTimerCountsDownAndLosesBelowZero()
	{
		var timer = new GameObject().AddComponent<TimeManager3d>();
		timer.timeforMaze = 2;
		timer.timeRemainingText = new GameObject().AddComponent<Text>();
		// With 2 s given, the text reads "1 s" after 1 s. The scene is still 0 at 2 s and becomes
		// 8 only after the third second, once time is below zero.
		Host.Step(1);
		Assert.Equal("1 s", timer.timeRemainingText.text);
		Host.Step(1);
		Assert.Equal(0, Application.loadedLevel);
		Host.Step(1);
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void MovementFollowsTheAxesAndFacesAFullInput()
	{
		var player = new GameObject();
		var body = player.AddComponent<Rigidbody2D>();
		player.AddComponent<SyterioMovements>().Movement = 2;
		// Each row is horizontal, vertical, expected y and expected z. The last row, a half input,
		// expects the −90 left from the row before.
		foreach (var (h, v, y, z) in new (float, float, float, float)[] { (1, 0, 0, 0), (-1, 0, 180, 0), (0, 1, 0, 90), (0, -1, 0, -90), (0.5f, 0, 0, -90) }) {
			Host.SetAxis("Horizontal", h);
			Host.SetAxis("Vertical", v);
			Host.Step(0.02f);
			Assert.Equal(new Vector2(h * 2, v * 2), body.velocity);
			Near(y, player.transform.eulerAngles.y);
			Near(z, player.transform.eulerAngles.z);
		}
	}

	[Fact]
	public void AnyColliderEnteringTheExitLoadsItsLevel()
	{
		var exit = new GameObject();
		exit.AddComponent<endLevel>().goToLevel = 3;
		Host.Send(exit, "OnTriggerEnter", new GameObject().AddComponent<BoxCollider>());
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void DropFallsUntilItEntersATrigger()
	{
		var box = new GameObject();
		box.transform.position = new Vector3(0, 10, 0);
		box.AddComponent<drop>();
		// From y 10, two 0.1 s steps end at 4; after the trigger, two more steps leave it at 4.
		Host.Step(0.1f, 2);
		Assert.Equal(4, box.transform.position.y);
		Host.Send(box, "OnTriggerEnter", new GameObject().AddComponent<BoxCollider>());
		Host.Step(0.1f, 2);
		Assert.Equal(4, box.transform.position.y);
	}

	[Fact]
	public void VorticeTurnsEvenlyForEver()
	{
		var vortex = new GameObject().AddComponent<Vortice>();
		// Checked after 3 s and again after 10 more seconds, both times at 90 about z.
		Host.Step(0.5f, 6);
		Near(90, vortex.transform.eulerAngles.z);
		Host.Step(0.5f, 20);
		Near(90, vortex.transform.eulerAngles.z);
	}

	[Fact]
	public void PGivesTheCubeAWholeRandomScale()
	{
		var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.AddComponent<ReCalcCubeTexture>();
		Host.Step(0.1f);
		Host.Press(KeyCode.P);
		Host.Step(0.1f);
		var s = cube.transform.localScale;
		// Every axis must be a whole number from 1 to 4.
		Assert.All(new[] { s.x, s.y, s.z }, a => Assert.Contains(a, new float[] { 1, 2, 3, 4 }));
	}

	[Fact]
	public void TextureRepeatsOncePerUnitAndUnitScaleRestoresTheSharedMesh()
	{
		// Every primitive starts with the one static cube mesh, so this is the mesh the textured
		// cube also starts with.
		var shared = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshFilter>().sharedMesh;
		var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		var texture = cube.AddComponent<ReCalcCubeTexture>();
		Host.Step(0.1f);
		cube.transform.localScale = new Vector3(3, 1, 2);
		texture.reCalcCubeTexture();
		var uv = cube.GetComponent<MeshFilter>().sharedMesh.uv;
		// For scale (3, 1, 2) these UVs carry the face's two scale values. The shared mesh stays
		// all zero, so the writes went to the cube's own copy.
		Assert.Equal(new Vector2(3, 1), uv[7]);
		Assert.Equal(new Vector2(3, 2), uv[5]);
		Assert.Equal(new Vector2(2, 1), uv[17]);
		Assert.Equal(new Vector2(), shared.uv[7]);
		Assert.Equal(TextureWrapMode.Repeat, cube.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode);
		cube.transform.localScale = Vector3.one;
		texture.reCalcCubeTexture();
		// At unit scale the cube must get back the very same shared mesh.
		Assert.Same(shared, cube.GetComponent<MeshFilter>().sharedMesh);
	}

	[Fact]
	public void ClickingTheMeshLogs()
	{
		var mesh = new GameObject();
		mesh.AddComponent<RotateMesh>();
		// Clicking must print a line containing this text.
		Assert.Contains("adfasd", Log(() => Host.Send(mesh, "OnMouseDown")));
	}
}
