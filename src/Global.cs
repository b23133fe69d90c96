/*
 * Static game state shared by scripts and kept across scene loads; empty boat arrays tell
 * GameManagerScript to spawn fresh boats instead of restoring saved ones.
 */
using UnityEngine;

public class Global
{
    public static float timeInDay = 30f;
    public static float dayTimePassed = 0f;

    public static int boatLayoutType = -1;

    public static int boatsInvestigated = 0;
    public static int pestsIdentified = 0;
    public static int numOfDaysPassed = 0;
    public static int score = 0;

    public static int numOfDaysPerGame = 5;
    /// <summary>
    /// -2 means the high score has not yet been read from PlayerPrefs.
    /// </summary>
    public static int highScore = -2;

    public static Vector3[] enemyBoatPositions = new Vector3[0];
    public static Quaternion[] enemyBoatRotations = new Quaternion[0];
    public static Vector3[] friendlyBoatPositions = new Vector3[0];
    public static Quaternion[] friendlyBoatRotations = new Quaternion[0];
    public static Vector3[] playerBoatTransforms = new Vector3[2];
}
