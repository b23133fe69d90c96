/*
 * Steers a physics boat each frame: Update finds the nearest "target"-tagged object, and Movement
 * turns toward it, or away from whatever the trigger last reported nearby. Trigger callbacks set
 * closeToObstacle and obj, which Movement reads on the next frame. CalculateAngleToObject gives
 * the signed angle from the heading to an object. Results go to the Rigidbody.
 */
using UnityEngine;

public class EnemyAIScript : MonoBehaviour {
    public float safetyAngle = 60.0f;
    public Vector2 waterSize;
    public float rotationSpeed = 50.0f;
    public float moveSpeed = 6.0f;
    public float reverseSpeed = 2.0f;
    public float driftFactor = 0.4f;
    public float driftTime = 5.0f;
    public float accelerationTime = 2.0f;
    public int boatLayoutType = 1;

    private Vector3 rotation;
    private Vector3 position;
    private GameObject obj;
    private Rigidbody rb;
    private float timeDrifted;
    private float timeAccelerated;
    public Vector2 previousMovement;
    public bool closeToObstacle = false;

    private GameObject[] targets;
	private GameObject target;

    public Vector2 test1;
    public Vector3 test2;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        // The integer Range excludes its top, so the layout type is one of -12 through -1.
        boatLayoutType = Random.Range(-12, 0);

