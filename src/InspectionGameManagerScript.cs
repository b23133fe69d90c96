/*
 * Runs the inspection scene's day clock, Space pause toggle, Escape return to the menu with Global
 * reset, and game end, in the same way as GameManagerScript. The day clock advances by scaled
 * deltaTime, so at a time scale of 0.5 a 60-second day takes 120 real seconds.
 */
using UnityEngine;

public class InspectionGameManagerScript : MonoBehaviour
{
    public GameObject textPause;
    public GameObject textGameOver;

    // Start is called before the first frame update
    void Start()
    {
        // The inspection scene runs at half speed, so days pass at half the rate there.
        Time.timeScale = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        Global.dayTimePassed += Time.deltaTime;

        if (Global.dayTimePassed >= Global.timeInDay * 2)
        {
            Global.dayTimePassed -= Global.timeInDay * 2;

            Global.numOfDaysPassed += 1;
        }

        if (Input.GetKeyDown(KeyCode.Space) && !textGameOver.activeSelf)
        {
            if (Time.timeScale == 0)
            {
                // Restores 0.5 rather than 1 so unpausing keeps the scene's half speed.
                Time.timeScale = 0.5f;
                textPause.SetActive(false);
            }
            else
            {
                Time.timeScale = 0;
                textPause.SetActive(true);
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");

            Global.dayTimePassed = 0f;

            Global.timeInDay = 30f;

            // Resets the scale to 1 so the half speed set in Start does not carry into the next
            // scene.
            Time.timeScale = 1;

            Global.boatLayoutType = -1;

            Global.boatsInvestigated = 0;
            Global.pestsIdentified = 0;
            Global.numOfDaysPassed = 0;
            Global.score = 0;

            Global.numOfDaysPerGame = 5;
            Global.highScore = -2;

            Global.enemyBoatPositions = new Vector3[0];
            Global.enemyBoatRotations = new Quaternion[0];
            Global.friendlyBoatPositions = new Vector3[0];
            Global.friendlyBoatRotations = new Quaternion[0];
            Global.playerBoatTransforms = new Vector3[2];
        }

        // EndTheGame clamps the day count, so once reached this keeps calling it every frame.
        if (Global.numOfDaysPassed >= Global.numOfDaysPerGame)
        {
            EndTheGame();
        }
    }

    public void EndTheGame()
    {
        Time.timeScale = 0;

        Global.numOfDaysPassed = Global.numOfDaysPerGame;

        if (Global.score > Global.highScore)
        {
            PlayerPrefs.SetInt("HighScore", Global.score);
        }

        textGameOver.SetActive(true);
    }
}
