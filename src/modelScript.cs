using UnityEngine;

/// <summary>
/// Copies this object's BoxCollider shape onto the first BoxCollider found on a parent, every
/// frame. The search starts at the parent, since GetComponentInParent checks its own object first.
/// </summary>
public class modelScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		BoxCollider childBox = gameObject.GetComponent<BoxCollider>();
		BoxCollider parentbox = transform.parent.GetComponentInParent<BoxCollider>();
		parentbox.size = childBox.size;
		parentbox.center = childBox.center;
	}
	
	// Update is called once per frame
	void Update () {
		BoxCollider childBox = gameObject.GetComponent<BoxCollider>();
		BoxCollider parentbox = transform.parent.GetComponentInParent<BoxCollider>();
		parentbox.size = childBox.size;
		parentbox.center = childBox.center;
	}
}
