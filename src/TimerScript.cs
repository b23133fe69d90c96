using UnityEngine;

/// <summary>
/// Slides a marker left across the day, then back again after the day ends.
/// </summary>
public class TimerScript : MonoBehaviour {
	public RectTransform rect;				//saves the rect of the timer
	public GameObject scaleCube;			//saves the scaleCube object (scaleCube object matches rect / used with dynanic scaling (for further development)

	private Vector3 position, startPosition;	//saves the position of this object, and saves the start position

	private float timerLength = 100f;		//saves the length of the timer

	// Use this for initialization
	void Start () {
		startPosition = transform.position;					//set the start position
		// Assumes scaleCube has a non-zero x scale. The cube exists only to measure this length.
		timerLength = rect.sizeDelta.x / scaleCube.transform.localScale.x;	//set the timer length to be equal to the rect size / scaleCube size, can be dynamic scaled (for further development)
		Destroy(scaleCube);									//destroy the scaleCube
	}
	
	// Update is called once per frame
	void Update () {
		position = transform.position;									//set position equal to the current position

		if(Global.dayTimePassed <= Global.timeInDay){					//if day time hasnt passed yet, move slider based on day time passed / time in day
			// At half the day, the marker sits at timerLength/2 left of its start.
			position.x = startPosition.x - ((Global.dayTimePassed / Global.timeInDay) * timerLength);
		}
		else{
			// Mirrors the path. At 1.5 days it is back at half, and at 2 days it is at the start.
			position.x = startPosition.x - ((2f-(Global.dayTimePassed / Global.timeInDay)) * timerLength);	//if day time passed, move the slider based on day time passd back to original
		}

		transform.position = position;		//set transform position to the updated slider position
	}
}
