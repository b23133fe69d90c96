using UnityEngine;

/// <summary>
/// Each inspectable cargo item. Clicking it moves it in front of the inspection camera, arrow or
/// WASD keys turn it about its pivot, and the mark cubes then classify it.
/// </summary>
public class InspectObjectScript : MonoBehaviour {

	public GameObject mainCamera;	//saves the location of the main camera set in the camera (used to keep track of the appropriate details for the inspection stage)
	public GameObject gameManager;	//saves the location of the gamemanager object (used to access UI and array details / checked statuses)

	/// <summary>
	/// Zero or negative entries never match Abs(Global.boatLayoutType), so they serve as empty
	/// slots.
	/// </summary>
	public Vector4 layoutTypes = new Vector4(1, 2, 3, 4);	//used to save the layout types that can have this object (e.g. a rock could appear for layout types 1 and 3 in that case layoutTypes would be (1,3,-1,-1))

	/// <summary>
	/// Only the sign is read. markCubeScript treats zero and above as good and below zero as bad.
	/// </summary>
	public int objectType = 1;	//decides the type of object this is (1 ==> good object, -1 ==> bad object)

	/// <summary>
	/// Stays null if no child's name contains "pivot", and Movement and OnMouseDown then fail when
	/// they read its position.
	/// </summary>
	private Transform pivotChild;	//used to find and save the pivot child (used to make the pivot equal to the transform position, allow for specific movement / rotation of the object)

	private bool activated = false, mouseOver = false, objChecked = false;	//saves whether the object has been selected for review, hovering over the object & whether or not the object has been checked (used to make UI chek available only when applicable etc.)

	/// <summary>
	/// theta is never read or written.
	/// </summary>
	private float theta;

	private GameObject markCubeGood;	//used to access the markCubeGood gameObject
	private GameObject markCubeBad;		//used to access the markCubeBad gameObject
	private GameObject legalText, illegalText;	//used to access the UI text gameObjects

	private Vector3 startLocation;		//saves where this object was located originally
	private Quaternion startRotation;	//saves this objects original rotation
	private Vector3 startScale;			//saves this objects original scale
	private Transform startingParent;	//saves this objects original parent object

	// Use this for initialization
	void Start () {
		// Only the first child whose name contains "pivot" in any letter case is used.
		for(int i = 0; i < this.transform.childCount; i++){							//if there is a child transform, whose name contains the term pivot
			if(this.transform.GetChild(i).name.ToLower().Contains("pivot")) {		//set this pivot transform as pivotChild and break
				pivotChild = this.transform.GetChild(i);
				break;
			}
		}
		startingParent = this.transform.parent;		//set startingParent transform equal to this objects current parent (in case any gameObject in the scene (in this case the rock texts / tilting ship mesh) want to be parents of the object (usually for appearance)) 

		startLocation = this.transform.position;	//saves the starting position
		startRotation = this.transform.rotation;	//saves the starting rotation			
		startScale = this.transform.localScale;		//saves the starting scale (this is done because after changing parents in the inspection stage the scale will change)

		// A negative boatLayoutType removes good items (sign 1 < -1 fails, so only items of sign
		// -1 survive at -1). A positive or zero layout keeps both kinds, because no sign is below
		// the layout's sign.
		if(Mathf.Sign(objectType) < Mathf.Sign(Global.boatLayoutType))	//if the object type sign is lower than that of the boat layout type (e.g. good only and bad only) then destroy the object since its not needed
			Destroy(gameObject);
		// Removes items whose four layout slots all miss the boat's absolute layout. For example
		// layoutTypes (1,3,-1,-1) survives layout 3 or -3 but not 2.
		if(layoutTypes.x != Mathf.Abs(Global.boatLayoutType) && layoutTypes.y != Mathf.Abs(Global.boatLayoutType) && layoutTypes.z != Mathf.Abs(Global.boatLayoutType) && layoutTypes.w != Mathf.Abs(Global.boatLayoutType)) 
			Destroy(gameObject);

		//Assign local gameObjects using the gameManager to find them (used to avoid finding them constantly later)
		markCubeBad = gameManager.GetComponent<InspectionStageScript>().markCubeBad;
		// These lookups run even on an object already marked for destruction, since Destroy takes
		// effect only at the end of the frame.
		markCubeGood = gameManager.GetComponent<InspectionStageScript>().markCubeGood;

		legalText = gameManager.GetComponent<InspectionStageScript>().legalText;
		illegalText = gameManager.GetComponent<InspectionStageScript>().illegalText;
	}

	// Update is called once per frame
	void Update () {
		// A click elsewhere cancels the inspection and puts the item back. A click on a mark cube
		// also lands here, and the cube's own OnMouseDown still runs, because the cube is an
		// unrelated object.
		if(Input.GetMouseButtonDown(0) && activated && !mouseOver){	//if the left mouse button is pressed, the object has been selected, and the mouse is NOT hovering over the object
			activated = false;										//deactive the object, deactivate the mark cubes, legalText, illegalText	
			markCubeGood.SetActive(false);
			markCubeBad.SetActive(false);
			legalText.SetActive(false);
			illegalText.SetActive(false);

			// The parent is restored before the world position, rotation and scale are set, so
			// those values are not rewritten relative to the camera.
			this.transform.SetParent(startingParent);				//reset this objects position, rotation, scale, and parent
			this.transform.position = startLocation;
			this.transform.rotation = startRotation;
			this.transform.localScale = startScale;
		}
		if(activated)	//if this object has been selected then run the movement script (to allow for rotation around the given pivot)
			Movement();
	}

