using UnityEngine;

public class CameraRotate : MonoBehaviour 
{
	public Transform target;
	Vector3 point;
	public float speedMod = 0.3f;    //a speed modifier

	void Start () 
	{
		
	}

	void OnEnable()
	{
	}
	
	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step, so the orbit rate holds.
	/// </summary>
	void FixedUpdate () 
	{ 
		point = target.transform.position;  //get target's coords
		transform.LookAt(point);  
		transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), 10f * Time.deltaTime);        //makes the camera rotate around "point" coords, rotating around its Y axis, 10 degrees per second
	}
}
