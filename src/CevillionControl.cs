/*
 * Moves a civilian to the object named InsideTarget once its timeToSit flag is set, using its
 * NavMeshAgent and walk animation. When it touches a trigger tagged InTarget it hides itself and
 * sets ChrecterSit on the game controller.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(UnityEngine.AI.NavMeshAgent))]
public class CevillionControl : MonoBehaviour {

	public Animator anim;
	UnityEngine.AI.NavMeshAgent agent;
	public bool timeToSit;
	public int counter;

	private GameController _gamePlayController;
	private Purchase _purchase;
	private BsController _bus;
	public static CevillionControl instance { get; set;}
	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}

	}
	void Start () {
		_gamePlayController = FindObjectOfType (typeof(GameController)) as GameController;
		_purchase = FindObjectOfType (typeof(Purchase)) as Purchase;
		_bus = FindObjectOfType (typeof(BsController)) as BsController;
		anim = this.gameObject.GetComponent<Animator> ();
	}

	void Update () {		

		// The destination is looked up and set again every frame for as long as the flag stays
		// true.
		if (timeToSit) {
			anim.Play ("Walk");
			this.gameObject.GetComponent <UnityEngine.AI.NavMeshAgent> ().enabled = true;
			this.gameObject.GetComponent <UnityEngine.AI.NavMeshAgent> ().SetDestination (GameObject.Find ("InsideTarget").transform.position);
		}
	}

	void OnTriggerEnter (Collider col)
	{	
			if (col.gameObject.tag == "InTarget") {
				this.gameObject.SetActive (false);
				_gamePlayController.ChrecterSit = true;
			}
	}

	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (1);
		this.gameObject.SetActive (false);
	}
}
