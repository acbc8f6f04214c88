// Plays the game as the engine would: builds each scene from the scripts, steps frames, gives a
// player's input and hands in triggers when objects meet, printing what the game shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Every Host.Step below lasts this long, and the maze loop multiplies the body's velocity by it
// too, so the player's movement and the scripts' timers run on one 0.1 s clock.
const float dt = 0.1f;

Console.WriteLine("Scene 0: title");
var music = new GameObject("SoundManager");
// The AudioSource is made and put in the script's audio field by hand, since AddComponent here
// only builds the component and calls its Awake.
music.AddComponent<SoundManager>().audio = music.AddComponent<AudioSource>();
new GameObject("LevelCount").AddComponent<LevelCount>();
new GameObject("Intro").AddComponent<SpaceBarIntro>().scene = 1;
Host.Step(dt);
// Step clears pressed keys at the end of every frame, so Space is seen only during the next Step,
// after the first frame has already run Start.
Host.Press(KeyCode.Space);
Host.Step(dt);
Console.WriteLine($"Music playing: {music.GetComponent<AudioSource>().isPlaying}; scene {Application.loadedLevel} asked for");

Console.WriteLine("Scene 1: turn the tiles upright");
var manager = new GameObject("GameManager").AddComponent<GameManager>();
manager.nextScene = 2;
manager.timeRemainingLabel = new GameObject("Label").AddComponent<Text>();
manager.timeRemainingLabel.text = "Time";
manager.remainingTimeText = new GameObject("Time").AddComponent<Text>();
var level = manager.currentLevel = new GameObject("Level").AddComponent<Level>();
for (int i = 0; i < 4; i++) {
	// Each tile is parented to its level and placed at x = i, so the four cells stand at x 0, 1, 2
	// and 3.
	var tile = Tile("Cell", level.transform, i);
	tile.AddComponent<BoxCollider2D>().isTrigger = true;
	tile.AddComponent<Cell>().audio = tile.AddComponent<AudioSource>();
}
var level3d = new GameObject("Level3d").AddComponent<Level3d>();
for (int i = 0; i < 2; i++) {
	var tile = Tile("Cell3d", level3d.transform, i);
	tile.AddComponent<BoxCollider>().isTrigger = true;
	tile.AddComponent<Cell3d>();
}
new GameObject("Vortex").AddComponent<Vortice>();
Run(1);
// With no picking, the run clicks each cell whose CellRight is false and lets 0.6 s pass,
// repeating; the loop ends only once AllCellsRight returns true.
while (!level.AllCellsRight()) {
	foreach (var cell in level.Cells.Where(c => !c.CellRight())) {
		Host.Send(cell.gameObject, "OnMouseDown");
	}
	Run(6);
}
Host.Send(level3d.Cells[0].gameObject, "OnMouseDown");
Run(6);
// LoadLevel destroys every object that is not kept, so the scene-1 objects are gone once this loop
// ends.
while (Application.loadedLevel == 1) {
	Run(1, false);
}

Console.WriteLine("Scene 2: the maze");
var player = new GameObject("Player") { tag = "Player" };
var body = player.AddComponent<Rigidbody2D>();
var playerCollider = player.AddComponent<BoxCollider>();
player.AddComponent<SyterioMovements>();
var timer = new GameObject("TimeManager3d").AddComponent<TimeManager3d>();
timer.timeforMaze = 20;
timer.timeRemainingText = new GameObject("Time").AddComponent<Text>();
var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
cube.AddComponent<ReCalcCubeTexture>();
var box = new GameObject("Box");
box.transform.position = new Vector3(0, 30, 0);
box.AddComponent<drop>();
var floor = new GameObject("Floor").AddComponent<BoxCollider>();
floor.isTrigger = true;
var exit = Tile("Exit", null, 3);
exit.AddComponent<BoxCollider>().isTrigger = true;
exit.AddComponent<endLevel>().goToLevel = 3;
// Step never clears axes, so Horizontal stays at 1 for the whole maze.
Host.SetAxis("Horizontal", 1);
Host.Step(dt);
Host.Press(KeyCode.P);
Host.Step(dt);
var s = cube.transform.localScale;
Console.WriteLine($"Velocity ({body.velocity.x}, {body.velocity.y}), facing {player.transform.eulerAngles.y}; cube scale ({s.x}, {s.y}, {s.z}), UVs "
	+ string.Join(" ", cube.GetComponent<MeshFilter>().sharedMesh.uv.Select(v => $"({v.x},{v.y})")));
while (Application.loadedLevel == 2) {
	// With no physics, the loop moves the player itself: each frame x grows by velocity.x × 0.1.
	player.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * dt;
	// The floor is never moved, so it stands at y 0; once drop is destroyed, GetComponent gives
	// null and no more triggers are sent.
	if (box.GetComponent<drop>() != null && box.transform.position.y <= floor.transform.position.y) {
		Host.Send(box, "OnTriggerEnter", floor);
	}
	// The exit stands at x 3; OnTriggerEnter is sent each frame from there until the scene number
	// changes.
	if (player.transform.position.x >= exit.transform.position.x) {
		Host.Send(exit, "OnTriggerEnter", playerCollider);
	}
	Host.Step(dt);
}
Console.WriteLine($"Time {timer.timeRemainingText.text}; the box stopped at y {box.transform.position.y}; scene {Application.loadedLevel} asked for");

GameObject Tile(string name, Transform parent, float x)
{
	var g = new GameObject(name);
	g.transform.parent = parent;
	g.transform.position = new Vector3(x, 0, 0);
	return g;
}

// Steps frames, printing the time text whenever it changes, then the tiles' angles.
void Run(int frames, bool angles = true)
{
	// Label and time are joined so a change in either shows, and only frames that change a text
	// print.
	for (; frames > 0; frames--) {
		var before = manager.timeRemainingLabel.text + " " + manager.remainingTimeText.text;
		Host.Step(dt);
		var after = manager.timeRemainingLabel.text + " " + manager.remainingTimeText.text;
		if (after != before) {
			Console.WriteLine(after);
		}
	}
	if (angles) Console.WriteLine("Tiles at " + string.Join(", ", level.Cells.Select(c => c.transform.eulerAngles.z))
		+ "; 3D tiles at " + string.Join(", ", level3d.Cells.Select(c => c.transform.eulerAngles.y)));
}
