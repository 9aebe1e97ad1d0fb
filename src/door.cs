/*
 * Plays Open or Close on the door's Animator once each time openDoor or closeDoor is set, then
 * clears that flag; Awake makes the last door awakened the shared instance.
 */
using UnityEngine;

public class door : MonoBehaviour {

	public static door instance;
	public bool openDoor, closeDoor;

	void Awake () {
		instance = this;
	}

	void Update () {
		if (openDoor) {
			GetComponent<Animator> ().Play ("Open");
			openDoor = false;
		}
		if (closeDoor) {
			GetComponent<Animator> ().Play ("Close");
			closeDoor = false;
		}
	}
}
