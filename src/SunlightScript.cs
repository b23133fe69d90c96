using UnityEngine;

/// <summary>
/// Moves the sun on a half circle of radius 300 over one day.
/// </summary>
public class SunlightScript : MonoBehaviour {

	private Vector3 position;		//save the position of the sun
	private Vector3 rotation;		//save the rotation of the sun

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		rotation = transform.rotation.eulerAngles;					//save the current rotation of the sun
		position = transform.position;								//save the current position of the sun
		Movement();													//try to move the sun
		transform.position = position;								//set the transform position equal to the adjusted position
		transform.rotation = Quaternion.Euler(rotation);			//set the transform rotation equal to the adjusted rotation
	}

	void Movement(){
		// The sun moves from x=300 at day start, through the top at midday, to x=-300 at day end.
		// At the halfway point, x=0 and y=300.
		position.x = 300f * Mathf.Cos((Global.dayTimePassed/Global.timeInDay)* Mathf.PI);		//based on the dayTimePassed move the position of the sun in a circular direction
		position.y = 300f * Mathf.Sin((Global.dayTimePassed/Global.timeInDay)* Mathf.PI);

		// The x rotation goes from 180 down to 0 over the day. For example, at a quarter of the
		// day it is 135.
		rotation.x = 180 - (Global.dayTimePassed / Global.timeInDay) * 180;						//based on the day time passed, set rotation of the sun so that the sun looks like it is rising and setting (first by rotating down, then back up)
		rotation.y = 80;
		rotation.z = 0;
	}
}
