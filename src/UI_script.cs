using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the global counters into the UI text every frame.
/// </summary>
public class UI_script : MonoBehaviour {

	public Text boatsInvestigatedText;			//save the text gameObjects to change contents on each update
	public Text pestsIdentifiedText;
	public Text scoreText;
	public Text daysPassedText;
	public Text highScoreText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		boatsInvestigatedText.text = Global.boatsInvestigated.ToString();			//update the text in the each of the UI text boxes to reflect global variables
		pestsIdentifiedText.text = Global.pestsIdentified.ToString();
		scoreText.text = Global.score.ToString();
		daysPassedText.text = Global.numOfDaysPassed.ToString() + " / " + Global.numOfDaysPerGame.ToString();		//keep day count / game length up-to-date (max length from tutorial)
		highScoreText.text = Global.highScore.ToString();
	}
}
