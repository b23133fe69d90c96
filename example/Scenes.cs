/*
 * Builds each scene in code when it loads. Register gives SceneManager one builder per scene name,
 * and the builder for the loaded name creates the GameObjects, attaches the game's scripts and
 * fills their fields with the objects and values they need. Small helpers do the repeated work.
 * Make creates and parents an object at a local position, Label and UIButton add Text and Button
 * objects, and Box adds a box collider. Zone, MenuItem, AIBoat, MarkCube, Arrow, Location and Item
 * build on these for the recurring pieces.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: just the objects that the scripts look up or are given, with the
/// scripts attached and their fields set as a scene would set them, and no art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the names a load must use; one with no builder is only logged, and the current
    /// scene stays.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddBuilder("Menu", Menu);
        SceneManager.AddBuilder("Tutorial", Tutorial);
        SceneManager.AddBuilder("Transition", Transition);
        SceneManager.AddBuilder("BookScene", BookScene);
        SceneManager.AddBuilder("BoatChase", BoatChase);
        SceneManager.AddBuilder("Inspection", Inspection);
    }

    /// <summary>
    /// SetParent(null) leaves the object at the root; position is local, so a child's is relative
    /// to its parent, as with the camera at (0, 4, -10) from PlayerBoat.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.transform.localPosition = position;
        return o;
    }

    static Text Label(string name, string text, Transform parent = null, bool active = true)
    {
        Text label = Make(name, Vector3.zero, parent).AddComponent<Text>();
        label.text = text;
        // Inactive labels, such as Paused and Game Over, stay hidden until a script given them
        // turns them on.
        label.gameObject.SetActive(active);
        return label;
    }

    static Button UIButton(string name, string label = null, Transform parent = null)
    {
        Button button = Make(name, Vector3.zero, parent).AddComponent<Button>();
        // The caption is a child named after the button, e.g. "Next Page Text" under "Next Page",
        // while the button keeps the name the host's button command looks up.
        if (label != null) Label(name + " Text", label, button.transform);
        return button;
    }

    static BoxCollider Box(GameObject owner, Vector3 size, bool isTrigger = true)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = size;
        // Trigger by default, since Engine raises trigger messages only for pairs with at least
        // one trigger; pass false for solid objects such as the rock and the cubes.
        box.isTrigger = isTrigger;
        return box;
    }

    static void Zone(string name, string tag, Vector3 position, Vector3 size)
    {
        GameObject zone = Make(name, position);
        zone.tag = tag;
        Box(zone, size);
    }

    static void MenuItem(string name, float y, Action<MainMenu> flag)
    {
        GameObject item = Make(name, new Vector3(0, y, 0));
        // flag picks which MainMenu mode this item has, e.g. m => m.isQuit = true for Quit.
        flag(item.AddComponent<MainMenu>());
        // The collider is what lets Engine give this item mouse events; a default BoxCollider is a
        // solid one-unit cube.
        item.AddComponent<BoxCollider>();
        item.AddComponent<Renderer>();
        item.AddComponent<MouseHover>();
    }

    static void Menu()
    {
        MenuItem("Start", 3, m => m.isStart = true);
        MenuItem("Tutorial", 2, m => m.isTutorial = true);
        MenuItem("Book", 1, m => m.isBook = true);
        MenuItem("Quit", 0, m => m.isQuit = true);

        Button fullScreen = UIButton("Full Screen UI");
        // The listener is the toggle script's method on the same object, so pressing this button,
        // for instance with the host's button command, calls OnButton_ToggleFullScreen.
        fullScreen.onClick.AddListener(fullScreen.gameObject.AddComponent<GE_ToggleFullScreenUI>().OnButton_ToggleFullScreen);
        // The warning is a child of the button and starts hidden.
        Label("Full Screen Warning", "Full screen does not work in the editor", fullScreen.transform, false);

        Label("Text Package Title", "");
        Button assetName = UIButton("Asset Name");
        GE_UIResponder responder = assetName.gameObject.AddComponent<GE_UIResponder>();
        responder.m_PackageTitle = "Marine Life Patrol";
        assetName.onClick.AddListener(responder.OnButton_AssetName);

        Make("Menu Boat 1", new Vector3(-30, 0, 40)).AddComponent<EnemyRandomMovement>();
        Make("Menu Boat 2", new Vector3(30, 0, 60)).AddComponent<EnemyRandomMovement>();
        Make("Menu Boat 3", new Vector3(0, 0, 80)).AddComponent<FriendlyBoatScript>();
        Make("Standard Assets Check", Vector3.zero).AddComponent<CheckForStandardAssets>();
    }

    static void Tutorial()
    {
        MenuItem("Start", 1, m => m.isStart = true);
        MenuItem("Main", 0, m => m.isMain = true);
    }

    static void Transition()
    {
        MenuItem("Continue", 1, m => m.isContinue = true);
        MenuItem("Main", 0, m => m.isMain = true);
    }

    static void BookScene()
    {
        // The book's buttons, image and text are all made at the root and active here, unlike the
        // inspection scene's book, whose parts sit under Book Open.
        BookSceneButtonsScript book = Make("Book Buttons", Vector3.zero).AddComponent<BookSceneButtonsScript>();
        book.switchResButton = UIButton("Switch Style", "Switch to low-poly images");
        book.nextPageButton = UIButton("Next Page", "Next");
        book.prevPageButton = UIButton("Previous Page", "Previous");
        book.infoButton = UIButton("More Information", "More Information");
        book.marineImage = Make("Marine Image", Vector3.zero).AddComponent<Image>();
        book.bookText = Label("Book Text", "");

        // The closed book takes clicks through its default solid collider; its ViewBookScript is
        // given the Next Page and Switch Style buttons as GameObjects, not as Buttons.
        GameObject closedBook = Make("Book", new Vector3(0, -10, 0));
        closedBook.AddComponent<BoxCollider>();
        ViewBookScript view = closedBook.AddComponent<ViewBookScript>();
        view.buttonPageSwitch = book.nextPageButton.gameObject;
        view.buttonResSwitch = book.switchResButton.gameObject;

        MenuItem("Main", -5, m => m.isMain = true);
    }

    // The AI boats' prefab, held outside the scene: a trigger box all round as its look-out.
    static GameObject AIBoat<T>(string name, string tag) where T : MonoBehaviour, new()
    {
        GameObject boat = Engine.Hold(Make(name, Vector3.zero));
        boat.tag = tag;
        // The Rigidbody makes Engine treat colliders under the same body as one, so they never
        // trigger each other.
        boat.AddComponent<Rigidbody>();
        // A 6 by 2 by 6 trigger, so the look-out reaches 3 units either side of the boat in x and
        // z.
        Box(boat, new Vector3(6, 2, 6));
        boat.AddComponent<T>();
        return boat;
    }

    static void BoatChase()
    {
        // Scaled 20 times; it has no collider, so it takes no part in triggers.
        Make("WaterPlane", Vector3.zero).transform.localScale = new Vector3(20, 1, 20);
        // Made before the game manager, so that in a frame with Escape the manager's resets run last.
        GameObject player = Make("PlayerBoat", Vector3.zero);

        // GameManagerScript and UI_script share this object and reach the labels, boats and
        // parents only through the fields set here.
        GameObject manager = Make("GameManager", Vector3.zero);
        GameManagerScript game = manager.AddComponent<GameManagerScript>();
        game.textPause = Label("Pause Text", "Paused", null, false).gameObject;
        game.textGameOver = Label("Game Over Text", "Game Over", null, false).gameObject;
        game.enemyBoatParent = Make("Enemy Boats", Vector3.zero);
        game.enemyBoatPrefab = AIBoat<EnemyAIScript>("Enemy Boat", "EnemyBoat");
        game.friendlyBoatParent = Make("Friendly Boats", Vector3.zero);
        game.friendlyBoatPrefab = AIBoat<FriendlyAIScript>("Friendly Boat", "FriendlyBoat");
        UI_script hud = manager.AddComponent<UI_script>();
        hud.boatsInvestigatedText = Label("Boats Investigated", "");
        hud.pestsIdentifiedText = Label("Pests Identified", "");
        hud.scoreText = Label("Score", "");
        hud.daysPassedText = Label("Days Passed", "");
        hud.highScoreText = Label("High Score", "");

        // The player's 3 by 2 by 5 box is a trigger too, since Box defaults to one.
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        Box(player, new Vector3(3, 2, 5));
        game.playerBoat = player;
        PlayerBoatScript sailing = player.AddComponent<PlayerBoatScript>();
        sailing.textBoardPrompt = Label("Board Prompt", "Press Return to board", null, false).gameObject;
        sailing.gameManager = manager;
        sailing.countdownText = Label("Countdown", "", null, false);
        // The radius is a child under the player's Rigidbody, so Engine never pairs it with the
        // player's own box; it still meets other boats' look-out boxes.
        GameObject radius = Make("Boarding Radius", Vector3.zero, player.transform);
        Box(radius, new Vector3(2, 2, 4));
        radius.AddComponent<BoatRadiusScript>();
        GameObject camera = Make("Main Camera", new Vector3(0, 4, -10), player.transform);
        camera.AddComponent<ChaseCameraScript>().playerBoat = player;
        CompassRotationScript compass = Make("Compass", Vector3.zero).AddComponent<CompassRotationScript>();
        compass.playerBoat = player;
        compass.mainCam = camera;

        Make("Sun", new Vector3(300, 0, 0)).AddComponent<SunlightScript>();
        // Made with new GameObject rather than Make, so it gets no SetParent or position, only a
        // 200 by 20 RectTransform.
        var marker = new GameObject("Timer Marker");
        RectTransform rect = marker.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200, 20);
        TimerScript timer = marker.AddComponent<TimerScript>();
        timer.rect = rect;
        timer.scaleCube = Make("Timer Scale Cube", Vector3.zero);
        timer.scaleCube.transform.localScale = new Vector3(2, 1, 1);

        // Boundary walls are 10 thick and centred 95 out, so they cover 90 to 100 from the centre;
        // at 200 long they span -100 to 100. A boat heading north enters Boundary North at z 90.
        Zone("Boundary North", "Boundary", new Vector3(0, 0, 95), new Vector3(200, 10, 10));
        Zone("Boundary South", "Boundary", new Vector3(0, 0, -95), new Vector3(200, 10, 10));
        Zone("Boundary East", "Boundary", new Vector3(95, 0, 0), new Vector3(10, 10, 200));
        Zone("Boundary West", "Boundary", new Vector3(-95, 0, 0), new Vector3(10, 10, 200));
        // Out-of-bounds zones lie right behind the walls: centred 110 out and 20 thick, they cover
        // 100 to 120, and at 240 long they reach past the corners. A boat crossing z 100 moves
        // from Boundary North into Out Of Bounds North, and the two touch at exactly 100.
        Zone("Out Of Bounds North", "OutOfBounds", new Vector3(0, 0, 110), new Vector3(240, 10, 20));
        Zone("Out Of Bounds South", "OutOfBounds", new Vector3(0, 0, -110), new Vector3(240, 10, 20));
        Zone("Out Of Bounds East", "OutOfBounds", new Vector3(110, 0, 0), new Vector3(20, 10, 240));
        Zone("Out Of Bounds West", "OutOfBounds", new Vector3(-110, 0, 0), new Vector3(20, 10, 240));
        // The target has only a tag, lowercase "target", and no collider.
        Make("Target", new Vector3(0, 0, 12)).tag = "target";
        GameObject rock = Make("Rock", new Vector3(-30, 0, 30));
        rock.tag = "Obstacle";
        // The rock is solid, but it still triggers against any trigger box it overlaps, such as a
        // boat's look-out.
        Box(rock, new Vector3(4, 4, 4), false);
    }

    static GameObject MarkCube(string name, bool isGood, float x, GameObject camera, GameObject manager)
    {
        // Child of the camera at (x, -0.5, 2) local, so the legal cube (x -1) shows lower left
        // ahead of the view and the illegal one (x 1) lower right.
        GameObject cube = Make(name, new Vector3(x, -0.5f, 2), camera.transform);
        Box(cube, Vector3.one * 0.3f, false);
        markCubeScript mark = cube.AddComponent<markCubeScript>();
        mark.isGoodMarkCube = isGood;
        mark.gameManager = manager;
        // Starts inactive, so it takes no clicks until something turns it on.
        cube.SetActive(false);
        return cube;
    }

    // An arrow and its cube, both taking clicks; each turns the camera by angle about axis.
    static ArrowScript[] Arrow(string name, Vector3 position, Vector3 axis, float angle, GameObject camera)
    {
        GameObject arrow = Make(name, position, camera.transform);
        GameObject cube = Make(name + " Cube", Vector3.zero, arrow.transform);
        // Element 0 is the arrow's script and element 1 its cube's; Inspection relies on that
        // order.
        var scripts = new ArrowScript[2];
        int i = 0;
        foreach (GameObject part in new[] { arrow, cube })
        {
            // Both parts get a solid 0.2 box, so a click on either reaches an ArrowScript with the
            // same axis, angle and camera.
            Box(part, Vector3.one * 0.2f, false);
            ArrowScript script = scripts[i++] = part.AddComponent<ArrowScript>();
            script.axis = axis;
            script.rotationAngle = angle;
            script.mainCamera = camera;
        }
        return scripts;
    }

    static void Location(string name, float x, float z, GameObject camera, Transform locations)
    {
        // The marker lies flat 0.1 above the deck plane, a 1 by 0.1 by 1 solid box that can be
        // clicked.
        GameObject location = Make(name, new Vector3(x, 0.1f, z), locations);
        location.AddComponent<Renderer>();
        Box(location, new Vector3(1, 0.1f, 1), false);
        InspectionLocationScript script = location.AddComponent<InspectionLocationScript>();
        script.mainCamera = camera;
        script.startColour = new Texture { name = "Location" };
        script.flashColour = new Texture { name = "Location Flash" };
    }

    // An item of cargo: a collider, a Pivot child, and objectType 1 for legal or -1 for a pest.
    static GameObject Item(string name, Transform parent, Vector3 position, int objectType, Vector4 layoutTypes, GameObject camera)
    {
        GameObject item = Make(name, position, parent);
        // The box is 0.3 high and centred on the item, so the Pivot at y 0.15 sits on its top
        // face.
        Box(item, new Vector3(0.5f, 0.3f, 0.5f), false);
        Make("Pivot", new Vector3(0, 0.15f, 0), item.transform);
        InspectObjectScript script = item.AddComponent<InspectObjectScript>();
        script.mainCamera = camera;
        script.objectType = objectType;
        script.layoutTypes = layoutTypes;
        return item;
    }

    /// <summary>
    /// The stage, game manager and book scripts share one GameManager object, which the mark cubes
    /// and the book also get as gameManager.
    /// </summary>
    static void Inspection()
    {
        GameObject manager = Make("GameManager", Vector3.zero);
        InspectionStageScript stage = manager.AddComponent<InspectionStageScript>();
        InspectionGameManagerScript game = manager.AddComponent<InspectionGameManagerScript>();
        ButtonsScript book = manager.AddComponent<ButtonsScript>();

        GameObject camera = Make("Main Camera", new Vector3(0, 6, -8));
        // The camera sits 6 up and 8 back, pitched down 30 degrees; the cubes, arrows and
        // InspectObjectPos hang from it and move with it.
        camera.transform.rotation = Quaternion.Euler(30, 0, 0);
        camera.AddComponent<InspectionCameraScript>();
        stage.main_camera = camera;
        Make("InspectObjectPos", new Vector3(0, 0, 2), camera.transform);
        stage.markCubeGood = MarkCube("Legal Cube", true, -1, camera, manager);
        stage.markCubeBad = MarkCube("Illegal Cube", false, 1, camera, manager);
        // Up and down tilt about the x axis by 15 degrees either way, while left and right turn
        // about y by a quarter turn.
        ArrowScript[] up = Arrow("Up Arrow", new Vector3(0, 1, 3), Vector3.right, -15, camera);
        ArrowScript[] down = Arrow("Down Arrow", new Vector3(0, -1, 3), Vector3.right, 15, camera);
        ArrowScript[] left = Arrow("Left Arrow", new Vector3(-2, 0, 3), Vector3.up, -90, camera);
        ArrowScript[] right = Arrow("Right Arrow", new Vector3(2, 0, 3), Vector3.up, 90, camera);
        // All eight scripts, arrows and cubes alike, are told where the up and down arrows and
        // their cubes are, taking index 0 as arrow and 1 as cube.
        foreach (ArrowScript arrow in new[] { up, down, left, right }.SelectMany(a => a))
        {
            arrow.upArr = up[0].gameObject;
            arrow.upCb = up[1].gameObject;
            arrow.dwnArr = down[0].gameObject;
            arrow.dwnCb = down[1].gameObject;
        }

        stage.legalText = Label("Legal Text", "Legal", null, false).gameObject;
        stage.illegalText = Label("Illegal Text", "Illegal", null, false).gameObject;
        // The alert and score alert texts stay active but start fully transparent (alpha 0), so
        // they are hidden by colour rather than by SetActive.
        stage.alertText = Label("Alert Text", "This item has already been marked");
        stage.alertText.color = new Color(1, 1, 1, 0);
        stage.scoreAlertText = Label("Score Alert Text", "");
        stage.scoreAlertText.color = new Color(0, 0, 0, 0);
        game.textPause = Label("Pause Text", "Paused", null, false).gameObject;
        game.textGameOver = Label("Game Over Text", "Game Over", null, false).gameObject;

        stage.locations = Make("Locations", Vector3.zero);
        Location("Bow Location", 0, 3, camera, stage.locations.transform);
        Location("Stern Location", 0, -3, camera, stage.locations.transform);

        // The boarded boat in the depths that InspectionStageScript walks: boat, direction, height, item.
        stage.boardedBoat = Make("Boarded Boat", Vector3.zero);
        // Port and starboard sides sit 2 either side of the hull in x, with each deck 0.5 above
        // its side.
        Transform hull = Make("Hull", Vector3.zero, stage.boardedBoat.transform).transform;
        Transform port = Make("Port Side", new Vector3(-2, 0, 0), hull).transform;
        Transform portDeck = Make("Port Deck", new Vector3(0, 0.5f, 0), port).transform;
        // Each layout from 1 to 12 has one legal item and one pest: on the port deck 1, 2, 5 and 6,
        // in the crate 3, 4, 7 and 8, on the starboard deck 9 to 12.
        Item("Abalone", portDeck, new Vector3(0, 0, 1), 1, new Vector4(1, 2, 5, 6), camera);
        Item("GreenCrab", portDeck, new Vector3(0, 0, -1), -1, new Vector4(1, 2, 5, 6), camera);
        // The crate sits on the port side itself, not its deck, and has no collider; its container
        // script carries the same four layouts as the two items inside.
        GameObject crate = Make("Crate For Layouts 3, 4, 7 And 8", new Vector3(0, 0.5f, 2), port);
        crate.AddComponent<InspectionContainerScript>().layoutTypes = new Vector4(3, 4, 7, 8);
        Item("Abalone (2)", crate.transform, new Vector3(0, 0.2f, 0), 1, new Vector4(3, 4, 7, 8), camera);
        Item("Seastar", crate.transform, new Vector3(0, 0.2f, 0.5f), -1, new Vector4(3, 4, 7, 8), camera);
        Transform starboard = Make("Starboard Side", new Vector3(2, 0, 0), hull).transform;
        Transform starboardDeck = Make("Starboard Deck", new Vector3(0, 0.5f, 0), starboard).transform;
        GameObject esky = Make("Esky", new Vector3(0, 0, 2), starboardDeck);
        Box(esky, Vector3.one, false);
        // The lid rests on the esky's top face (the esky's unit box reaches y 0.5) and has its own
        // thin solid box.
        GameObject lid = Make("Esky Lid", new Vector3(0, 0.5f, 0), esky.transform);
        Box(lid, new Vector3(1, 0.1f, 1), false);
        lid.AddComponent<EskyLidScript>();
        Item("Abalone (3)", starboardDeck, new Vector3(0, 0, 0), 1, new Vector4(9, 10, 11, 12), camera);
        GameObject seastar = Item("Seastar (2)", starboardDeck, new Vector3(0, 0, -1), -1, new Vector4(9, 10, 11, 12), camera);
        GameObject model = Make("Seastar Model", Vector3.zero, seastar.transform);
        // Centred 0.1 up with height 0.2, the model's box spans y 0 to 0.2 and is wider than the
        // item's own 0.5 box.
        Box(model, new Vector3(0.8f, 0.2f, 0.8f), false).center = new Vector3(0, 0.1f, 0);
        model.AddComponent<modelScript>();
        Make("Test Object", Vector3.zero).AddComponent<TestObjectScript>();

        GameObject exit = Make("Exit Boat", new Vector3(0, 0, -4));
        Box(exit, Vector3.one, false);
        exit.AddComponent<ExitInspectionScript>();

        // The closed book holds the Open Book button; every other book control sits under Book
        // Open.
        GameObject closed = Make("Closed Book", Vector3.zero);
        book.bookClosed = closed;
        book.viewBookButton = UIButton("Open Book", "Open Book", closed.transform);
        book.bookOpen = Make("Book Open", Vector3.zero);
        Transform open = book.bookOpen.transform;
        book.closeBookButton = UIButton("Close Book", "Close Book", open);
        book.switchResButton = UIButton("Switch Style", "Switch to low-poly images", open);
        book.nextPageButton = UIButton("Next Page", "Next", open);
        book.prevPageButton = UIButton("Previous Page", "Previous", open);
        book.infoButton = UIButton("More Information", "More Information", open);
        book.marineImage = Make("Book Image", Vector3.zero, open).AddComponent<Image>();
        book.bookText = Label("Book Text", "", open);
        book.gameManager = manager;
        // Book Open is hidden only after all its children exist, so each starts inactive in
        // hierarchy; the host's button command refuses them until it is shown, since PressButton
        // needs an active Button.
        book.bookOpen.SetActive(false);
        // CopyOpenBook on the closed book is given both the open book's image and text and a
        // closed-book pair of its own.
        CopyOpenBook copy = closed.AddComponent<CopyOpenBook>();
        copy.openBookImage = book.marineImage;
        copy.openBookText = book.bookText;
        copy.closedBookImage = Make("Closed Book Image", Vector3.zero, closed.transform).AddComponent<Image>();
        copy.closedBookText = Label("Closed Book Text", "", closed.transform);
    }
}
