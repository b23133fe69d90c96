using UnityEngine;

public class CopyOpenBook : MonoBehaviour {
  public UnityEngine.UI.Image closedBookImage;
  public UnityEngine.UI.Image openBookImage;
	public UnityEngine.UI.Text openBookText;
	public UnityEngine.UI.Text closedBookText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
    // Copies the open book's sprite and text to the closed book every frame.
    closedBookImage.sprite = openBookImage.sprite;
		closedBookText.text = openBookText.text;
	}
}
