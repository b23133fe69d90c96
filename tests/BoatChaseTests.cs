/*
 * Plays the BoatChase scene through Game and Host and checks the expected behaviour: sailing by
 * keys, boundary zones, the AI boats, the day cycle, pausing and the reset to the menu. Each test
 * begins with Game.Start, which resets the shared Global fields, the clock and the input, then
 * loads the scene and runs one frame, so no test relies on another. The helpers at the top are
 * properties that look objects up by name on every read, so they reach the objects of whichever
 * scene is loaded at that moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoatChaseTests
{
    static Transform Player => Game.Find("PlayerBoat").transform;
    static PlayerBoatScript Sailing => Game.Get<PlayerBoatScript>("PlayerBoat");
    static GameManagerScript Manager => Game.Get<GameManagerScript>("GameManager");
    static float Yaw(string name) => Game.Find(name).transform.rotation.eulerAngles.y;

    [Fact]
    public void HoldingWSpeedsTheBoatUpAlongItsHeadingAndItDriftsOnAfter()
    {
        Game.Start("BoatChase");
        // A yaw of 90 turns the boat's forward direction, +z, onto +x, so its progress is read
        // from x and z should stay within 0.01 of zero.
        Player.rotation = Quaternion.Euler(0, 90, 0);
        Host.Hold("w", 1);
        float first = Player.position.x;
        Host.Hold("w", 1);
        float second = Player.position.x - first;
        // The second held second adds more distance than the first, which shows that the speed is
        // still rising.
        Assert.True(first > 0 && second > first, $"{first} then {second}");
        Assert.InRange(Player.position.z, -0.01f, 0.01f);
        Host.Wait(0.5f);
        float drift = Player.position.x - first - second;
        // After the key is let go, the boat keeps gaining ground for half a second, but by less
        // than half of what the second held second gave.
        Assert.InRange(drift, 0.01f, second / 2);
    }

    [Fact]
    public void DTurnsTheBoatAndTheCameraAndCompassFollowTheKeys()
    {
        Game.Start("BoatChase");
        Host.Hold("d", 1);
        float boat = Yaw("PlayerBoat");
        // Holding d for one second turns the boat about 6 degrees. The camera is expected 60
        // degrees behind: a boat yaw of 6 puts the camera at 306, and DeltaAngle(-54, 306) gives 0
        // across the 0/360 seam.
        Assert.InRange(boat, 5.9f, 6.1f);
        Assert.InRange(Mathf.DeltaAngle(boat - 60, Yaw("Main Camera")), -0.05f, 0.05f);
        // The compass's z rotation is expected to match the camera's yaw within 0.05 degrees.
        Assert.InRange(Mathf.DeltaAngle(Yaw("Main Camera"), Game.Find("Compass").transform.rotation.eulerAngles.z), -0.05f, 0.05f);
    }

    [Fact]
    public void BoundaryZonesSlowTheBoatHeadingOutAndEndTheGame()
    {
        Game.Start("BoatChase");
        Text countdown = Sailing.countdownText;
        // At z = 92 with the starting heading of +z, the boat is in the zone at the +z edge and
        // faces out: speed drops to 2.8 and a ten-second countdown shows.
        Player.position = new Vector3(0, 0, 92);
        Engine.Frame();
        Assert.Equal((2.8f, true, "10.00"), (Sailing.moveSpeed, countdown.IsActive(), countdown.text));
        // Facing -z, back toward the middle, restores the speed of 7 while the boat is still in
        // the zone. Moving to the origin then hides the countdown.
        Player.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        Assert.Equal(7f, Sailing.moveSpeed);
        Player.position = Vector3.zero;
        Engine.Frame();
        Assert.Equal((7f, false), (Sailing.moveSpeed, countdown.IsActive()));

        Player.position = new Vector3(40, 0, -92);
        // In the zone the countdown runs out between 9.9 and 10.1 seconds, which shows the
        // game-over text and sets timeScale to 0.
        Host.Wait(9.9f);
        Assert.False(Manager.textGameOver.activeSelf);
        Host.Wait(0.2f);
        Assert.True(Manager.textGameOver.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Host.Press("escape");
        Host.Load("BoatChase");
        Engine.Frame();
        Assert.False(Manager.textGameOver.activeSelf);
        // At z = 110, beyond the zone, a single frame is enough to end the game.
        Player.position = new Vector3(0, 0, 110);
        Engine.Frame();
        Assert.True(Manager.textGameOver.activeSelf);
    }

    [Fact]
    public void AIBoatsHeadForTheTargetAvoidBoatsAndComeBackAtTheFarEdge()
    {
        Game.Start("BoatChase");
        Transform enemies = Manager.enemyBoatParent.transform;
        // The scene starts with 12 enemy boats and 1 friendly boat.
        Assert.Equal((12, 1), (enemies.childCount, Manager.friendlyBoatParent.transform.childCount));

        Transform boat = enemies.GetChild(0), other = enemies.GetChild(1);
        // Facing +z at (50, 0, -50), the boat is expected to turn about one degree toward -x in a
        // single frame.
        boat.position = new Vector3(50, 0, -50);
        boat.rotation = Quaternion.identity;
        Engine.Frame();
        Assert.InRange(boat.rotation.eulerAngles.y, 358.9f, 359.1f);

        boat.rotation = Quaternion.identity;
        // A second boat placed 4 units toward -x and 4.5 ahead makes the first turn about 2
        // degrees toward +x over two frames, with previousMovement.y below zero.
        other.position = new Vector3(46, 0, -45.5f);
        Engine.Frame();
        Engine.Frame();
        Assert.InRange(boat.rotation.eulerAngles.y, 1.9f, 2.1f);
        Assert.True(boat.GetComponent<EnemyAIScript>().previousMovement.y < 0);

        // Just past z = -100 and heading out, the boat is expected to reappear near the opposite
        // edge, with z between 93 and 107.
        boat.position = new Vector3(0, 0, -100.1f);
        boat.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        Assert.InRange(boat.position.z, 93f, 107f);

        Transform friendly = Manager.friendlyBoatParent.transform.GetChild(0);
        // Past x = ±100, both the enemy and the friendly boat are expected back inside on the same
        // side, 1.5 to 10.5 units in, unlike the z edge above.
        boat.position = new Vector3(100.5f, 0, 0);
        friendly.position = new Vector3(-100.5f, 0, 0);
        Engine.Frame();
        Assert.InRange(boat.position.x, 90f, 99f);
        Assert.InRange(friendly.position.x, -99f, -90f);

        Host.Wait(20);
        // Counts the enemies added in the first 20 seconds. With boatsInvestigated then set to 30,
        // more must arrive in the next 20 seconds.
        int quiet = enemies.childCount - 12;
        Global.boatsInvestigated = 30;
        Host.Wait(20);
        Assert.True(enemies.childCount - 12 - quiet > quiet, $"{quiet} then {enemies.childCount - 12 - quiet}");

        // The callback runs after Game.Start's reset and before the scene loads, so the scene
        // starts with two boats investigated and a timeInDay of 1000.
        Game.Start("BoatChase", () => (Global.boatsInvestigated, Global.timeInDay) = (2, 1000));
        Host.Wait(400);
        Assert.True(Manager.friendlyBoatParent.transform.childCount > 1, "no friendly boat came with two boats investigated");
    }

    [Fact]
    public void DaysPassTheSunAndTimerMoveAndTheLastDayEndsTheGameWithAHighScore()
    {
        Game.Start("BoatChase");
        // With timeInDay at 1: at 0.48 s the sun is near x = 0, y = 300 and the timer marker is
        // about 50 left of its start; at 1.88 s the marker is about 10 left of its start; the
        // first day is counted between 1.88 s and 2.08 s.
        Global.timeInDay = 1;
        Global.score = 50;
        float start = Game.Find("Timer Marker").transform.position.x;
        Host.Wait(0.48f);
        Vector3 sun = Game.Find("Sun").transform.position;
        Assert.InRange(sun.x, -2f, 2f);
        Assert.InRange(sun.y, 299f, 300f);
        Assert.InRange(Game.Find("Timer Marker").transform.position.x, start - 51, start - 49);
        Host.Wait(1.4f);
        Assert.InRange(Game.Find("Timer Marker").transform.position.x, start - 11, start - 9);
        Assert.Equal("0 / 5", Game.Get<Text>("Days Passed").text);
        Host.Wait(0.2f);
        Assert.Equal("1 / 5", Game.Get<Text>("Days Passed").text);

        // At 9.9 s four of the five days have passed, and by 10.1 s the fifth day ends the game.
        Host.Wait(7.82f);
        Assert.False(Manager.textGameOver.activeSelf);
        Assert.Equal("4 / 5", Game.Get<Text>("Days Passed").text);
        Host.Wait(0.2f);
        Assert.True(Manager.textGameOver.activeSelf);
        Assert.Equal("5 / 5", Game.Get<Text>("Days Passed").text);

        // Escape goes to the menu with time running again. The next load shows the score of 50 as
        // the high score.
        Host.Press("escape");
        Assert.Equal(("Menu", 1f), (Game.Scene, Time.timeScale));
        Host.Load("BoatChase");
        Host.Wait(0.1f);
        Assert.Equal("50", Game.Get<Text>("High Score").text);
    }

    [Fact]
    public void SpacePausesAndResumesButNotAfterGameOverAndEscapeResets()
    {
        Game.Start("BoatChase");
        Host.Press("space");
        Assert.Equal((0f, true), (Time.timeScale, Manager.textPause.activeSelf));
        Host.Press("space");
        Assert.Equal((1f, false), (Time.timeScale, Manager.textPause.activeSelf));
        // Once EndTheGame has run, space neither restarts time nor shows the pause text.
        Manager.EndTheGame();
        Host.Press("space");
        Assert.Equal((0f, false), (Time.timeScale, Manager.textPause.activeSelf));

        Global.score = 40;
        Global.boatsInvestigated = 3;
        Global.enemyBoatPositions = new Vector3[2];
        // Escape is expected to zero the score, the investigated count and the enemy positions.
        // The 40 was set only after the game ended, so highScore keeps the -2 that Game.Start set.
        Host.Press("escape");
        Assert.Equal("Menu", Game.Scene);
        Assert.Equal((0, 0, 0, -2), (Global.score, Global.boatsInvestigated, Global.enemyBoatPositions.Length, Global.highScore));
    }
}
