using UnityEngine;

public class GameController : MonoBehaviour {

	public GameObject LevelFailCanvas, controlls, blank;
	public GameObject[] _Students;
	public int totalScore;
	public bool busReach, ChrecterSit;

	// Hands a seated student on to the bus, which closes the door and drives again.
	void Update () {
		if (ChrecterSit) {
			BsController.instance.CivilianSit = true;
			ChrecterSit = false;
		}
	}

	public void LevelUp () {
		PlayerPrefs.SetInt ("LevelNumber", BsController.instance.indexLevel + 1);
	}
}
