/*
 * Plays Walk on this object's Animator while dropCivilias is set and Idle otherwise, once every
 * frame.
 */
using UnityEngine;

public class DropChrecterController : MonoBehaviour {

	public bool dropCivilias;

	void Update () {
		GetComponent<Animator> ().Play (dropCivilias ? "Walk" : "Idle");
	}
}
