using UnityEngine;

public class ViewBookScript : MonoBehaviour {

	/// <summary>
	/// The book has three entries.
	/// </summary>
	public GameObject buttonPageSwitch;			//saves the arrow buttons to switch and res switch pages (switch pages moves between the 3 book entries, res switch changes the game layout resolution)
	public GameObject buttonResSwitch;

	private bool bookOpen = false;				//bookOpen keeps track of whether or not the book inside the main scene is open (if it isn't then the buttons are deactivated too)
	/// <summary>
	/// numOfBookEntries is never read.
	/// </summary>
	private int numOfBookEntries;				//numOfBookEntries keeps track of how many entries are present

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void CloseBook(){
		transform.position = new Vector3(transform.position.x, transform.position.y - 20, transform.position.z - 20);	//closes the book
	}
	void OpenBook(){
		transform.position = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z + 20);	//opens the book (placed at same angle as camera, in direct view of user in game)
	}

	/// <summary>
	/// bookOpen alternates the calls so the two offsets are applied in turn.
	/// </summary>
	void OnMouseDown(){					//opens and closes the book on user input
		if(bookOpen){
			CloseBook();
			bookOpen = false;
		}
		else{
			OpenBook();
			bookOpen = true;
		}
	}
}
