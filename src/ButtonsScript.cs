/*
 * Runs a picture book as a popup over a running scene: opening it pauses time and calls
 * DisableClicks(true) on the game manager's InspectionStageScript, and closing resumes at half
 * speed and calls DisableClicks(false). Text assets under MarineLife are found by the current
 * sprite's name, with "Info" appended for the second page. One currentImage index is shared by
 * both sprite sets, and button labels hold the toggle state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsScript : MonoBehaviour {

	public Button viewBookButton;
	public Button closeBookButton;
	public Button switchResButton;
	public Button nextPageButton;
    public Button prevPageButton;
    public Button infoButton;
	public GameObject bookOpen;
	public GameObject bookClosed;
	public Image marineImage;
	public Text bookText;
	public GameObject gameManager;

	private string[] resTexts;
	private Sprite[] images;
	private Sprite[] hr_images;
	private Sprite[] lp_images;
	private int currentImage;

	// Use this for initialization
	void Start () {
		viewBookButton.onClick.AddListener(viewBookButton_Click);
		closeBookButton.onClick.AddListener(closeBookButton_Click);
		switchResButton.onClick.AddListener(switchResButton_Click);
		nextPageButton.onClick.AddListener(nextPageButton_Click);
        prevPageButton.onClick.AddListener(prevPageButton_Click);
        infoButton.onClick.AddListener(infoButton_Click);

        resTexts = new string[] { "Switch to low-poly images", "Switch to realistic images" };
        hr_images = Resources.LoadAll<Sprite>("MarineLife/high_res");
        lp_images = Resources.LoadAll<Sprite>("MarineLife/low_poly");
        // Falling back to the high-res set when fewer low-poly sprites load keeps currentImage
        // valid in both sets.
        if (lp_images.Length < hr_images.Length)
        {
            lp_images = hr_images;
        }
        images = hr_images;
        currentImage = 0;

        marineImage.sprite = images[currentImage];
		marineImage.preserveAspect = true;
		// Resources.Load returns null when no text asset matches the sprite name, and reading
		// info.text then throws.
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		bookText.text = info.text;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void viewBookButton_Click() {
		bookOpen.SetActive (true);
		// A timeScale of 0 makes Time.deltaTime 0, freezing time-scaled movement while the book is
		// open.
		Time.timeScale = 0;
        bookClosed.SetActive(false);
		gameManager.GetComponent<InspectionStageScript> ().DisableClicks (true);
	}

	void closeBookButton_Click() {
		bookClosed.SetActive(true);
		// Closing sets 0.5, not 1, so the scene resumes at half speed.
		Time.timeScale = 0.5f;
		bookOpen.SetActive(false);
		gameManager.GetComponent<InspectionStageScript> ().DisableClicks (false);
	}

	void switchResButton_Click() {
		Text buttonText = switchResButton.GetComponentInChildren<Text> (); 
		// The label holds the state: showing the low-poly prompt means high-res sprites are
		// current.
		if (buttonText.text == resTexts [0]) {
			buttonText.text = resTexts [1];
			images = lp_images;
			marineImage.sprite = images [currentImage];
		} else {
			buttonText.text = resTexts [0];
			images = hr_images;
			marineImage.sprite = images [currentImage];
		}
	}

  void nextPageButton_Click () {
    currentImage++;

    if (currentImage >= images.Length)
    {
      // Wraps forward: with 8 images, index 7 becomes 8 and then 0.
      currentImage -= images.Length;
    }
    
    marineImage.sprite = images [currentImage];
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		bookText.text = info.text;
    
		// Resets the info toggle because the text now shows the base page again.
		infoButton.GetComponentInChildren<Text>().text = "More Information";
		bookText.text = info.text;
  }

  void prevPageButton_Click () {
    currentImage--;

    if (currentImage < 0) {
      // Wraps backward: index 0 becomes -1 and then the last index.
      currentImage += images.Length;
    }

    marineImage.sprite = images [currentImage];
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		infoButton.GetComponentInChildren<Text>().text = "More Information";
		bookText.text = info.text;
	}

	void infoButton_Click() {
		Text buttonText = infoButton.GetComponentInChildren<Text> ();
		// The label records which page is showing; the first click loads the sprite name plus
		// "Info".
		if (buttonText.text == "More Information") {
			TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name + "Info", typeof(TextAsset));
			Debug.Log ("MarineLife/" + marineImage.sprite.name + "Info");
			bookText.text = info.text;
			buttonText.text = "Physical Features";
		} else {
			buttonText.text = "More Information";
			TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
			Debug.Log ("MarineLife/" + marineImage.sprite.name );
			bookText.text = info.text;
		}
	}
}
