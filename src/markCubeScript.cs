using UnityEngine;

/// <summary>
/// One of two classification cubes. The good cube keeps the item and the bad cube destroys it, and
/// both score it by objectType.
/// </summary>
public class markCubeScript : MonoBehaviour {

	public bool isGoodMarkCube;
	public GameObject gameManager;

	/// <summary>
	/// This list is static, so it is shared by both cubes and lives across scene loads. It grows by
	/// one on every click and is never cleared.
	/// </summary>
	private static GameObject[] checkedObjects = new GameObject[0];
	private GameObject currentObject;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame. When the current item has been marked, the cube finishes that item and
		// hides itself. Both cubes do this, so both disappear.
		for(int i = 0; i < checkedObjects.Length; i++){
			if(checkedObjects[i] == currentObject){
				currentObject.GetComponent<InspectObjectScript>().SetChecked();
				gameObject.SetActive(false);
			}
		}
	}

	void OnMouseDown(){
		// Copies into an array one longer, so each click costs O(n) in the number of items marked
		// so far.
		GameObject[] tempArray = new GameObject[checkedObjects.Length + 1];
		for(int i = 0; i < checkedObjects.Length; i++){
			tempArray[i] = checkedObjects[i];
		}
		tempArray[checkedObjects.Length] = currentObject;
		checkedObjects = tempArray;
		if(isGoodMarkCube){
			// Scores for a good mark: +5 if the item is legal, -60 if it is illegal.
			if(currentObject.GetComponent<InspectObjectScript>().objectType >= 0){
				Global.score += 5;
				gameManager.GetComponent<InspectionStageScript>().SetScoreAlertText(1f, "+ 5");
			}
			else{
				Global.score -= 60;
				gameManager.GetComponent<InspectionStageScript>().SetScoreAlertText(1f, "- 60");
			}
		}
		else{
			// Scores for a bad mark: +40 and one pest if the item is illegal, -20 if it is legal.
			if(currentObject.GetComponent<InspectObjectScript>().objectType < 0){
				Global.score += 40;
				gameManager.GetComponent<InspectionStageScript>().SetScoreAlertText(1f, "+ 40");
				Global.pestsIdentified++;
			}
			else{
				Global.score -= 20;
				gameManager.GetComponent<InspectionStageScript>().SetScoreAlertText(1f, "- 20");
			}
			// The item is destroyed whichever way the bad mark scored. Its entry in checkedObjects
			// then compares equal to null.
			Destroy(currentObject);
		}
	}

	public void SetCurrentObject(GameObject obj){
		currentObject = obj;
	}

}
