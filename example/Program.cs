// The Unity editor's and the player's part: lays out a level in code and drives the bus along the arrow.
using System.Linq;
using static System.Console;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Keeps the scene's key objects in static fields: Level fills them and Drive and Main read them,
/// so Level must run before Drive.
/// </summary>
public static class Program {
	static BsController bus;
	static GameController game;
	static Transform arrow, orbit;
	static Animator dropped;
	/// <summary>
	/// The status line printed last; Drive prints only when its new line differs, and the null
	/// start makes the first frame print.
	/// </summary>
	static string last;

	public static void Main (string[] args) {
		// Missing arguments come from the tail of {1, 0, 0}: args "2" gives 2, 0, 0, so level 2,
		// index 0, no walls; a non-number makes int.Parse throw.
		var a = args.Select (int.Parse).Concat (new[] { 1, 0, 0 }.Skip (args.Length)).ToArray ();
		Level (a[0], a[1], a[2]);
		while (Drive ()) { }
		// 6 s more, for the dropped students.
		for (int i = 0; i < 300; i++)
			Drive ();
		WriteLine (bus.isReached
			? $"school reached: next level {PlayerPrefs.GetInt ("LevelNumber")}, dropped students {dropped.state}"
			: $"level failed, time scale {Time.timeScale}");
		WriteLine ($"bus {bus.GetComponent<BusSelection> ().Bus.First (b => b.activeSelf).name}, orbit camera at {orbit.position}");
	}

	// Stops 20 m apart on +Z, students beside; the school at 80 m.
	public static void Level (int level, int index, int walls) {
		PlayerPrefs.SetInt ("LevelNumber", level);
		PlayerPrefs.SetInt ("PlayerIndex", index);
		game = At ("GameController").AddComponent<GameController> ();
		game.LevelFailCanvas = At ("LevelFailCanvas", shown: false);
		game.blank = At ("blank", shown: false);
		game.controlls = At ("controlls");
		game._Students = new GameObject[3];
		// The bus collider is solid with radius 1, so a wall (solid, 0.3) touches it within 1.3 m
		// and a trigger stop within 2 m.
		var b = Collide (At ("Bus", tag: "Player"), 1);
		bus = b.AddComponent<BsController> ();
		b.AddComponent<Rigidbody> ();
		bus.rccCam = At ("rccCam").AddComponent<Camera> ();
		bus.frontCam = At ("frontCam").AddComponent<Camera> ();
		bus.hBar = At ("hBar").AddComponent<Image> ();
		bus.pbar = At ("pbar").AddComponent<Image> ();
		bus.pbas = At ("pbas").AddComponent<Image> ();
		bus._busPos = new GameObject[3];
		bus._HomeToVisit = new[] { 3, 2, 1 };
		b.AddComponent<BusSelection> ().Bus = new[] { At ("Bus 1", parent: b), At ("Bus 2", parent: b) };
		b.AddComponent<Testing> ().trig = At ("Hint", shown: false);
		Collide (At ("InsideTarget", tag: "InTarget", parent: b), 0.5f, true);
		At ("Door", parent: b).AddComponent<Animator> ().gameObject.AddComponent<door> ();
		var look = At ("Arrow", parent: b).AddComponent<LookAt> ();
		arrow = look.transform;
		look._PickParkings = new Transform[3];
		look._DropParkings = new Transform[2];
		for (int k = 0; k < 3; k++) {
			// For k = 0, 1, 2 this gives stops at z 20, 40, 60, each start 10 m before its stop
			// and each hidden student 3 m to its side; only the stop with index level - 1 is
			// shown.
			float z = 20 * k + 20;
			bus._busPos[k] = At ("Start " + k, 0, z - 10);
			look._PickParkings[k] = Collide (At ("Stop " + k, 0, z, "parking", k == level - 1), 1, true).transform;
			var student = game._Students[k] = Collide (At ("Student " + k, 3, z, shown: false), 0.5f);
			student.AddComponent<Animator> ();
			student.AddComponent<CevillionControl> ();
			student.AddComponent<NavMeshAgent> ();
		}
		for (int k = 0; k < 2; k++)
			look._DropParkings[k] = At ("Drop " + k, 6 * k - 3, 80, shown: k == (level - 1) % 2).transform;
		dropped = At ("Dropped", 0, 84).AddComponent<Animator> ();
		dropped.gameObject.AddComponent<DropChrecterController> ();
		for (int i = 0; i < walls; i++)
			Collide (At ("Wall " + i, 0, 20 * level - 9 + i, "Walls"), 0.3f);
		var camera = At ("Orbit", 10, 80).AddComponent<Camera> ();
		camera.gameObject.AddComponent<CameraRotate> ().target = Collide (At ("School", 0, 80, "School"), 4, true).transform;
		orbit = camera.transform;
	}

	// A frame of a player following the arrow at 5 m/s; false once the level ended.
	public static bool Drive () {
		// The level ends once the bus reached the school, the fail canvas shows, or 100 s of game
		// time pass, which is 5000 frames at time scale 1.
		bool playing = !bus.isReached && !game.LevelFailCanvas.activeSelf && Time.time < 100;
		if (playing && bus.GetComponent<Rigidbody> ().constraints != RigidbodyConstraints.FreezeAll && !bus.pbas.gameObject.activeSelf)
			bus.transform.position += arrow.forward * 5 * 0.02f;
		Engine.Frame ();
		// door.instance is set by door.Awake, which the frame just run sends before this line
		// reads it.
		string line = $"stops left {bus.counter}, door {door.instance.GetComponent<Animator> ().state}, students seated {game._Students.Count (s => !s.activeSelf && s.GetComponent<CevillionControl> ().timeToSit)}, hint {bus.GetComponent<Testing> ().trig.activeSelf}, health {bus.hBar.fillAmount:0.00}, score {game.totalScore}";
		if (line != last)
			WriteLine ($"{Time.time,6:0.00} s: {last = line}");
		// The flag is taken before the frame, so the frame that ends the level still returns true
		// and one more motionless frame follows.
		return playing;
	}

	static GameObject At (string name, float x = 0, float z = 0, string tag = null, bool shown = true, GameObject parent = null) {
		var o = new GameObject (name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3 (x, 0, z);
		o.SetActive (shown);
		return o;
	}

	static GameObject Collide (GameObject o, float radius, bool trigger = false) {
		var c = o.AddComponent<CapsuleCollider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return o;
	}
}