		try {
			targets = GameObject.FindGameObjectsWithTag ("target");
			target = targets [0];
		} catch {
			target = null;
		}
		if (target) {
			int nearest = 0;
			// Linear scan for the nearest target. nearest holds the closest index so far.
			for (int i = 1; i < targets.Length; i++) {
				float dist = (this.transform.position - targets [nearest].transform.position).magnitude;
				if ((this.transform.position - targets [i].transform.position).magnitude < dist) {
					nearest = i;
				}
			}
			target = targets [nearest];
		}
    }

	// Update is called once per frame
	void Update () {
        try {
            // Repeated every frame, so the choice follows targets as they move, appear or are
            // destroyed.
            targets = GameObject.FindGameObjectsWithTag ("target");
            target = targets [0];
        } catch {
            target = null;
        }
        if (target) {
            int nearest = 0;
            for (int i = 1; i < targets.Length; i++) {
                float dist = (this.transform.position - targets [nearest].transform.position).magnitude;
                if ((this.transform.position - targets [i].transform.position).magnitude < dist) {
                    nearest = i;
                }
            }
            target = targets [nearest];
        }
        position = this.transform.position;
		rotation = this.transform.rotation.eulerAngles;
		Movement();
        rb.MovePosition(position);
        rb.MoveRotation(Quaternion.Euler(rotation));
    }

	void Movement() {
        //Movement when hitting something
        bool fwdGear = true;
        // timeDrifted is reset to 0 at the end of each call, so this factor is 1 and the boat adds
        // driftFactor times last frame's step, 0.4 of it by default.
        position.x += previousMovement.x * driftFactor * Mathf.Max(((driftTime - timeDrifted) / driftTime), 0.0f);
        position.z += previousMovement.y * driftFactor * Mathf.Max(((driftTime - timeDrifted) / driftTime), 0.0f);

        float theta;
        if(closeToObstacle) {
            float angleToObj = CalculateAngleToObject(obj.gameObject, out theta);
            // theta + yaw - 90 is the bearing minus the heading; wrapped into -180 to 180, its
            // sign tells which side the object lies on.
            float deltaTheta = rotation.y + theta - 90.0f;
            while (deltaTheta > 180.0f) {
                deltaTheta -= 360.0f;
            }
            while (deltaTheta < -180.0f) {
                deltaTheta += 360.0f;
            }
            if(Mathf.Abs(angleToObj) < safetyAngle) {
                // Turns only within safetyAngle, and adding the sign turns away: at yaw 0 with the
                // object along +x, deltaTheta is -90 and yaw falls toward -x.
                rotation.y += Mathf.Sign(deltaTheta) * rotationSpeed * Time.deltaTime;
            }
            // Objects within 45 degrees ahead switch to reverse.
            if (Mathf.Abs(angleToObj) <= 45.0f) {
                fwdGear = false;
            } else {
                fwdGear = true;
            }
        } else if (target){
            CalculateAngleToObject(target.gameObject, out theta);
            float deltaTheta = rotation.y + theta - 90.0f;
            while (deltaTheta > 180.0f) {
                deltaTheta -= 360.0f;
            }
            while (deltaTheta < -180.0f) {
                deltaTheta += 360.0f;
            }
            // Subtracting the sign turns toward the target, the mirror of the obstacle case.
            rotation.y -= Mathf.Sign(deltaTheta) * rotationSpeed * Time.deltaTime;
        }

        // Yaw 0 moves along +z and yaw 90 along +x; the last factor ramps speed up over
        // accelerationTime, 2 seconds by default.
        previousMovement.x = moveSpeed * Time.deltaTime * Mathf.Sin(rotation.y*Mathf.Deg2Rad) * Mathf.Min((timeAccelerated / accelerationTime), 1.0f);
        previousMovement.y = moveSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min((timeAccelerated / accelerationTime), 1.0f);
        if (!fwdGear) {
            previousMovement.x = -reverseSpeed * Time.deltaTime * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Mathf.Min((timeAccelerated / accelerationTime), 1.0f);
            previousMovement.y = -reverseSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min((timeAccelerated / accelerationTime), 1.0f);
        }

        position.x += previousMovement.x;
        position.z += previousMovement.y;
        timeDrifted = 0;
        timeAccelerated += Time.deltaTime;

        //re-set the boat to the other side when it goes too far
        if(position.z <= -waterSize.y) {
            position.z = Random.Range(-7.0f, 7.0f) + waterSize.y;
            position.x = Random.Range((7.0f - waterSize.x), (waterSize.x - 7.0f));
        }
        if(Mathf.Abs(position.x) >= waterSize.x) {
            // Shifts x 7 back inside on whichever side it crossed.
            position.x -= Mathf.Sign(position.x) * 7.0f;
        }
        // Keeps the boat upright and on the water plane.
        rotation.x = 0;
        rotation.z = 0;
        position.y = 0;
    }

    void OnTriggerStay(Collider other) {
        if(other.tag.ToLower() == "player" || 
            other.tag.ToLower() == "friendlyboat" || 
            other.tag.ToLower() == "enemyboat" ||
            other.tag.ToLower() == "obstacle") {
            // Only the latest overlapping object is kept, and Movement steers against it.
            obj = other.gameObject;
            closeToObstacle = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag.ToLower() == "player" ||
            other.tag.ToLower() == "friendlyboat" ||
            other.tag.ToLower() == "enemyboat" ||
            other.tag.ToLower() == "obstacle") {
            closeToObstacle = false;
            }
    }

    float CalculateAngleToObject(GameObject obj, out float theta) {
        Vector3 diff;

        try {
            // If the object has no box collider this call throws and the next fallback runs: any
            // Collider, then the object's pivot.
            diff = obj.GetComponent<BoxCollider>().ClosestPoint(transform.position) - transform.position;
        } catch {
            try {
                diff = obj.GetComponent<Collider>().ClosestPoint(transform.position) - transform.position;
            } catch {
                diff = obj.transform.position - transform.position;
            }
        }

        // theta becomes the bearing in degrees from +x toward +z, 0 to 360; a zero x gives 90
        // first, then 270 if z is negative.
        if(diff.x == 0) {
            theta = 90.0f;
        } else {
            theta = Mathf.Atan(Mathf.Abs(diff.z / diff.x)) * Mathf.Rad2Deg;
        }
        if (diff.x >= 0.0f)
        {
            if (diff.z < 0.0f) {
                theta = 360.0f - theta;
            }
        }
        else {
            if (diff.z >= 0.0f) {
                // Example: a diff of (-1, 0, 1) gives atan(1) = 45, then 180 - 45 = 135.
                theta = 180.0f - theta;
            } else {
                theta = 180.0f + theta;
            }
        }
        // 90 - yaw is the heading in the same convention, so at yaw 0 with the object along +x
        // this returns -90.
        return Mathf.DeltaAngle(90.0f - rotation.y, theta);
    }

	public int GetLayoutType(){
		return boatLayoutType;
	}
}
