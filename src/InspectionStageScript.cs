/*
 * Controls the boarded-boat inspection stage: Start counts the visit in Global.boatsInvestigated
 * and links each matching model object on the boat to this manager, Update fades two text alerts,
 * and DisableClicks turns mouse picking off or on across the camera's children, the location
 * markers and the boat. An alert is shown by raising its alpha with SetAlertTextOpacity or
 * SetScoreAlertText; Update then fades it to zero over its fade time.
 */
using UnityEngine;
using UnityEngine.UI;

public class InspectionStageScript : MonoBehaviour
{
    public GameObject markCubeGood;
    public GameObject markCubeBad;

    public GameObject legalText;
    public GameObject illegalText;

    public Text alertText;
    public Text scoreAlertText;

    public float alertTextFadeTime = 2.5f;
    public float scoreAlertTextFadeTime = 2.5f;
    public float scoreAlertTextMoveDistance = 20f;
    private float timeAlertTextFaded;
    private float timeScoreAlertTextFaded;

    private const float yDiff = -1.5f;
    private const float xzDiff = 1.5f;

    public GameObject main_camera;
    public GameObject boardedBoat;
    private Vector3 scoreAlertTextStartPosition;

    public GameObject locations;

    public GameObject[] models;

    void Start()
    {
        // Loads every GameObject asset under Resources/Models; their names are the patterns
        // matched against the boat's objects below.
        models = Resources.LoadAll<GameObject>("Models/");

        Global.boatsInvestigated += 1;

        scoreAlertTextStartPosition = scoreAlertText.transform.position;

        // Sets all models to reference this game object
        for (int i = 0; i < boardedBoat.transform.childCount; i++) // Boat
        {
            // Expects the hierarchy boat, direction, height, model; objects at other depths are
            // not checked.
            for (int j = 0; j < boardedBoat.transform.GetChild(i).childCount; j++) // Direction
            {
                for (int k = 0; k < boardedBoat.transform.GetChild(i).GetChild(j).childCount; k++) // Height
                {
                    for (int l = 0; l < boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).childCount; l++) // Model
                    {
                        for (int m = 0; m < models.Length; m++)
                        {
                            // A case-insensitive substring test, so an object named "Crate (2)"
                            // matches a model named "crate"; a matching object without an
                            // InspectObjectScript would throw a NullReferenceException.
                            if (boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).GetChild(l).name.ToLower().Contains(models[m].name.ToLower()))
                            {
                                boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).GetChild(l).gameObject.GetComponent<InspectObjectScript>().gameManager = gameObject;
                            }
                        }
                    }
                }
            }   
        }
    }

    // Update is called once per frame
    void Update()
    {
        // If the alert text is visible
        if (alertText.color.a > 0)
        {
            // Alpha falls linearly: with a fade time of 2.5, one second in gives 1 − 1 / 2.5 =
            // 0.6.
            timeAlertTextFaded += Time.deltaTime;

            SetAlertTextOpacity(Mathf.Max(0, 1 - timeAlertTextFaded / alertTextFadeTime));

            // At the end alpha is already 0, so the branch stops running and the zeroed timer is
            // ready for the next alert.
            if (timeAlertTextFaded >= alertTextFadeTime)
            {
                timeAlertTextFaded = 0;
            }
        }

        // If the score alert text is visible
        if (scoreAlertText.color.a > 0)
        {
            timeScoreAlertTextFaded += Time.deltaTime;

            SetScoreAlertText(Mathf.Max(0, 1 - timeScoreAlertTextFaded / scoreAlertTextFadeTime), scoreAlertText.text);

            // When the fade ends the timer, position and visibility are all reset, so the next
            // alert rises from the position recorded in Start.
            if (timeScoreAlertTextFaded >= scoreAlertTextFadeTime)
            {
                timeScoreAlertTextFaded = 0;

                // Reset text
                scoreAlertText.transform.position = scoreAlertTextStartPosition;
                scoreAlertText.gameObject.SetActive(false);
            }
        }
    }

    public void SetAlertTextOpacity(float alpha)
    {
        alertText.color = new Color(alertText.color.r, alertText.color.g, alertText.color.b, alpha);
    }

    public void SetScoreAlertText(float alpha, string text)
    {
        // Also called every frame from Update with the text's own content; it does not reset the
        // fade timer, so a call mid-fade continues the old fade.
        scoreAlertText.gameObject.SetActive(true);
        scoreAlertText.text = text;

        Color col = new Color();

        // A leading minus shows the text red, anything else green; blue is kept from the current
        // colour.
        if (text.StartsWith("-"))
        {
            col = new Color(1f, 0f, scoreAlertText.color.b, alpha);
        }
        else
        {
            col = new Color(0f, 1f, scoreAlertText.color.b, alpha);
        }

        scoreAlertText.color = col;

        // Added on every call, so during a fade the text climbs by alpha ×
        // scoreAlertTextMoveDistance per frame, fast at first and slowing as alpha drops.
        scoreAlertText.transform.position += new Vector3(0, alpha * scoreAlertTextMoveDistance, 0);
    }

    public void DisableClicks(bool disable = true)
    {
        int layerNum = 0;

        if (disable)
        {
            // Layer 2 is Unity's built-in Ignore Raycast layer, which stops mouse events such as
            // OnMouseDown.
            layerNum = 2;
        }
        else
        {
            // Re-enabling puts every touched object on the Default layer, whatever layer it had
            // before.
            layerNum = 0;
        }

        // Only the camera's children down to three levels are changed; deeper objects keep their
        // layer.
        for (int i = 0; i < main_camera.transform.childCount; i++)
        {
            main_camera.transform.GetChild(i).gameObject.layer = layerNum;

            for (int j = 0; j < main_camera.transform.GetChild(i).childCount; j++)
            {
                main_camera.transform.GetChild(i).GetChild(j).gameObject.layer = layerNum;

                for (int k = 0; k < main_camera.transform.GetChild(i).GetChild(j).childCount; k++)
                {
                    main_camera.transform.GetChild(i).GetChild(j).GetChild(k).gameObject.layer = layerNum;
                }
            }
        }

        for (int i = 0; i < locations.transform.childCount; i++)
        {
            locations.transform.GetChild(i).gameObject.layer = layerNum;

            for (int j = 0; j < locations.transform.GetChild(i).childCount; j++)
            {
                locations.transform.GetChild(i).GetChild(j).gameObject.layer = layerNum;
            }
        }

        // For the objects of the boat, just set all of it to being able to be clicked or not, even if part of it is not clickable (Planks and Waters)
        for (int i = 0; i < boardedBoat.transform.childCount; i++)
        {
            // Covers the boat down to five levels, one deeper than the model level linked in
            // Start.
            boardedBoat.transform.GetChild(i).gameObject.layer = layerNum;

            for (int j = 0; j < boardedBoat.transform.GetChild(i).childCount; j++)
            {
                boardedBoat.transform.GetChild(i).GetChild(j).gameObject.layer = layerNum;

                for (int k = 0; k < boardedBoat.transform.GetChild(i).GetChild(j).childCount; k++)
                {
                    boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).gameObject.layer = layerNum;

                    for (int l = 0; l < boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).childCount; l++)
                    {
                        boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).GetChild(l).gameObject.layer = layerNum;

                        for (int m = 0; m < boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).GetChild(l).childCount; m++)
                        {
                            boardedBoat.transform.GetChild(i).GetChild(j).GetChild(k).GetChild(l).GetChild(m).gameObject.layer = layerNum;
                        }
                    }
                }
            }
        }
    }
}
