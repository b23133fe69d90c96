using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Linq;

/// <summary>
/// Moves the player boat kinematically, with acceleration and drift. It also slows the boat near
/// boundaries, ends the game after too long outside, and starts boarding.
/// </summary>
public class PlayerBoatScript : MonoBehaviour {

	public float moveSpeed = 7f, reverseSpeed = 2f;		//saves the maximum move speed and reverse speed
	public float rotationSpeed = 60f;					//saves the rotation speed
	public float driftFactor = 0.4f, driftTime = 5f;	//set the rate and time of drift
	public float accelerationTime = 2f;					//set the acceleration time (time to reach max speed / max reverse)
	public float boardingDistance = 0.45f;				//set the standard boarding distance for the boats (range of the box collider that records player interaction)

	public GameObject textBoardPrompt;					//save the text board prompt seen by player	
	public GameObject gameManager;						//save the game manager (to access the UI and other objects)
	public Text countdownText;							//save the countdown UI text (to represent the time outside the boundary)

	private float timePlayerAllowedOutside = 10f;		//sets the maximum allowed time outside the boundary (10 seconds before down)

	private Rigidbody rb;								//save the rigid body used to move and interact
	private float standardMoveSpeed;					//save the standard move speed

	private float timeDrifted;							//time drifted keeps track of how much time is spent drifting
	private float timeAccelerated;						//time accelerated keeps track of how much time is spent accelerating to max speed
	private float timeReversed;							//time reversed keeps track of how much time is spent reversing to max reverse
	private float timePlayerOutsideBoundary;		//time outside boundary keeps track of how much time has been spent outside boundary

	private Vector2 previousMovement;					//save the previous movement of the boat (used for accurate drifting)

