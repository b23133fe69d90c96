/*
 * Exercises the menu scene and the text-driven host: menu objects that load scenes or quit, hover
 * tinting, the full-screen toggle on desktop, on other platforms and in the editor, the package
 * title and link, the wandering menu boats, and the typed commands with the scene dump that look
 * prints.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuObjectsLoadTheirScenesOrQuit()
    {
        Game.Start("Menu");
        Game.Click("Start");
        Assert.Equal("Transition", Game.Scene);
        Game.Click("Continue");
        Assert.Equal("BoatChase", Game.Scene);
        // Host.Load opens Transition directly so that its Main object can be checked after
        // Continue has moved on to BoatChase.
        Host.Load("Transition");
        Game.Click("Main");
        Assert.Equal("Menu", Game.Scene);
        Game.Click("Tutorial");
        Assert.Equal("Tutorial", Game.Scene);
        Game.Click("Main");
        Game.Click("Book");
        Assert.Equal("BookScene", Game.Scene);
        Game.Click("Main");
        Game.Click("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HoverGreysAMenuObjectAndLeavingWhitensIt()
    {
        Game.Start("Menu");
        Material material = Game.Get<Renderer>("Start").material;
        Host.Hover(Game.Find("Start"));
        Assert.Equal(Color.gray, material.color);
        Host.Hover(null);
        Assert.Equal(Color.white, material.color);
    }

    [Fact]
    public void FullScreenTogglesBetweenTheMonitorAndTheStartingWindow()
    {
        Game.Start("Menu");
        Assert.True(Game.Button("Full Screen UI"));
        Assert.True(Screen.fullScreen);
        // Full screen takes the monitor's 1920x1080, and turning it off restores the 1024x768
        // starting window.
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.True(Game.Button("Full Screen UI"));
        Assert.False(Screen.fullScreen);
        Assert.Equal((1024, 768), (Screen.width, Screen.height));
    }

    [Fact]
    public void FullScreenDisablesItselfInTheEditorAndHidesOnOtherPlatforms()
    {
        // On Android the Full Screen UI object is gone after one frame.
        Application.platform = RuntimePlatform.Android;
        Host.Load("Menu");
        Engine.Frame();
        Assert.Null(Game.Find("Full Screen UI"));

        Game.Start("Menu");
        Application.isEditor = true;
        // In the editor the first press works and the second finds the button disabled, so the
        // window stays as it is and a warning is shown.
        Assert.True(Game.Button("Full Screen UI"));
        Assert.False(Game.Button("Full Screen UI"));
        Assert.False(Screen.fullScreen);
        Assert.NotNull(Game.Find("Full Screen Warning"));
    }

    [Fact]
    public void PackageTitleIsShownAndTheAssetNameOpensItsPage()
    {
        Game.Start("Menu");
        Assert.Equal("Marine Life Patrol", Game.Get<Text>("Text Package Title").text);
        // The Asset Name button's effect is checked through the OpenURL line it prints.
        Assert.Contains("OpenURL www.unity3d.com", Game.Printed(() => Game.Button("Asset Name")));
    }

    [Fact]
    public void WanderingBoatsComeBackAtTheEdgesOfTheirBox()
    {
        Game.Start("Menu");
        Transform wrapping = Game.Find("Menu Boat 1").transform, turning = Game.Find("Menu Boat 3").transform;
        Transform past = Game.Find("Menu Boat 2").transform;
        wrapping.position = new Vector3(99.99f, 0, 0);
        // All three boats face +x: Menu Boat 1 at 99.99 wraps to near -100, Menu Boat 2 already
        // past the edge reappears between -98 and -96, and Menu Boat 3 at 99.9 stays between 90
        // and 97.
        wrapping.rotation = past.rotation = Quaternion.Euler(0, 90, 0);
        past.position = new Vector3(101, 0, 0);
        turning.position = new Vector3(99.9f, 0, 0);
        turning.rotation = Quaternion.Euler(0, 90, 0);
        Host.Wait(1);
        Assert.InRange(wrapping.position.x, -100f, -98f);
        Assert.InRange(past.position.x, -98f, -96f);
        Assert.InRange(turning.position.x, 90f, 97f);
    }

    [Fact]
    public void TypedLinesDriveTheProgramAndLookPrintsTheScene()
    {
        Game.Start("Menu");
        // One line per command: an unknown verb and a missing object are reported, clicking Start
        // moves to Transition, and each look prints the current scene.
        string output = Game.Printed(() => Host.Run(new StringReader("hover Start\nlook\nfly away\nclick Nothing Here\nclick Start\nlook\nscene BookScene\nlook\nscene Inspection\nlook\n")));
        string[] lines = output.Split('\n');
        Assert.StartsWith("scene Menu, time scale 1, screen 1024x768 windowed", lines[0]);
        // The hovered Start shows as grey (0.5) in the look output.
        Assert.Contains(lines, l => l.Contains("Start (0.00, 3.00, 0.00) angles (0.00, 0.00, 0.00) colour (0.50, 0.50, 0.50, 1.00)"));
        Assert.Contains("unknown command: fly", output);
        Assert.Contains("no object named Nothing Here", output);
        Assert.Contains("scene Transition", output);
        // The Inspection book's text is the Abalone page read from the Resources folder, and the
        // camera starts at (0, 6, -8) pitched 30 degrees.
        string page = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "MarineLife", "Abalone.txt"));
        Assert.Contains($"Book Text (0.00, 0.00, 0.00) angles (0.00, 0.00, 0.00) text \"{page}\" colour (1.00, 1.00, 1.00, 1.00)", output);
        Assert.Contains("Main Camera (0.00, 6.00, -8.00) angles (30.00, 0.00, 0.00)", output);
    }
}
