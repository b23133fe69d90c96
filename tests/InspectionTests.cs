/*
 * Drives the Inspection stage through a scripted engine: each test starts a scene, moves or clicks
 * objects by name, advances frames or time, and then checks the scene name, which objects exist,
 * transforms, text and the shared Global fields. Board reaches Inspection from BoatChase and is
 * reused, so the values it leaves in Global (layout type, saved boat positions, player transform)
 * are what the later checks read, including after the return to the chase. Game.Start with a setup
 * action sets a Global field such as the layout, and the assertions after it show that value
 * deciding the scene's cargo.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InspectionTests
{
    static Transform Camera => Game.Find("Main Camera").transform;
    /// <summary>
    /// Both properties look the object up again on each access, so after a second Game.Start in the
    /// same test they read the new scene's objects.
    /// </summary>
    static Text ScoreAlert => Game.Get<InspectionStageScript>("GameManager").scoreAlertText;

    // Brings an enemy boat beside the player in BoatChase and boards it with Return.
    static EnemyAIScript Board()
    {
        Game.Start("BoatChase");
        Transform enemies = Game.Get<GameManagerScript>("GameManager").enemyBoatParent.transform;
        // Every enemy boat is pushed out to z 60 so that only the chosen boat, moved next to the
        // player below, is close enough to be boarded.
        foreach (Transform other in enemies) other.position = new Vector3(other.position.x, 0, 60);
        EnemyAIScript boat = enemies.GetChild(3).GetComponent<EnemyAIScript>();
        boat.transform.position = new Vector3(0, 0, 2);
        Game.Find("PlayerBoat").transform.position = new Vector3(1, 0, 0);
        // Two frames pass before the prompt is checked, so the proximity check has run by the time
        // Board Prompt is looked up.
        Engine.Frame();
        Engine.Frame();
        Assert.NotNull(Game.Find("Board Prompt"));
        // Return is held for exactly one frame and then released, and the extra frame after it
        // lets the scene change settle before callers read Game.Scene.
        Engine.keys.Add("return");
        Engine.Frame();
        Engine.keys.Clear();
        Engine.Frame();
        return boat;
    }

    [Fact]
    public void ReturnBoardsTheBoatByThePlayerKeepingTheOtherBoatsAndThePlayersPlace()
    {
        EnemyAIScript boat = Board();
        Assert.Equal("Inspection", Game.Scene);
        Assert.Equal(boat.GetLayoutType(), Global.boatLayoutType);
        // The boarded boat's layout type lies between -12 and -1 and is stored as the layout for
        // the inspection.
        Assert.InRange(Global.boatLayoutType, -12, -1);
        Assert.Equal(11, Global.enemyBoatPositions.Length);
        Assert.Single(Global.friendlyBoatPositions);
        // The boarded boat's own position at (0, 0, 2) is left out of the saved enemy positions,
        // while the player's x of 1 is kept to two decimals.
        Assert.DoesNotContain(new Vector3(0, 0, 2), Global.enemyBoatPositions);
        Assert.Equal(1f, Global.playerBoatTransforms[0].x, 2);
    }

    [Fact]
    public void OnlyTheCargoOfTheBoatsLayoutStaysAndAFriendlyBoatCarriesNoPests()
    {
        // With layout -9, Abalone (3) and Seastar (2) stay while the plain Abalone, the GreenCrab,
        // the crate and Test Object are removed.
        Game.Start("Inspection", () => Global.boatLayoutType = -9);
        Assert.All(new[] { "Abalone (3)", "Seastar (2)" }, name => Assert.NotNull(Game.Find(name)));
        Assert.All(new[] { "Abalone", "GreenCrab", "Crate For Layouts 3, 4, 7 And 8", "Test Object" }, name => Assert.Null(Game.Find(name)));
        Assert.Same(Game.Find("GameManager"), Game.Get<InspectObjectScript>("Seastar (2)").gameManager);
        Assert.Equal(new Vector3(0.8f, 0.2f, 0.8f), Game.Get<BoxCollider>("Seastar (2)").size);

        // Layout 3 keeps a different set, the crate and Abalone (2), and drops both seastars and
        // the other abalones.
        Game.Start("Inspection", () => Global.boatLayoutType = 3);
        Assert.All(new[] { "Crate For Layouts 3, 4, 7 And 8", "Abalone (2)" }, name => Assert.NotNull(Game.Find(name)));
        Assert.All(new[] { "Seastar", "Seastar (2)", "Abalone (3)", "Abalone", "GreenCrab" }, name => Assert.Null(Game.Find(name)));
    }

    [Fact]
    public void AClickedItemComesBeforeTheCameraTurnsWithTheKeysAndGoesBackOnAClickElsewhere()
    {
        Game.Start("Inspection");
        Transform item = Game.Find("Abalone").transform;
        Vector3 start = item.position;
        Game.Click("Abalone");
        // A clicked item is parented to the camera, and the four mark objects appear.
        Assert.Same(Camera, item.parent);
        Assert.All(new[] { "Legal Cube", "Illegal Cube", "Legal Text", "Illegal Text" }, name => Assert.NotNull(Game.Find(name)));
        // The first child's world position is the pivot: turning with left (30 degrees of yaw) or
        // with s leaves it within 0.001 of where it was.
        Vector3 pivot = item.GetChild(0).position;
        Host.Press("left");
        Assert.InRange(item.rotation.eulerAngles.y, 29.9f, 30.1f);
        Assert.True((item.GetChild(0).position - pivot).magnitude < 0.001f);
        Quaternion turned = item.rotation;
        Host.Press("s");
        Assert.NotEqual(turned, item.rotation);
        Assert.True((item.GetChild(0).position - pivot).magnitude < 0.001f);
        // A click on no object puts the item back at its start position with zero yaw and removes
        // the mark cubes.
        Host.Click(null);
        Assert.Equal(start, item.position);
        Assert.Equal(0f, item.rotation.eulerAngles.y);
        Assert.Null(Game.Find("Legal Cube"));
    }

    [Fact]
    public void MarkCubesScoreTheItemAndAMarkedItemOnlyFlashesTheAlert()
    {
        Game.Start("Inspection");
        Game.Click("Abalone");
        Game.Click("Legal Cube");
        // Marking the Abalone legal gives +5 and a green alert (red 0, green 1), then the cubes go
        // and the item leaves the camera.
        Assert.Equal((5, "+ 5", 0f, 1f), (Global.score, ScoreAlert.text, ScoreAlert.color.r, ScoreAlert.color.g));
        Assert.Null(Game.Find("Legal Cube"));
        Assert.Null(Game.Find("Illegal Cube"));
        Assert.NotSame(Camera, Game.Find("Abalone").transform.parent);
        float height = ScoreAlert.transform.position.y;
        // After one second the score alert has risen and faded below alpha 0.9.
        Host.Wait(1);
        Assert.True(ScoreAlert.transform.position.y > height && ScoreAlert.color.a < 0.9f);

        // Clicking an item that is already marked shows alertText near full alpha and brings back
        // no mark cubes.
        Game.Click("Abalone");
        Assert.InRange(Game.Get<InspectionStageScript>("GameManager").alertText.color.a, 0.9f, 1f);
        Assert.Null(Game.Find("Legal Cube"));

        Game.Click("GreenCrab");
        Game.Click("Illegal Cube");
        // Marking the GreenCrab illegal adds 40 (5 + 40 = 45), counts one pest and removes the
        // crab.
        Assert.Equal((45, 1, "+ 40"), (Global.score, Global.pestsIdentified, ScoreAlert.text));
        Assert.Null(Game.Find("GreenCrab"));

        Game.Start("Inspection", () => Global.boatLayoutType = -9);
        Game.Click("Seastar (2)");
        Game.Click("Legal Cube");
        // On layout -9, marking Seastar (2) legal costs 60, shown in red, and marking Abalone (3)
        // illegal costs 20 more (-80) without counting a pest.
        Assert.Equal((-60, "- 60", 1f, 0f), (Global.score, ScoreAlert.text, ScoreAlert.color.r, ScoreAlert.color.g));

        Game.Click("Abalone (3)");
        Game.Click("Illegal Cube");
        Assert.Equal((-80, 0, "- 20"), (Global.score, Global.pestsIdentified, ScoreAlert.text));
        Assert.Null(Game.Find("Abalone (3)"));
    }

    [Fact]
    public void LocationsMoveTheCameraArrowsTurnAndHideAtTheLimitLidsOpenAndClose()
    {
        Game.Start("Inspection");
        Texture start = Game.Get<Renderer>("Bow Location").material.GetTexture("_MainTex");
        Host.Wait(2);
        // After two seconds the location's texture has switched from Location to Location Flash.
        Assert.Equal("Location Flash", Game.Get<Renderer>("Bow Location").material.GetTexture("_MainTex").name);
        Assert.Equal("Location", start.name);
        Game.Click("Bow Location");
        Assert.Equal(new Vector3(0, 6, 3), Camera.position);

        Game.Click("Down Arrow");
        // Clicking Down Arrow Cube does not hide Down Arrow; only the second Down click, which
        // brings the pitch to 75 degrees, does, and Up shows it again.
        Game.Click("Down Arrow Cube");
        Assert.NotNull(Game.Find("Down Arrow"));
        Game.Click("Down Arrow");
        Assert.Null(Game.Find("Down Arrow"));
        Assert.InRange(Camera.rotation.eulerAngles.x, 74.9f, 75.1f);
        Game.Click("Up Arrow");
        Assert.NotNull(Game.Find("Down Arrow"));
        Game.Click("Right Arrow");
        Assert.InRange(Camera.rotation.eulerAngles.y, 89.9f, 90.1f);

        Transform lid = Game.Find("Esky Lid").transform;
        // Each click on the lid toggles it between 60 degrees of pitch and 0.
        Game.Click("Esky Lid");
        Assert.InRange(lid.rotation.eulerAngles.x, 59.9f, 60.1f);
        Game.Click("Esky Lid");
        Assert.Equal(0f, lid.rotation.eulerAngles.x);
    }

    [Fact]
    public void OpeningTheBookStopsTimeAndClicksAndClosingItShowsThePageAtHalfSpeed()
    {
        Game.Start("Inspection");
        Assert.True(Game.Button("Open Book"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Game.Find("Closed Book"));
        // While the book is open, time is stopped and Abalone sits on layer 2, so a click on it
        // brings up no mark cubes.
        Assert.Equal(2, Game.Find("Abalone").layer);
        Game.Click("Abalone");
        Assert.Null(Game.Find("Legal Cube"));
        Game.Button("Next Page");
        Game.Button("Close Book");
        // Closing the book leaves time at half speed and shows the GreenCrab page as the closed
        // book image, with its text matching bookText.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(("GreenCrab", Game.Get<Text>("Closed Book Text").text), (Game.Get<Image>("Closed Book Image").sprite.name, Game.Get<ButtonsScript>("GameManager").bookText.text));
        Game.Click("Abalone");
        Assert.NotNull(Game.Find("Legal Cube"));
    }

    [Fact]
    public void ExitBoatReturnsToTheChaseWithTheBoatsKeptLessTheOneBoarded()
    {
        Board();
        Assert.Equal(1, Global.boatsInvestigated);
        Host.Press("space");
        Host.Press("space");
        float day = Global.dayTimePassed;
        Host.Wait(1);
        // After two presses of space, one second of waiting advances dayTimePassed by 0.5.
        Assert.Equal(day + 0.5f, Global.dayTimePassed, 3);
        Vector3[] kept = Global.enemyBoatPositions;
        Game.Click("Exit Boat");

        Assert.Equal(("BoatChase", 1f), (Game.Scene, Time.timeScale));
        Transform enemies = Game.Get<GameManagerScript>("GameManager").enemyBoatParent.transform;
        // Back in BoatChase the enemy boats are placed at the saved positions in order, and the
        // investigated count stays at the 1 from boarding.
        Assert.Equal(kept, enemies.Cast<Transform>().Select(t => t.position));
        Assert.Equal(1f, Game.Find("PlayerBoat").transform.position.x, 2);
        Assert.Equal(1, Global.boatsInvestigated);
    }

    [Fact]
    public void IncrementBoatsInvestigatedCountsOneForEachObjectThatStarts()
    {
        Game.Start("Menu");
        new GameObject("Counter").AddComponent<IncrementBoatsInvestigated>();
        new GameObject("Counter").AddComponent<IncrementBoatsInvestigated>();
        // Each counter adds one on its first frame, so two counters give 2.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(2, Global.boatsInvestigated);
    }
}
