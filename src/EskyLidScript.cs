/*
 * Toggles this lid on each click between closed, an x rotation of 0, and open at eskyOpenAngle,
 * keeping y and z.
 */
using UnityEngine;

public class EskyLidScript : MonoBehaviour {
    public const float eskyOpenAngle = 60.0f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
        // Any nonzero x, not only 60, counts as open, so a click then closes it.
        if (transform.rotation.eulerAngles.x == 0) {
            transform.rotation = Quaternion.Euler(eskyOpenAngle,
                                                    transform.rotation.eulerAngles.y,
                                                    transform.rotation.eulerAngles.z);
        } else {
            transform.rotation = Quaternion.Euler(0,
                                                    transform.rotation.eulerAngles.y,
                                                    transform.rotation.eulerAngles.z);
        }
    }
}
