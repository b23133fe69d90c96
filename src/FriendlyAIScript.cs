using UnityEngine;

public class FriendlyAIScript : MonoBehaviour
{
    public float safetyAngle = 75f;
    public float rotationSpeed = 40f;
    public float moveSpeed = 5f;
    public float reverseSpeed = 2f;
    public float driftFactor = 0.4f;
    public float driftTime = 5f;
    public float accelerationTime = 2f;
    public Vector2 waterSize;

    private Vector3 rotation;
    private Vector3 position;
    private GameObject obj;
    private Rigidbody rb;
    private float timeDrifted;
    private float timeAccelerated;
    private Vector2 previousMovement;
    public bool closeToObstacle;
    private GameObject[] targets;
    private GameObject target;

    public int boatLayoutType = 1;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Random.Range with int arguments excludes the upper bound, so the layout type is 1 to 12.
        boatLayoutType = Random.Range(1, 13);

        try // Set current nearest target
        {
            // FindGameObjectsWithTag returns an empty array when nothing is tagged, so indexing
            // [0] throws and the catch leaves target null.
            targets = GameObject.FindGameObjectsWithTag("target");
            target = targets[0];
        }
        catch // Default values if there are no targets available
        {
            target = null;
        }

        if (target) // Get nearest target
        {
            int nearest = 0;
            float dist;
            // Linear scan keeping in nearest the index of the closest target so far; a single
            // target leaves it at 0.
            for (int i = 1; i < targets.Length; i++)
            {
                dist = (transform.position - targets[nearest].transform.position).magnitude;

                if ((transform.position - targets[i].transform.position).magnitude < dist)
                {
                    nearest = i;
                }
            }

            target = targets[nearest];
        }

    }

    // Update is called once per frame
    void Update()
    {

        try // Set current nearest target
        {
            // Targets are looked up again every frame, so ones created or destroyed since Start
            // are picked up.
            targets = GameObject.FindGameObjectsWithTag("target");
            target = targets[0];
        }
        catch // Default values if there are no targets available
        {
            target = null;
        }

        if (target) // Get nearest target
        {
            int nearest = 0;
            float dist;
            for (int i = 1; i < targets.Length; i++)
            {
                dist = (transform.position - targets[nearest].transform.position).magnitude;

                if ((transform.position - targets[i].transform.position).magnitude < dist)
                {
                    nearest = i;
                }
            }

            target = targets[nearest];
        }

        // Movement works on these copies; the rigidbody is moved once afterwards, so all steps in
        // Movement add up into one MovePosition.
        position = transform.position;
        rotation = transform.rotation.eulerAngles;

        Movement();

        rb.MovePosition(position);
        rb.MoveRotation(Quaternion.Euler(rotation));
    }

    void Movement()
    {
        bool isFacingForwards = true;

        // Drift adds a share of last frame's step. timeDrifted is reset to 0 every frame below, so
        // this factor is always 1: with driftFactor 0.4, 40% of the previous step is added.
        position.x += previousMovement.x * driftFactor * Mathf.Max((driftTime - timeDrifted) / driftTime, 0);
        position.z += previousMovement.y * driftFactor * Mathf.Max((driftTime - timeDrifted) / driftTime, 0);
        float deltaTheta; // Difference between the angle to the object and the current angle of the boat
        if (closeToObstacle) // If there is an obstacle or boat close by, avoid them
        {
            float theta; // The angle to the object "obj"
            float angleToObj = CalculateAngleToObject(obj.gameObject, out theta);

            // theta is measured anticlockwise from +x, while rotation.y is clockwise from +z, so
            // heading plus theta minus 90 gives the turn error. Example: heading 0 and theta 90
            // (object straight ahead) give 0.
            deltaTheta = rotation.y + theta - 90;

            // Wrap into -180..180 so Sign picks the shorter way round; with rotation.y and theta
            // each within 0..360 the sum can be up to 630, which takes two wraps.
            while (deltaTheta > 180)
            {
                deltaTheta -= 360;
            }
            while (deltaTheta < -180)
            {
                deltaTheta += 360;
            }

            // If the boat is moving forwards to the oncoming object, turn away. If not, ignore.
            if (Mathf.Abs(angleToObj) < safetyAngle)
            {
                // Avoidance turns toward the sign of deltaTheta, the opposite of the target branch
                // below, which subtracts it.
                rotation.y += Mathf.Sign(deltaTheta) * rotationSpeed * Time.deltaTime;
            }

            // An obstacle within 45 degrees of the bow makes the boat back away instead of going
            // forward.
            if (Mathf.Abs(angleToObj) <= 45)
            {
                isFacingForwards = false;
            }
            else
            {
                isFacingForwards = true;
            }
        }
        else if (target)
        {
            float theta; // The angle to the object "target"
            CalculateAngleToObject(target.gameObject, out theta);

            deltaTheta = rotation.y + theta - 90;

            while (deltaTheta > 180)
            {
                deltaTheta -= 360;
            }
            while (deltaTheta < -180)
            {
                deltaTheta += 360;
            }

            rotation.y -= Mathf.Sign(deltaTheta) * rotationSpeed * Time.deltaTime;
        }

        // Speed ramps linearly from 0 to full over accelerationTime. Example: 1 s into a 2 s ramp
        // gives half speed. timeAccelerated is never reset, so the ramp happens only once.
        previousMovement.x = moveSpeed * Time.deltaTime * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime, 1);
        previousMovement.y = moveSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime, 1);

        if (!isFacingForwards)
        {
            previousMovement.x = -reverseSpeed * Time.deltaTime * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime, 1);
            previousMovement.y = -reverseSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime, 1);
        }

        position.x += previousMovement.x;
        position.z += previousMovement.y;

        // Reset drift time and advance acceleration time
        timeDrifted = 0;
        timeAccelerated += Time.deltaTime;

        // Leaving past the back edge respawns the boat near the front edge, at least 7 units
        // inside each side.
        if (position.z <= -waterSize.y) // If boat goes out of area to the back, move it to the front
        {
            position.z = Random.Range(-7f, 7f) + waterSize.y;
            position.x = Random.Range(7 - waterSize.x, waterSize.x - 7);
        }

        // Shifts x 7 back inside on whichever side it crossed.
        if (Mathf.Abs(position.x) >= waterSize.x) // If boat goes out of area to the side, shift it sideways
        {
            position.x -= Mathf.Sign(position.x) * 7;
        }

        // Keeps the boat flat on the water plane whatever physics has done to its tilt or height.
        rotation.x = 0;
        rotation.z = 0;
        position.y = 0;
    }

    private void OnTriggerStay(Collider other)
    {
        // Tags are compared in lower case, so any capitalisation of these four tags counts.
        if (other.tag.ToLower() == "player" || other.tag.ToLower() == "friendlyboat" || other.tag.ToLower() == "enemyboat" || other.tag.ToLower() == "obstacle")
        {
            // Only the most recent object reported by OnTriggerStay is steered around when several
            // overlap.
            obj = other.gameObject;
            closeToObstacle = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.ToLower() == "player" || other.tag.ToLower() == "friendlyboat" || other.tag.ToLower() == "enemyboat" || other.tag.ToLower() == "obstacle")
        {
            // Leaving any one matching trigger clears the flag, even while another obstacle still
            // overlaps.
            closeToObstacle = false;
        }
    }

    /// <summary>
    /// Calculates the angle the object makes with the boat from a top-down view
    /// </summary>
    /// <param name="obj">The object that we are calculating the angle towards</param>
    /// <param name="theta">The angle between the object and the boat</param>
    /// <returns>The signed angle between the boat's heading and the object</returns>
    float CalculateAngleToObject(GameObject obj, out float theta)
    {
        Vector3 deltaPos;
        try
        {
            // Uses the closest point on the collider surface so large obstacles are judged by
            // their near edge. If there is no BoxCollider, the null access throws and the next
            // collider type is tried, then the centre.
            deltaPos = obj.GetComponent<BoxCollider>().ClosestPoint(transform.position) - transform.position;
        }
        catch
        {
            try
            {
                deltaPos = obj.GetComponent<Collider>().ClosestPoint(transform.position) - transform.position;
            }
            catch
            {
                deltaPos = obj.transform.position - transform.position;
            }
        }

        // Avoids dividing by zero; an object straight ahead or behind on z is taken as 90, and the
        // quadrant checks then turn 90 into 270 when it is behind.
        if (deltaPos.x == 0f)
        {
            theta = 90f;
        }
        else
        {
            // Atan of |z/x| gives 0..90; the branches below map it to the full 0..360 by quadrant.
            theta = Mathf.Rad2Deg * Mathf.Atan(Mathf.Abs(deltaPos.z / deltaPos.x));
        }

        if (deltaPos.x >= 0)
        { // If object is on the right side
            if (deltaPos.z < 0)
            { // If object is behind

                theta = 360 - theta;
            }
        }
        else
        { // If object is on the left side

            if (deltaPos.z >= 0)
            { // If object is in front

                theta = 180 - theta;
            }
            else
            { // If object is behind

                theta = 180 + theta;
            }
        }

        // Converts heading to the same anticlockwise-from-x frame. Returns -180..180, where 0
        // means dead ahead.
        return Mathf.DeltaAngle(90f - rotation.y, theta);
    }

    public int GetLayoutType()
    {
        return boatLayoutType;
    }
}
