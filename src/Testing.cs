using UnityEngine;

public class Testing : MonoBehaviour {

    public GameObject trig;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        // Only colliders tagged "parking" activate trig; repeat entries change nothing.
        if (col.gameObject.tag == "parking")
        {
            trig.SetActive(true);
        }
    }
}
