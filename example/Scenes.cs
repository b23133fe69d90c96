using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: just the objects that the scripts look up or are given, with the
/// scripts attached and their fields set as a scene would set them, and no art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddBuilder("Menu", Menu);
        SceneManager.AddBuilder("Tutorial", Tutorial);
        SceneManager.AddBuilder("Transition", Transition);
        SceneManager.AddBuilder("BookScene", BookScene);
    }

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
        label.gameObject.SetActive(active);
        return label;
    }

    static Button UIButton(string name, string label = null, Transform parent = null)
    {
        Button button = Make(name, Vector3.zero, parent).AddComponent<Button>();
        if (label != null) Label(name + " Text", label, button.transform);
        return button;
    }

    static void MenuItem(string name, float y, Action<MainMenu> flag)
    {
        GameObject item = Make(name, new Vector3(0, y, 0));
        flag(item.AddComponent<MainMenu>());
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
        fullScreen.onClick.AddListener(fullScreen.gameObject.AddComponent<GE_ToggleFullScreenUI>().OnButton_ToggleFullScreen);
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
        BookSceneButtonsScript book = Make("Book Buttons", Vector3.zero).AddComponent<BookSceneButtonsScript>();
        book.switchResButton = UIButton("Switch Style", "Switch to low-poly images");
        book.nextPageButton = UIButton("Next Page", "Next");
        book.prevPageButton = UIButton("Previous Page", "Previous");
        book.infoButton = UIButton("More Information", "More Information");
        book.marineImage = Make("Marine Image", Vector3.zero).AddComponent<Image>();
        book.bookText = Label("Book Text", "");

        GameObject closedBook = Make("Book", new Vector3(0, -10, 0));
        closedBook.AddComponent<BoxCollider>();
        ViewBookScript view = closedBook.AddComponent<ViewBookScript>();
        view.buttonPageSwitch = book.nextPageButton.gameObject;
        view.buttonResSwitch = book.switchResButton.gameObject;

        MenuItem("Main", -5, m => m.isMain = true);
    }
}
