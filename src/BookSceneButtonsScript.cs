/*
 * Drives a picture book of marine life: Start wires the four buttons and loads two sprite sets,
 * and each handler swaps the shown sprite and the text beside it. The sprite name is the key for a
 * text asset under MarineLife, with "Info" appended for the second page. The shared currentImage
 * index survives switching sets, and the button labels hold the state of both toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookSceneButtonsScript : MonoBehaviour {

	public Button switchResButton;
	public Button nextPageButton;
  public Button prevPageButton;
	public Button infoButton;
	public Image marineImage;
	public Text bookText;

	private string[] resTexts;
	private Sprite[] images;
	private Sprite[] hr_images;
	private Sprite[] lp_images;
  private int currentImage;

	// Use this for initialization
	void Start () {
    switchResButton.onClick.AddListener(switchResButton_Click);
		nextPageButton.onClick.AddListener(nextPageButton_Click);
    prevPageButton.onClick.AddListener(prevPageButton_Click);
		infoButton.onClick.AddListener(infoButton_Click);

		resTexts = new string[] { "Switch to low-poly images", "Switch to realistic images" };
		hr_images = Resources.LoadAll<Sprite>("MarineLife/high_res");
		lp_images = Resources.LoadAll<Sprite>("MarineLife/low_poly");
		// If fewer low-poly sprites load, the high-res set stands in for both, so currentImage
		// stays in range after switching.
		if (lp_images.Length < hr_images.Length) {
			lp_images = hr_images;
		}
		images = hr_images;
    currentImage = 0;

    // With no sprites loaded this indexing throws, so the folder must hold at least one.
    marineImage.sprite = images [currentImage];
		marineImage.preserveAspect = true;
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		bookText.text = info.text;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void switchResButton_Click() {
		Text buttonText = switchResButton.GetComponentInChildren<Text> ();
		// The label records which set is shown: reading "Switch to low-poly images" means high-res
		// is current.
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
      // Wraps past the end: with 5 images, index 4 steps to 5 and returns to 0.
      currentImage -= images.Length;
    }
    
    marineImage.sprite = images [currentImage];
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		bookText.text = info.text;
    
		// Resets the info toggle so its label matches the physical-features text now shown.
		infoButton.GetComponentInChildren<Text>().text = "More Information";
		bookText.text = info.text;
  }

  void prevPageButton_Click () {
    currentImage--;

    if (currentImage < 0) {
      // Index 0 steps to -1 and wraps to the last image, 4 for five images.
      currentImage += images.Length;
    }

    marineImage.sprite = images [currentImage];
		TextAsset info = (TextAsset)Resources.Load ("MarineLife/" + marineImage.sprite.name, typeof(TextAsset));
		infoButton.GetComponentInChildren<Text>().text = "More Information";
		bookText.text = info.text;
	}

	void infoButton_Click() {
		Text buttonText = infoButton.GetComponentInChildren<Text> ();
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