	private Vector3 position;							//save the position of the boat
	private Vector3 rotation;							//save the rotation of the boat

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();					//save the rigid body component from within the player boat
		standardMoveSpeed = moveSpeed;					//set the standard move speed equal to the move speed (to save it)
	}
	
	// Update is called once per frame
	void Update () {
		// Movement edits these copies, and the results are then pushed through the Rigidbody.
		position = transform.position;					//save the position in the rigid body (used in update() since the rigid body can be updated more accurately)
		rotation = transform.rotation.eulerAngles;		//save the rotation in the rigid body (used in update() since the rigid body can be updated more accurately)

		Movement();										//move the boat based on the updated positions and rotations
		rb.MoveRotation(Quaternion.Euler(rotation));	//adjust the rotation of the boat
		rb.MovePosition(position);						//move the position of the boat

		// The countdown text being visible is what marks the boat as outside the boundary.
		if(countdownText.IsActive()){					//if the player is in the boundary (countdown text active true means player is outside boundary)
			timePlayerOutsideBoundary += Time.deltaTime;//add the time outside the boundary
		}

		if(timePlayerOutsideBoundary >= timePlayerAllowedOutside){		//if the player has spent too long outside the boundary
			gameManager.GetComponent<GameManagerScript>().EndTheGame();	//end the game (fail!)
		}
	}

	void Movement(){
		// Drift replays the last step scaled by driftFactor and fades linearly. With driftTime 5
		// and 2.5 s drifted, the factor is 0.4*0.5 = 0.2 of the last step per frame.
		position.x += previousMovement.x * driftFactor * Mathf.Max((driftTime - timeDrifted) / driftTime,0f);			//add the drifitng effect to the position of the player (x coordinate)
		position.z += previousMovement.y * driftFactor * Mathf.Max((driftTime - timeDrifted) / driftTime,0f);			//add the drifting effect to the position of the player (z coordinate)

		if(Input.GetKey("d") || Input.GetKey("right")){		//if d or right pressed then turn right
			// Turning gets at least 10% of full rate while stopped and full rate after
			// accelerationTime. At 1 s of 2 s, the turn rate is 60*0.6 = 36 degrees per second.
			rotation.y += rotationSpeed * Time.deltaTime * Mathf.Min(timeAccelerated / accelerationTime + 0.1f, 1);	//rotate the boat (clock-wise)	(turning is adjusted by acceleration)
		}
		if(Input.GetKey("a") || Input.GetKey("left")){		//if a or left pressed then turn left
			rotation.y -= rotationSpeed * Time.deltaTime * Mathf.Min(timeAccelerated / accelerationTime + 0.1f, 1);	//rotate the boat (anti-clockwise)	(turning is adjusted by acceleration)
		}

		if(Input.GetKey("w") || Input.GetKey("up")){		//if w or up pressed then move forward				
			// Heading uses yaw, with sin for x and cos for z, so a yaw of 0 moves along +z.
			previousMovement.x = moveSpeed * Time.deltaTime * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime,1);	//move along x axis based on rotation of boat (sine - opposite) 
			previousMovement.y = moveSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeAccelerated / accelerationTime,1);	//move along y axis based on rotation of boat (cos - adjacent)
			position.x += previousMovement.x;	//move the boat on the x axis by the additional movement caused by acceleration
			position.z += previousMovement.y;	//move the boat on the z axis by the additional movement caused by acceleration
			// Forward and reverse are exclusive, so switching direction restarts the other ramp
			// from zero.
			timeDrifted = 0f;					//subtract the drifting effect from the movement
			timeAccelerated += Time.deltaTime;	//save how much time has been accelerating for
			timeReversed = 0f;					//no reversing
		}

		else if(Input.GetKey("s") || Input.GetKey("down")){		//if s or down pressed then move back
			previousMovement.x = -1 * reverseSpeed * Time.deltaTime * Mathf.Sin(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeReversed / accelerationTime,1);	//move along x axis based on rotation of boat (sine - opposite / opposite for movement)
			previousMovement.y = -1 * reverseSpeed * Time.deltaTime * Mathf.Cos(rotation.y * Mathf.Deg2Rad) * Mathf.Min(timeReversed / accelerationTime,1);	//move along z axis based on rotation of boat (cos - adjacent /  opposite for movement)
			position.x += previousMovement.x;	//move the boat on the x axis by the additional movement caused by reversing
			position.z += previousMovement.y;	//move the boat on the z axis by the additional movement caused by reversing
			timeDrifted = 0f;					//subtract the drifting effect from the movement
			timeReversed += Time.deltaTime;		//save how much time has been reversing for
			timeAccelerated = 0f;				//no acceleration
		}

		else{
			timeDrifted += Time.deltaTime;				//if no input pressed then increase the drifting time + boat movement changes (accelerationg and reversing reset)
			// Clamp first so the decay starts from full speed. Both ramps then fall at one second
			// per second until they reach zero.
			if(timeAccelerated > accelerationTime)
				timeAccelerated = accelerationTime;
			if(timeAccelerated > Time.deltaTime)		//if accelerating, reduce the acceleration rate so that its not higher than max speed
				timeAccelerated -= Time.deltaTime;	
			else
				timeAccelerated = 0f;
			if(timeReversed > accelerationTime)
				timeReversed = accelerationTime;
			if(timeReversed > Time.deltaTime)			//if reversing, reduce the reversing rate so that it's not higher than max reverse speed
				timeReversed -= Time.deltaTime;
			else
				timeReversed = 0f;
		}

		// The boat is kept flat and at water level whatever collisions do.
		rotation.x = 0f;								//cap the x-axis rotation (used to prevent skybox from belugging)
		rotation.z = 0f;								//cap the z axis rotation (used to prevent skybox from belugging)
		position.y = 0f;								//cap the y axis (player stuck in water)
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.tag.ToLower() == "boundary"){			//if in a boundary box collider, reduce player speed by 60% 
			moveSpeed = standardMoveSpeed * 0.4f;
			countdownText.gameObject.SetActive(true);
			// The countdown shows time left, for example 10 - 3.5 gives "06.50".
			countdownText.text = (timePlayerAllowedOutside - timePlayerOutsideBoundary).ToString("00.00");		//create a countdown timer for time left spent outside (useful when playing and not advised to spend too long outside boundary as gameOver)
		}
		if(other.transform.tag.ToLower() == "outofbounds"){							//if player is out of bounds, end the game (failure)
			gameManager.GetComponent<GameManagerScript>().EndTheGame();
		}
	}

	void OnTriggerStay(Collider other){
		// The prompt depends on the child radius collider, not on this trigger alone.
		if(GetComponentInChildren<BoatRadiusScript>().collided){										//if the radius of the player boat (smaller radius less chance of error when spawning) collides with boats
			if(other.transform.tag.ToLower().Contains("boat")){											//if the collider is a boat (could include player boats for future use)
				textBoardPrompt.SetActive(true);														//activate the textboard prompts (visible to the user)
				if(Input.GetKeyDown("return") || Input.GetKeyDown("left shift") || Input.GetKeyDown("right shift")){	//if the user presses the specific input keys increase the boats investigated (change the scene to inspection stage)
					if(other.transform.tag.ToLower() == "enemyboat")
						Global.boatLayoutType = other.GetComponent<EnemyAIScript>().GetLayoutType();	//set the global ship layout type based on collided boat (used for generating inspection stage)
					else if(other.transform.tag.ToLower() == "friendlyboat")
						Global.boatLayoutType = other.GetComponent<FriendlyAIScript>().GetLayoutType();	//set the global ship layout type based on collided boat (used for generating inspection stage)

					// The first letter of the tag, "e" or "f", tells which list should drop the
					// boarded boat. Any other tag keeps full-size lists.
					Globally_Store_Current_Boats(other.transform, other.transform.tag.ToLower().Substring(0, 1));	//save all the boat positions, rotations (to ensure the same boats / positions etc. are used after coming back from inspection)
					SceneManager.LoadScene("Inspection");													//load inspection scene
				}
			}
		}	
		else{
			textBoardPrompt.SetActive(false);						//if not colliding with any boats, deactivate the boat management prompts
		}
		
		if(other.transform.tag.ToLower() == "boundary"){													//If player boat is in a boundary collider					
			countdownText.text = (timePlayerAllowedOutside - timePlayerOutsideBoundary).ToString("00.00");	//continue the player boat countdown timer

			float shipBoundaryProximityAngle;

			// Bearing from the origin in degrees, measured against the z axis. The branches below
			// extend it to the range -180 to 180.
			shipBoundaryProximityAngle = Mathf.Atan2(Mathf.Abs(transform.position.x),Mathf.Abs(transform.position.z))*Mathf.Rad2Deg;	//set shipBoundaryProximityAngle to be equal to the angle between the player boat and the boundary box collider	
				
			if(transform.position.x > 0){			//if the boat is to the right of the boundary collider then....(find how many degrees the ship is away from the perfectly perpendicular line to the boundary collider box, used to then find difference from the player boats rotation)
				if(transform.position.z < 0)
					shipBoundaryProximityAngle = (180 - shipBoundaryProximityAngle);	//adjust the angle to the full 360 degrees
				else if (transform.position.z == 0)
					shipBoundaryProximityAngle = 90;									//shipBoundaryProximityAngle is 90 degrees if and only if x > 0 and z == 0
			}
			else if(transform.position.x < 0){		//if the boat is to the left of the boundary collider then....(find how many degrees the ship is away from the perfectly perpendicular line to the boundary collider box, used to then find difference from the player boats rotation)	
				if(transform.position.z > 0)
					shipBoundaryProximityAngle = -shipBoundaryProximityAngle;	//adjust the angle to the full 360 degrees
				else if(transform.position.z < 0)
					shipBoundaryProximityAngle -= 180;				
				else 
					shipBoundaryProximityAngle = -90;
				
			}
			else{									//if the boat is neither to the right or left
				// At exactly x=0 and z=0 the Atan2 value stays unchanged.
				if(transform.position.z > 0){
					shipBoundaryProximityAngle = 0;
				}
				else if(transform.position.z < 0){	//if he boat is either to the back or the front of the boundary box collider then....(find how many degrees the ship is away from the perfectly perpendicular line to the boundary collider box, used to then find difference from the player boats rotation)
					shipBoundaryProximityAngle = -180;
				}
			}
			
			float shipRotationY = transform.rotation.eulerAngles.y;

			// Euler y arrives in the range 0 to 360, and this maps it into -180 to 180.
			while(Mathf.Abs(shipRotationY) > 180){					//shipRotationY must be adjusted to be in the full 360 degrees	
				if(shipRotationY > 180)
					shipRotationY -= 360;
				else
					shipRotationY += 360;
			}
			
			float shipBoundaryAngleDifference = shipRotationY - shipBoundaryProximityAngle; //set shipBoundaryAngleDifference = the angle difference between the boundary and the ship

			while(Mathf.Abs(shipBoundaryAngleDifference) > 180){					//adjust ship boundary proximity angle to be inside of the -180 to 180 degree bounds
				if(shipBoundaryAngleDifference > 180)
					shipBoundaryAngleDifference -= 360;
				else 
					shipBoundaryAngleDifference += 360;
			}

			// If the heading is within 90 degrees of the outward bearing, the boat is heading
			// further out, so it stays slowed.
			if(Mathf.Abs(shipBoundaryAngleDifference) <= 90)		//if the player boat is facing towards the boundary box collider then decrease the speed because it means the player is moving towards the boundary inside of it
				moveSpeed = 0.4f * standardMoveSpeed;
			else 
				moveSpeed = standardMoveSpeed;						//otherwise, if the player boat is facing away from the boundary box collider....
		}
	}

	void OnTriggerExit(Collider other){
		if(other.transform.tag.ToLower() == "enemyboat" || other.transform.tag.ToLower() == "friendlyboat"){
			textBoardPrompt.SetActive(false);							//if the player is no longer colliding with a boat collider and is the boat radius collider then de-activate the boat management form	
		}
		if(other.transform.tag.ToLower() == "boundary"){				//if the player boat, has left the boundary box collider then.... 
			moveSpeed = standardMoveSpeed;								//reset the player boat speed, de-activate the countdown text, and reset the total time spent outside the boundary box collider
			countdownText.gameObject.SetActive(false);
			timePlayerOutsideBoundary = 0f;
		}
	}

	void Globally_Store_Current_Boats(Transform collidedBoat, string whichBoatType="e")		//saves all the boat positions and rotations globally so that after returning from inspection, nothing changes (boats, positions, time are consistent)
	{
		Transform enemyBoats = gameManager.GetComponent<GameManagerScript>().enemyBoatParent.transform;					//get the two parent transforms (each parent determines the type of mesh used)
		Transform friendlyBoats = gameManager.GetComponent<GameManagerScript>().friendlyBoatParent.transform;

		Global.enemyBoatPositions = new Vector3[enemyBoats.childCount];													//set the global versions (the only versions that won't reset on level to level loading) of boat positions and rotations
		Global.enemyBoatRotations = new Quaternion[enemyBoats.childCount];

		Global.friendlyBoatPositions = new Vector3[friendlyBoats.childCount];
		Global.friendlyBoatRotations = new Quaternion[friendlyBoats.childCount];

		// Shrinks the list by one because the boarded boat is skipped. The loop bound below keeps
		// the index in range.
		if(whichBoatType == "e"){																						//if the collided boat is an enemy boat, then you need to reduce the list by 1 (list is used when respawning)
			Global.enemyBoatPositions = new Vector3[enemyBoats.childCount - 1];
			Global.enemyBoatRotations = new Quaternion[enemyBoats.childCount - 1];
		}
		else if(whichBoatType == "f"){																					//if the collided boat is a friendly boat, you need to reduce the friendly list by 1 (that way when you return nothing will change at all about the level / objects)
			Global.friendlyBoatPositions = new Vector3[friendlyBoats.childCount - 1];
			Global.friendlyBoatRotations = new Quaternion[friendlyBoats.childCount - 1];
		}

		int enemyIndex = 0;
		for(int i = 0; i < enemyBoats.childCount && enemyIndex < Global.enemyBoatPositions.Length; i++){		//loop through the enemy boats and store their positions and rotations analagously (not including collided boat as the mesh will change after inspection)
			if(enemyBoats.GetChild(i) != collidedBoat){							//if enemy boats child object is not the collidedBoat
				Global.enemyBoatPositions[enemyIndex] = enemyBoats.GetChild(i).position;  	//save the new position and rotation
				Global.enemyBoatRotations[enemyIndex] = enemyBoats.GetChild(i).rotation;
				enemyIndex++;
			}
		}

		int friendlyIndex = 0;
		for(int i = 0; i < friendlyBoats.childCount && friendlyIndex < Global.friendlyBoatPositions.Length; i++){	//loop through the friendly boats and store their positions and rotations analagously (not including collided boat as the mesh will change after inspection)
			if(friendlyBoats.GetChild(i) != collidedBoat){					//if friendly boats child object is not the collidedBoat
				Global.friendlyBoatPositions[friendlyIndex] = friendlyBoats.GetChild(i).position;   //save the new position and rotation
				Global.friendlyBoatRotations[friendlyIndex] = friendlyBoats.GetChild(i).rotation;
				friendlyIndex++;
			}
		}

		// playerBoatTransforms must already have at least two slots.
		Global.playerBoatTransforms[0] = transform.position;							//save the player boat position and rotation (used to spawn the player boat again after return)
		Global.playerBoatTransforms[1] = transform.rotation.eulerAngles;
	}
	
}
