/*
 * Wanders a boat across a rectangle: Movement wraps the position at the edges, sometimes starts a
 * timed turn and moves along the current yaw, while Update copies transform values in and out
 * around it.
 */
using UnityEngine;

public class EnemyRandomMovement : MonoBehaviour {
	public float maxXmagnitude = 100.0f;
	public float maxZmagnitude = 100.0f;
	public float rotationSpeed = 20.0f;
	public float moveSpeed = 2.0f;
	public float chanceOfTurning = 30.0f;
	public float rotationTime = 3.0f;
    public int boatLayoutType = 1;

	private Vector3 position;
	private Vector3 rotation;
	private float timeRotated;
	private bool isRotating;
	private float rotationSign;

	// Use this for initialization
	void Start () {
        // The integer Range excludes 100, giving 1 to 99.
        boatLayoutType = Random.Range(1, 100);
	}
	
	// Update is called once per frame
	void Update () {
		rotation = this.transform.rotation.eulerAngles;
		position = this.transform.position;
		Movement();
		this.transform.position = position;
		this.transform.rotation = Quaternion.Euler(rotation);
	}

	void Movement() {
        //re-set the boat to the other side when it goes too far
        if (Mathf.Abs(position.x) > maxXmagnitude) {
            // Wraps to the other side: with a limit of 100, x 101 becomes -99.
            position.x -= Mathf.Sign(position.x) * 2.0f * maxXmagnitude;
        }
        if (Mathf.Abs(position.z) > maxZmagnitude) {
            position.z -= Mathf.Sign(position.z) * 2.0f * maxZmagnitude;
        }

        if (!isRotating) {
            // The integer bounds give a whole number from 0 to 99, so a chanceOfTurning of 30
            // starts a turn on about 30 percent of frames without one.
            float percent = Random.Range(0, 100);
            if (chanceOfTurning > percent) {
                // Only the sign is used, and Mathf.Sign treats 0 as positive.
                rotationSign = Random.Range(-1.0f, 1.0f);
                isRotating = true;
            }
        }
        Rotate();

        position.x += moveSpeed * Mathf.Sin(rotation.y*Mathf.Deg2Rad) * Time.deltaTime;
        position.z += moveSpeed * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Time.deltaTime;
    }

    void Rotate() {
        // A turn lasts about rotationTime seconds; the frame that ends it resets the timer and
        // skips turning.
        if (timeRotated < rotationTime && isRotating) {
            rotation.y += Mathf.Sign(rotationSign) * rotationSpeed * Time.deltaTime;
            timeRotated += Time.deltaTime;
        }
        else {
            timeRotated = 0.0f;
            isRotating = false;
        }
    }

    public int GetLayoutType() {
        return boatLayoutType;
    }
}
