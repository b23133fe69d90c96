/*
 * Makes a marker blink between two textures and, when clicked, moves the main camera over it on x
 * and z while keeping the camera's height.
 */
using UnityEngine;

public class InspectionLocationScript : MonoBehaviour
{
    public GameObject mainCamera;

    public Texture startColour;
    public Texture flashColour;

    private float timeFlashed;
    public float flashLength = 1;

    // Start is called before the first frame update
    void Start()
    {
        timeFlashed = 0;

        GetComponent<Renderer>().material.SetTexture("_MainTex", startColour);
    }

    // Update is called once per frame
    void Update()
    {
        timeFlashed += Time.deltaTime;

        if (timeFlashed >= flashLength)
        {
            // Subtracting keeps the leftover time so the blink period stays flashLength; any
            // texture other than startColour is swapped back to startColour.
            timeFlashed -= flashLength;

            if (GetComponent<Renderer>().material.GetTexture("_MainTex") == startColour)
            {
                GetComponent<Renderer>().material.SetTexture("_MainTex", flashColour);
            }
            else
            {
                GetComponent<Renderer>().material.SetTexture("_MainTex", startColour);
            }
        }
    }

    /// <summary>
    /// OnMouseDown fires only for objects with a collider.
    /// </summary>
    private void OnMouseDown()
    {
        mainCamera.transform.position = new Vector3(transform.position.x, mainCamera.transform.position.y, transform.position.z);
    }
}
