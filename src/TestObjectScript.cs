using UnityEngine;

/// <summary>
/// Removes itself as soon as the scene starts.
/// </summary>
public class TestObjectScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
