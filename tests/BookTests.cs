/*
 * Checks the BookScene by pressing its buttons and clicking the book through Game. Each check
 * compares the shown Text and Image with the page files under Resources/MarineLife next to the
 * test binaries. Each test starts the scene afresh.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BookTests
{
    /// <summary>
    /// Reads the file on every call; if a page file is missing, File.ReadAllText throws and the
    /// test fails.
    /// </summary>
    static string Page(string name) => File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "MarineLife", name + ".txt"));
    static Text BookText => Game.Get<Text>("Book Text");
    static Image Picture => Game.Get<Image>("Marine Image");

    [Fact]
    public void PagesWrapBothWaysAndShowTheirOwnText()
    {
        Game.Start("BookScene");
        Assert.Equal(("Abalone", Page("Abalone")), (Picture.sprite.name, BookText.text));
        Game.Button("Next Page");
        Assert.Equal(("GreenCrab", Page("GreenCrab")), (Picture.sprite.name, BookText.text));
        // Two more Next presses from GreenCrab come back to Abalone, and Previous from Abalone
        // gives Seastar, so the book cycles through three pages: Abalone, GreenCrab, Seastar.
        Game.Button("Next Page");
        Game.Button("Next Page");
        Assert.Equal("Abalone", Picture.sprite.name);
        Game.Button("Previous Page");
        Assert.Equal(("Seastar", Page("Seastar")), (Picture.sprite.name, BookText.text));
    }

    [Fact]
    public void StyleSwitchSwapsThePicturesAndItsLabel()
    {
        Game.Start("BookScene");
        Text label = Game.Find("Switch Style").GetComponentInChildren<Text>();
        Sprite realistic = Picture.sprite;
        Game.Button("Switch Style");
        Assert.Equal("Switch to realistic images", label.text);
        // The other style uses a different sprite object with the same name, and switching back
        // restores the very first sprite.
        Assert.NotSame(realistic, Picture.sprite);
        Assert.Equal(realistic.name, Picture.sprite.name);
        Game.Button("Switch Style");
        Assert.Equal("Switch to low-poly images", label.text);
        Assert.Same(realistic, Picture.sprite);
    }

    [Fact]
    public void InfoButtonTogglesTheInfoTextAndAPageChangeResetsIt()
    {
        Game.Start("BookScene");
        Text label = Game.Find("More Information").GetComponentInChildren<Text>();
        Game.Button("More Information");
        // The info text comes from the page's file with Info appended to its name, and the button
        // label changes to Physical Features.
        Assert.Equal((Page("AbaloneInfo"), "Physical Features"), (BookText.text, label.text));
        Game.Button("More Information");
        Assert.Equal((Page("Abalone"), "More Information"), (BookText.text, label.text));
        Game.Button("More Information");
        // Turning the page while the info text shows returns to the plain page text and the More
        // Information label.
        Game.Button("Previous Page");
        Assert.Equal((Page("Seastar"), "More Information"), (BookText.text, label.text));
    }

    [Fact]
    public void ClickingTheBookOpensItAndASecondClickPutsItBack()
    {
        Game.Start("BookScene");
        Transform book = Game.Find("Book").transform;
        Vector3 closed = book.position;
        Game.Click("Book");
        Assert.Equal(closed + new Vector3(0, 20, 20), book.position);
        Game.Click("Book");
        Assert.Equal(closed, book.position);
        Game.Click("Book");
        Assert.Equal(closed + new Vector3(0, 20, 20), book.position);
    }
}
