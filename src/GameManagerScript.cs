/*
 * Runs the main water scene. Start sizes the play area, rebuilds enemy boats, friendly boats and
 * the player's pose from positions saved in Global or scatters new boats, and loads the high score
 * once. Update spawns boats at random at rates that grow with Global.boatsInvestigated, advances
 * the shared day clock, toggles pause, resets Global on Escape and ends the game after
 * numOfDaysPerGame days.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    public GameObject textPause;
    public GameObject textGameOver;
    public GameObject enemyBoatParent;
    public GameObject enemyBoatPrefab;
    public GameObject friendlyBoatParent;
    public GameObject friendlyBoatPrefab;
    public GameObject playerBoat;

    public bool playerOutsideBoundary;

    private static Vector2 WaterSize;

    private static float enemySpawnRate;
    private static float friendlySpawnRate;

    void Start()
    {
        // The extents are the WaterPlane's world scale times 5 on x and z; every spawn range below
        // is built from them.
        WaterSize.x = GameObject.Find("WaterPlane").transform.lossyScale.x * 5;
        WaterSize.y = GameObject.Find("WaterPlane").transform.lossyScale.z * 5;

        // Written onto the prefabs, so every boat instantiated afterwards, including those spawned
        // in Update, copies this waterSize.
        enemyBoatPrefab.GetComponent<EnemyAIScript>().waterSize = WaterSize;
        friendlyBoatPrefab.GetComponent<FriendlyAIScript>().waterSize = WaterSize;

        textPause.SetActive(false);

        // Saved positions mean a return from another scene; each rotations array must be at least
        // as long as its positions array, and playerBoatTransforms holds position at index 0 and
        // Euler angles at index 1.
        if (Global.enemyBoatPositions.Length > 0)
        {
            for (int i = 0; i < Global.enemyBoatPositions.Length; i++)
            {
                Instantiate(enemyBoatPrefab, Global.enemyBoatPositions[i], Global.enemyBoatRotations[i], enemyBoatParent.transform);
            }

            playerBoat.transform.position = Global.playerBoatTransforms[0];
            playerBoat.transform.rotation = Quaternion.Euler(Global.playerBoatTransforms[1]);
        }
        else
        {
            for (int i = 1; i <= 12; i++)
            {
                Vector3 pos = new Vector3(Random.Range(-WaterSize.x / 2 + 7, WaterSize.x / 2 - 7), 0f, Random.Range(0, WaterSize.y));

                Instantiate(enemyBoatPrefab, pos, Quaternion.identity, enemyBoatParent.transform);
            }
        }

        if (Global.friendlyBoatPositions.Length > 0)
        {
            for (int i = 0; i < Global.friendlyBoatPositions.Length; i++)
            {
                Instantiate(friendlyBoatPrefab, Global.friendlyBoatPositions[i], Global.friendlyBoatRotations[i], friendlyBoatParent.transform);
            }
        }
        else
        {
            for (int i = 1; i <= 1; i++)
            {
                Vector3 pos = new Vector3(Random.Range(-WaterSize.x / 2, WaterSize.x / 2), 0f, Random.Range(0, WaterSize.y));

                Instantiate(friendlyBoatPrefab, pos, Quaternion.identity, friendlyBoatParent.transform);
            }
        }

        // -2 marks the high score as not yet read; PlayerPrefs.GetInt gives 0 when the key is
        // absent.
        if (Global.highScore == -2)
        {
            Global.highScore = PlayerPrefs.GetInt("HighScore");
        }
    }

    void Update()
    {
        // A boat spawns when its rate exceeds rand, that is when Random.Range(0, 1) < rate ×
        // deltaTime / 2, so each kind spawns about rate / 2 times per second at any frame rate.
        // Both checks share this rand, so a frame that passes the smaller rate passes the larger
        // one too.
        float rand = 2 / Time.deltaTime * Random.Range(0f, 1f);
        // Spawn rate function:
        // 0.163(e^((k + 7)/7) - 1) / (k+7)
        // k is the number of boats investigated
        // the base spawn rate is capped at 0.9
        enemySpawnRate = Mathf.Min(0.9f, (Mathf.Exp((Global.boatsInvestigated + 7) / 7.0f) - 1) * 0.163f / (Global.boatsInvestigated + 7));

        // Spawn rate function:
        // 0.14(e^((k - 2)/7) - 1) / (k - 2) - 0.007
        // k is the number of boats investigated
        // the base spawn rate is capped at 0.3
        // at k = 2 the fraction is 0 / 0, so its limit 0.14 / 7 = 0.02 is used
        friendlySpawnRate = Mathf.Min(0.3f, (Global.boatsInvestigated == 2 ? 0.02f : (Mathf.Exp((Global.boatsInvestigated - 2) / 7.0f) - 1) * 0.14f / (Global.boatsInvestigated - 2)) - 0.007f);

        // Example: with no boats investigated the enemy rate is (e − 1) × 0.163 / 7 ≈ 0.040, about
        // one spawn per 50 seconds, placed near z = WaterSize.y.
        if (enemySpawnRate > rand)
        {
            Instantiate(enemyBoatPrefab, new Vector3(Random.Range(-WaterSize.x / 2 + 7, WaterSize.x / 2 - 7), 0f, Random.Range(-5f, 5f) + WaterSize.y), Quaternion.identity, enemyBoatParent.transform);

        }

        // With no boats investigated the friendly rate is about 0.017 − 0.007 ≈ 0.010, one spawn
        // per 200 seconds or so.
        if (friendlySpawnRate > rand)
        {
            Instantiate(friendlyBoatPrefab, new Vector3(Random.Range(-WaterSize.x / 2 + 7, WaterSize.x / 2 - 7), 0f, Random.Range(-5f, 5f) + WaterSize.y), Quaternion.identity, friendlyBoatParent.transform);
        }

        Global.dayTimePassed += Time.deltaTime;

        // One day takes timeInDay × 2 seconds of scaled time, 60 with the default; subtracting
        // instead of zeroing keeps the overshoot.
        if (Global.dayTimePassed >= Global.timeInDay * 2)
        {
            Global.dayTimePassed -= Global.timeInDay * 2;

            Global.numOfDaysPassed += 1;
        }

        if (Input.GetKeyDown(KeyCode.Space) && !textGameOver.activeSelf)
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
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
            // The reset values match Global's initializers, so the next game starts from the same
            // state as the first.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");

            Global.dayTimePassed = 0f;

            Global.timeInDay = 30f;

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

        // Once reached this runs every frame; EndTheGame clamps the day count so it stays equal to
        // numOfDaysPerGame.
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
