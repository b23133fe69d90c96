using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitInspectionScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
		// Restores normal speed, since the book leaves timeScale at 0 or 0.5.
		Time.timeScale = 1.0f;
        SceneManager.LoadScene("BoatChase");
    }
}
