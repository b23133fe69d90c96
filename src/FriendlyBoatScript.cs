/*
 * Drives a wandering boat: Update copies the transform's position and Euler angles into fields,
 * Movement changes those copies, and Update writes them back.
 */
using UnityEngine;

public class FriendlyBoatScript : MonoBehaviour
{
    public float maxXmagnitude = 100;
    public float maxZmagnitude = 100;
    public float rotationSpeed = 20;
    public float moveSpeed = 7;

    private Vector3 position;
    private Vector3 rotation;

    public int boatLayoutType = -1;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload excludes the upper bound, giving types 1 to 4.
        boatLayoutType = Random.Range(1, 5);
    }

    // Update is called once per frame
    void Update()
    {
        rotation = transform.rotation.eulerAngles;
        position = transform.position;

        Movement();

        transform.position = position;
        transform.rotation = Quaternion.Euler(rotation);
    }

    void Movement()
    {
        // Without this check the heading would keep jittering while paused, since deltaTime is
        // zero but Random still runs.
        if (Time.timeScale != 0)
        {
            rotation.y += Random.Range(-2f, 2f);
        }

        if (Mathf.Abs(position.x) > maxXmagnitude || Mathf.Abs(position.z) > maxZmagnitude)
        {
            rotation.y += 180;
        }

        // Heading 0 moves along +z and 90 along +x.
        position.x += moveSpeed * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Time.deltaTime;
        position.z += moveSpeed * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Time.deltaTime;
    }

    public int GetLayoutType()
    {
        return boatLayoutType;
    }
}
