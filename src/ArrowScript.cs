/*
 * Rotates the assigned camera by a fixed step per click on this object, then shows or hides the up
 * and down arrows from the camera's new pitch. Comparing this.gameObject with the arrow fields
 * picks the branch.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {
    public Vector3 axis = new Vector3(0, 1, 0);
    public float rotationAngle = 90.0f;
    public GameObject mainCamera;
    public GameObject upArr;
    public GameObject upCb;
    public GameObject dwnArr;
    public GameObject dwnCb;

    private Vector3 rotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        rotation = mainCamera.transform.rotation.eulerAngles;
        // The defaults add 90 degrees of yaw per click; only an axis with an x part changes the
        // pitch tested below.
        rotation += axis * rotationAngle;
        mainCamera.transform.rotation = Quaternion.Euler(rotation);

        if (this.gameObject == upArr || this.gameObject == upCb) {
            // eulerAngles.x reads back in 0 to 360, so a pitch of 200 hides the up arrow while 320
            // or 100 leaves it shown.
            if (mainCamera.transform.rotation.eulerAngles.x <= 310)
            {
                if (mainCamera.transform.rotation.eulerAngles.x >= 187.5)
                {
                    upArr.SetActive(false);
                }
            }
            dwnArr.SetActive(true);
        } else if (this.gameObject == dwnArr || this.gameObject == dwnCb) {
            // The down arrow hides for pitch 65 to 187.5, the band just below the up arrow's 187.5
            // to 310.
            if (mainCamera.transform.rotation.eulerAngles.x >= 65.0f)
            {
                if (mainCamera.transform.rotation.eulerAngles.x <= 187.5)
                {
                    dwnArr.SetActive(false);
                }
            }
            upArr.SetActive(true);
        }
    }
}