	/// <summary>
	/// Turns in 30 degree steps, one per key press rather than per held frame, around the pivot's
	/// world position.
	/// </summary>
	void Movement(){			//movement script used to control the objects rotation around the pivot on the y (up/down) and z (left/right) axis independently		
		if(Input.GetKeyDown("left") || Input.GetKeyDown("a")){		//if the left arrow key or the 'a' key is pressed
			this.transform.RotateAround(pivotChild.position, Vector3.up, 30f);	//rotate the object (anti-clockwise)
		}

		if(Input.GetKeyDown("right") || Input.GetKeyDown("d")){		//if the right arrow key or the 'd' key is pressed
			this.transform.RotateAround(pivotChild.position, Vector3.up, -30f);	//rotate the object (clockwise)
		}

		if(Input.GetKeyDown("up") || Input.GetKeyDown("w")){		//if the up arrow key or the 'w' key is pressed
			this.transform.RotateAround(pivotChild.position, Vector3.right, -30f);	//rotate the object (rotate clock-wise towards untilting)
		}

		if(Input.GetKeyDown("down") || Input.GetKeyDown("s")){		//if the down arrow key or the 's' key is pressed
			this.transform.RotateAround(pivotChild.position, Vector3.right, 30f);	//rotate the object (rotate anti-clock-wise towards untilting)
		}
	}
	/// <summary>
	/// mouseOver is set here and cleared only by OnMouseExit. That stops Update's cancel branch
	/// from firing on the same click.
	/// </summary>
	void OnMouseDown(){					//if the object is clicked then ....
		if(!objChecked){				//and if the object has not been checked yet...
			mouseOver = true;			//then the object has been selected
			activated = true;

			// This is the pivot's local offset scaled by world scale. It is subtracted after
			// reparenting so the pivot, not the origin, sits at InspectObjectPosition. For
			// example, lossyScale 2 and pivot x 0.5 give a shift of 1 on x.
			Vector3 AdjustmentVector = new Vector3(transform.lossyScale.x * pivotChild.localPosition.x, transform.lossyScale.y * pivotChild.localPosition.y , transform.lossyScale.z * pivotChild.localPosition.z);	//set AdjustmentVector equal to the detected offset of the pivot from the object (adjusted by its lossyScale as lossyScale carries on even through a parenting change)
			
			// The scale is read before reparenting, because afterwards lossyScale would include
			// the camera's transform.
			this.transform.SetParent(mainCamera.transform);								//set this object's parent to that of the main camera (changing its rotation / scale)
			this.transform.localPosition = (mainCamera.GetComponent<InspectionCameraScript>().InspectObjectPosition - AdjustmentVector);	//add the detected adjustment amount and set the objects position equal to that of Inspect Object Pos
			this.transform.rotation = mainCamera.transform.rotation;					//set this object's rotation to that of the main cameras rotation

			markCubeBad.SetActive(true);												//activate both the bad and good mark cubes (no way of seeing if an object is legal / illegal untill physically inspected)
			markCubeGood.SetActive(true);

			legalText.SetActive(true);													//activate both the legal and illegal text
			illegalText.SetActive(true);

			// Both cubes must point at this object, or a mark would score whichever item was
			// inspected before.
			markCubeBad.GetComponent<markCubeScript>().SetCurrentObject(gameObject);	//set the current object variable (within the markCubeScripts) to be equal to this object
			markCubeGood.GetComponent<markCubeScript>().SetCurrentObject(gameObject);
		}
		else{					//otherwise if the object is checked and its users error variable (for mousing over) is used
			// A checked item cannot be inspected again. Clicking it only flashes the alert text.
			gameManager.GetComponent<InspectionStageScript>().SetAlertTextOpacity(1f);	//temporarily activate the mousing over error variable, to notify the user to provide a response on object classification
		}

	}

	void OnMouseExit(){		//if the mouse stops hovering over the object then ....
		mouseOver = false;	//then the object has been de-selected			
	}

	/// <summary>
	/// Called by markCubeScript once the item is in its static checked list. After this,
	/// OnMouseDown only shows the alert.
	/// </summary>
	public void SetChecked(){					//after the object has been correctly classified then ...
		activated = false;						//then the object has been de-selected
		this.transform.SetParent(startingParent);	//reset the objects parent, position, rotation, and scale
		this.transform.position = startLocation;
		this.transform.rotation = startRotation;
		this.transform.localScale = startScale;

		legalText.SetActive(false);					//deactivate both the legal and illegal text
		illegalText.SetActive(false);
		// The mark cubes are not hidden here. Each cube hides itself in its own Update.
		objChecked = true;							//declare that this object is no longer interactable 
	}
}
