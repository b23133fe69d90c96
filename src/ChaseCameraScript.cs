/*
 * Yaws this object with the left and right keys at the player boat's turning rate, read once in
 * Start.
 */
using UnityEngine;

public class ChaseCameraScript : MonoBehaviour {
	public GameObject playerBoat;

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
        // Holding both directions cancels out; at a speed of 50 and a 0.02 second frame, one key
        // turns 1 degree.
        if (Input.GetKey("d") || Input.GetKey("right")) {
            rotation.y -= rotationSpeed * Time.deltaTime;
		} 
		if (Input.GetKey("a") || Input.GetKey("left")) {
            rotation.y += rotationSpeed * Time.deltaTime;
		}
    }
}
