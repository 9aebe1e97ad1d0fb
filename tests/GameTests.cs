/*
 * Plays whole levels on the stub engine through Program.Level and Program.Drive and checks the
 * results. Play first clears the engine's shared static state and the BsController singleton,
 * because every test builds a fresh scene in the same process, and then drives until Drive reports
 * the end. SixSeconds runs 300 frames of 0.02 s at time scale 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameController Play (int level, int walls, bool drive = true) {
		Engine.Clear ();
		BsController.instance = null;
		Program.Level (level, level - 1, walls);
		// With drive false no frame runs, so the scene stays as Level built it.
		while (drive && Program.Drive ()) { }
		return Find<GameController> ();
	}

	static T Find<T> () where T : Object => (T) Object.FindObjectOfType (typeof (T));

	static void SixSeconds () { for (int i = 0; i < 300; i++) Program.Drive (); }

	[Theory]
	[InlineData (1, 3)]
	[InlineData (2, 2)]
	public void LevelIsPlayedThrough (int level, int students) {
		var game = Play (level, 0);
		var bus = BsController.instance;
		var dropped = Find<DropChrecterController> ().GetComponent<Animator> ();
		// A single tuple compare checks all eight values in one assertion.
		Assert.Equal ((students, 0, level + 1, "Bus " + level, true, false, "Open", "Walk"), (
			game._Students.Count (s => !s.activeSelf && s.GetComponent<CevillionControl> ().timeToSit), bus.counter,
			PlayerPrefs.GetInt ("LevelNumber"), bus.GetComponent<BusSelection> ().Bus.Single (b => b.activeSelf).name,
			bus.GetComponent<Testing> ().trig.activeSelf, bus.GetComponentInChildren<LookAt> ()._DropParkings.Any (p => p.gameObject.activeSelf),
			door.instance.GetComponent<Animator> ().state, dropped.state));
		SixSeconds ();
		Assert.Equal ("Idle", dropped.state);
	}

	[Fact]
	public void EighthWallFailsTheLevel () {
		Play (1, 7);
		Assert.True (BsController.instance.isReached);
		var game = Play (1, 8);
		Assert.Equal ((true, -400, 1f), (game.LevelFailCanvas.activeSelf, game.totalScore, Time.timeScale));
		SixSeconds ();
		Assert.Equal (0.0001f, Time.timeScale);
	}

	[Fact]
	public void CameraCirclesTheSchool () {
		// No frame has run yet, so the camera still sits 10 m along +X from the school.
		Play (1, 0, false);
		var camera = Find<CameraRotate> ();
		var start = camera.transform.position - camera.target.position;
		SixSeconds ();
		var end = camera.transform.position - camera.target.position;
		// 60 degrees in 6 s: an equilateral triangle with the school.
		Assert.Equal (10, end.Length (), 3);
		Assert.Equal (10, (end - start).Length (), 3);
	}
}
