using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the full-screen toggle only in the editor, WebGL and desktop players. On other platforms
/// Start hides the button.
/// </summary>
public class GE_ToggleFullScreenUI : MonoBehaviour {

	int m_DefWidth = 0;  									//Screen width at the start of the application
	int m_DefHeight = 0;									//Screen height at the start of the application

	// Use this for initialization
	void Start () {
		// Taken before any toggle, so leaving full screen can restore this window size.
		m_DefWidth = Screen.width;									//Store at application start
		m_DefHeight = Screen.height;								//Store at application start

		if(Application.isEditor == true){						//If we are running in the edior mode
			
		}
		else if(Application.platform == RuntimePlatform.WebGLPlayer ||  //Only enable the button on WebGL and standalone desktop applications
				Application.platform == RuntimePlatform.WindowsPlayer ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.LinuxPlayer){
				
			gameObject.SetActive(true);
		}
		else{													//Otherwise
			this.gameObject.SetActive(false);					//Deactivate the UI button and its text since it is not needed
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnButton_ToggleFullScreen(){					//Do when the button is pressed

		if(Application.isEditor == true){						//If we are running in the edior mode
			// The button is made non-interactive, so this branch runs only on the first click.
			if(gameObject.activeSelf == true){					//Do only on first click if active
				//This is the first click so get rid of the full screen button
				gameObject.GetComponent<Button>().interactable = false;						//Disable the button's click response
					foreach (Transform child in transform) {	//Then enable all children
						child.gameObject.SetActive(true);		//Show the warning text
					}
			}
		}
		else{													//Else, we can actually run things
			Screen.fullScreen = !Screen.fullScreen;				//Flip the flag

			//Make sure the resolution is set properly
			if(Screen.fullScreen == false){
				Resolution reso = Screen.currentResolution;		//Get the current native monitor resolution
				// Native monitor size, requested in full screen.
				Screen.SetResolution(reso.width, reso.height, true);
			}
			else{
				// Restores the size stored in Start, windowed.
				Screen.SetResolution(m_DefWidth, m_DefHeight, false);	//Else, use the applications width and height
			}
		}
	}



}
