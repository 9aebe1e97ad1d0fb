/*
 * Drives the bus through one level: it starts at the level's spawn point, fills a parking bar
 * while it stays in a parking trigger, and on a full bar opens the door, seats the next student
 * and reveals the next pickup marker. Wall hits cost health and score, and a low health bar fails
 * the level. Reaching the school trigger ends the level once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BsController : MonoBehaviour
{

	public Camera rccCam;
	public Camera frontCam;
	private door _doorcontroller;
	public CevillionControl[] _civilControll;

	private targetReached _target;
	private DropChrecterController _dropChrecters;
	private GameController _controller;
	private LookAt _look;

	public GameObject[] _busPos;
	public int[] _HomeToVisit;
	public int counter, temp, temp2;

	public GameObject outerTarget;

	public int indexLevel;

	public Image hBar, pbas, pbar;
	public GameObject LevelFailCanvas;
	public bool CivilianSit, isReached , busIsReached;

	public static BsController instance { get; set; }
	/// <summary>
	/// Only the first bus becomes the shared instance and reads the saved level; a later one
	/// returns before reading it.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{  
			instance = this;
		}
		else
		{
			return;
		}
			
		indexLevel = PlayerPrefs.GetInt ("LevelNumber");

	}
	void Start ()
	{
		// Levels count from 1, so level 3 uses _busPos[2] and _HomeToVisit[2].
		this.gameObject.transform.position = _busPos[indexLevel-1].transform.position;
		this.gameObject.transform.rotation = _busPos[indexLevel-1].transform.rotation;
		counter = _HomeToVisit [indexLevel-1];
		// temp picks which student to show and temp2 picks the next pickup marker; both start at
		// the level number.
		temp = indexLevel;
		temp2 = indexLevel;
		frontCam.enabled=false;
		hBar.fillAmount = 1;
		pbar.fillAmount = 0;
		pbas.gameObject.SetActive(false);
		_doorcontroller = FindObjectOfType (typeof(door)) as door;
		_controller = FindObjectOfType (typeof(GameController)) as GameController;
		_target = FindObjectOfType (typeof(targetReached)) as targetReached;
		_dropChrecters = FindObjectOfType (typeof(DropChrecterController)) as DropChrecterController;
		_look = FindObjectOfType (typeof(LookAt)) as LookAt;

	}

	void Update () 
	{
		_civilControll = FindObjectsOfType (typeof(CevillionControl))  as CevillionControl[];

	// Runs once for each time the flag is set: it shuts the door, returns to the chase camera,
	// unfreezes the body and clears the flag.
	if (CivilianSit) {
			door.instance.closeDoor = true;
			rccCam.enabled = true;
			frontCam.enabled = false;
			this.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
			CivilianSit = false;
		}

		// hBar starts at 1 and loses 0.05 per wall hit, so about eight hits bring it to the 0.6
		// limit; the fail screen then shows, the bus freezes, and after a second the game is
		// slowed almost to a stop.
		if (hBar.fillAmount < 0.6f) {
			_controller.LevelFailCanvas.gameObject.SetActive (true);
			this.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine (timeScale_Cor ());
		}
	}

	void OnTriggerStay (Collider col)
	{

		if (col.gameObject.tag == "parking") {
			// Each physics step spent inside the spot adds 0.01, so it takes about a hundred steps
			// to fill the bar.
			ParkingBarHandler (true,0.01f);
			if (pbar.fillAmount == 1f) {
				door.instance.openDoor = true;
				col.gameObject.SetActive (false);
				counter -= 1;
				// On level 2 the first stop raises temp to 3, which enables _Students[1].
				temp += 1;
				_controller._Students [temp - 2].SetActive (true);
				StartCoroutine (NextStudents_Cor (2));
				busIsReached = true;
				this.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;

				rccCam.enabled = false;
				frontCam.enabled = true;

				// While stops remain, the next pickup marker is shown and temp2 moves past it.
				if (counter != 0) {
					_look._PickParkings [temp2++].gameObject.SetActive (true);
				}

				StartCoroutine (pBar_Cor ());
			}

		}
	
		// isReached lets the arrival run only once; (indexLevel-1)%2 hides drop marker 0 on odd
		// levels and 1 on even ones.
		if (col.gameObject.tag == "School" && !isReached) {
			_controller.controlls.SetActive (false);

			GetComponentInChildren<LookAt> ()._DropParkings[(indexLevel-1)%2].gameObject.SetActive(false);
			_controller.busReach = true;
			
			isReached = true;
			_controller.LevelUp ();
			StartCoroutine (CamCor ());
			this.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine (WaitToIdle ());
			door.instance.openDoor = true;
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Walls") {
			StartCoroutine (ScoreCortin ());
			hBar.fillAmount -= 0.05f;
		}
	}

	IEnumerator WaitToIdle ()
	{
		_dropChrecters.dropCivilias = true;
		yield return new WaitForSeconds (5f);
		_dropChrecters.dropCivilias = false;

	}
	IEnumerator  ScoreCortin ()
	{
		_controller.totalScore -= 50;

		yield return new WaitForSeconds (1f);

	}
	IEnumerator timeScale_Cor ()
	{ 
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0.0001f;
	}
	public void ParkingBarHandler(bool status,float fillAmount){
		pbas.gameObject.SetActive (status);
		pbar.fillAmount += fillAmount;
		if (pbar.fillAmount == 1f) {
			pbas.gameObject.SetActive (!status);
		}


	}
	IEnumerator pBar_Cor(){
		
		yield return new WaitForSeconds (2f);
		pbar.fillAmount = 0f;
	}
	IEnumerator NextStudents_Cor (float _time){
		yield return new WaitForSeconds (_time);
		foreach(CevillionControl student in _civilControll){
			student.timeToSit = true;}
	}
	IEnumerator CamCor()
	{
		_controller.blank.SetActive (true);
		yield return new WaitForSeconds (2f);
		rccCam.enabled = false;
		frontCam.enabled = true;
	}
}
