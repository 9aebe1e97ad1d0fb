using UnityEngine;

public class BusSelection : MonoBehaviour {

	public GameObject[] Bus;
	// Use this for initialization
	void Start () {
	
		// All buses start hidden; PlayerIndex, 0 when never saved, picks the shown one.
		for (int i = 0; i < Bus.Length; i++) {
			Bus [i].SetActive (false);
		}
		int index = PlayerPrefs.GetInt ("PlayerIndex");

		Bus [index].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
