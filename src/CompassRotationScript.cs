/*
 * While a turn key is held, sets this object's z rotation to the camera's current yaw, so the
 * compass follows the camera; with no key held it keeps its last angle.
 */
using UnityEngine;

public class CompassRotationScript : MonoBehaviour {
	public GameObject playerBoat;
    public GameObject mainCam;

	private float rotationSpeed = 5.0f;
	private Vector3 rotation;

	// Use this for initialization
	void Start () {
	    rotationSpeed = playerBoat.GetComponent<PlayerBoatScript>().rotationSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		rotation = this.transform.rotation.eulerAngles;
		Rotate();
		this.transform.rotation = Quaternion.Euler(rotation);
	}
	
	void Rotate() {
	    if (Input.GetKey("d") || Input.GetKey("right") ||
            Input.GetKey("a") || Input.GetKey("left")) {
                rotation.z = mainCam.transform.rotation.eulerAngles.y;
            }
	}
}
