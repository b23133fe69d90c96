using UnityEngine;

/// <summary>
/// Copies this object's BoxCollider shape onto the first BoxCollider found on itself or a parent,
/// every frame. GetComponentInParent checks this object first, so if this object has its own
/// BoxCollider, it copies onto itself.
/// </summary>
public class modelScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		BoxCollider childBox = gameObject.GetComponent<BoxCollider>();
		BoxCollider parentbox = gameObject.GetComponentInParent<BoxCollider>();
		parentbox.size = childBox.size;
		parentbox.center = childBox.center;
	}
	
	// Update is called once per frame
	void Update () {
		BoxCollider childBox = gameObject.GetComponent<BoxCollider>();
		BoxCollider parentbox = gameObject.GetComponentInParent<BoxCollider>();
		parentbox.size = childBox.size;
		parentbox.center = childBox.center;
	}
}
