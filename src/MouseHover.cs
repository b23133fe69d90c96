/*
 * Tints this object's material gray while the mouse is over it and white otherwise, starting
 * white.
 */
using UnityEngine;

public class MouseHover : MonoBehaviour {
	public Renderer rend;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		rend.material.color = Color.white;
	}

	void OnMouseEnter(){
		rend.material.color = Color.gray;
	}

	void OnMouseExit(){
		rend.material.color = Color.white;
	}
}
