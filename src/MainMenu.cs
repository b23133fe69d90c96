/*
 * Loads a scene or quits the application when the mouse button is released over this object,
 * depending on which flags are set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public bool isStart, isQuit, isMain, isTutorial, isBook, isContinue;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Each flag is checked on its own, so an object with several flags set makes each matching
	/// call in this order.
	/// </summary>
	void OnMouseUp(){
		if(isStart)
			SceneManager.LoadScene("Transition");
		
		if(isMain)
			SceneManager.LoadScene("Menu");

		if(isTutorial)
			SceneManager.LoadScene("Tutorial");

		if(isBook)
			SceneManager.LoadScene("BookScene");

		if(isQuit)
			Application.Quit();
		
		if(isContinue)
			SceneManager.LoadScene("BoatChase");
	}
}
