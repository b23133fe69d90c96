using UnityEngine;

/// <summary>
/// Writes m_PackageTitle into the object named "Text Package Title" and opens m_TargetURL when the
/// asset name is pressed.
/// </summary>
public class GE_UIResponder : MonoBehaviour {

	public string m_PackageTitle = "-";             //The title of the package
	public string m_TargetURL = "www.unity3d.com";	//This is the webpage that will open when the asset name is clicked

	// Use this for initialization
	void Start () 
	{
		//First, let's put the package title in the header text
		var titleObject = GameObject.Find("Text Package Title");
		// If no such object exists, the title is skipped without error.
		if(titleObject != null)										//If we found a title textfield
		{
			var text = titleObject.GetComponent<UnityEngine.UI.Text>();			//Get it
			text.text = m_PackageTitle;								//And set it
		}		
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void OnButton_AssetName()
	{
		Application.OpenURL(m_TargetURL);
	}

}
