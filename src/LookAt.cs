using UnityEngine;

public class LookAt : MonoBehaviour {

	public Transform[] _PickParkings, _DropParkings;

	// Points the arrow at the next stop, else at the school.
	void Update () {
		Transform next = System.Array.Find (_PickParkings, p => p.gameObject.activeSelf) ?? System.Array.Find (_DropParkings, p => p.gameObject.activeSelf);
		if (next != null)
			transform.LookAt (next.position);
	}
}
