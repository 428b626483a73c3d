// The game's jobs, run through the player, and the rules they rest on, one test at a time.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts.image;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene root and Player's started set are static and shared, which is why the assembly turns
/// off parallel test runs.
/// </summary>
public class JobTests {
    // Starts the launcher on a new data folder with these games, two 30×20 pictures each.
    private static string Start(params string[] games) {
        // A new temporary folder per test, so no test sees games seeded by another.
        string data = Directory.CreateTempSubdirectory().FullName;
        foreach (string game in games) {
            Directory.CreateDirectory(Path.Combine(data, "games", game));
            File.Copy("wide.png", Path.Combine(data, "games", game, "a.png"));
            File.Copy("wide.png", Path.Combine(data, "games", game, "b.png"));
        }
        // Runs one frame, so the launcher has already had Start and Update.
        Player.Start(data, "Launcher");
        return data;
    }

    private static void Play() {
        Start();
        Player.Input("click Play");
    }

    private static string[] Games() {
        // Sorted, so the result does not depend on the order in which the launcher lists folders.
        return SceneManager.root.GetComponentInChildren<Dropdown>().options.Select(o => o.text).Order().ToArray();
    }

    private static CardBehaviour[] Cards() {
        return SceneManager.root.GetComponentsInChildren<CardBehaviour>();
    }

    [Fact]
    public void LauncherSeedsMemoryWithoutOverwritingAndListsEveryGame() {
        // Memory's eight pictures are present though this test never writes them, so the launcher
        // seeded them.
        string data = Start("Other"), herz = Path.Combine(data, "games", "Memory", "herz.png");
        string[] memory = { "haus.png", "haus2.png", "herz.png", "herz2.png", "mann.png", "mann2.png", "mann_rot.png", "mann_rot2.png" };
        Assert.Equal(memory.Order(), Directory.GetFiles(Path.GetDirectoryName(herz)).Select(Path.GetFileName).Order());
        Assert.Equal(new[] { "Memory", "Other" }, Games());
        Assert.Equal("Version: " + Application.version, Player.Find("Version").GetComponent<Text>().text);
        File.WriteAllText(herz, "mine");
        // A second start must leave the changed file alone.
        Player.Start(data, "Launcher");
        Assert.Equal("mine", File.ReadAllText(herz));
    }

    [Fact]
    public void LauncherListsAnAddedGameWithin301Frames() {
        Directory.CreateDirectory(Path.Combine(Start(), "games", "Added"));
        // After the first frame and 300 more, the new folder is still not listed; the next frame
        // lists it.
        Player.Input("frames 300");
        Assert.Equal(new[] { "Memory" }, Games());
        Player.Input("frames 1");
        Assert.Equal(new[] { "Added", "Memory" }, Games());
        foreach (string game in Games()) {
            Player.Input("select Games " + game);
            // The choice must survive a full rescan: the caption still shows the chosen game.
            Player.Input("frames 301");
            Assert.Equal(game, Player.Find("Games/Label").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void AddOpensTheGamesFolder() {
        string data = Start(), opened = Path.Combine(data, "opened");
        // The script writes to a .new file and then moves it, so the test never reads a
        // half-written file.
        File.WriteAllText(data + "/xdg-open", $"#!/bin/sh\necho \"$1\" > {opened}.new && mv {opened}.new {opened}\n");
        File.SetUnixFileMode(data + "/xdg-open", UnixFileMode.UserRead | UnixFileMode.UserExecute);
        // Putting the folder first on PATH makes this script the one found; the change lasts for
        // later tests.
        Environment.SetEnvironmentVariable("PATH", data + ":" + Environment.GetEnvironmentVariable("PATH"));
        Player.Input("click Add");
        // Polls up to 100 times, 100 ms apart (about 10 s), until the script has written the file.
        for (int i = 0; i < 100 && !File.Exists(opened); i++) {
            Thread.Sleep(100);
        }
        Assert.Equal(Path.Combine(data, "games") + "\n", File.ReadAllText(opened));
    }

    [Fact]
    public void PlayLaysTheChosenGameFaceDownAndTheCardSceneAloneLaysMemory() {
        string data = Start("Other");
        Player.Input("select Games Other");
        Player.Input("click Play");
        Sprite back = Cards()[0].GetComponent<Image>().sprite;
        // Two pictures give two cards, both showing a 200×300 back.
        Assert.Equal((2, 200, 300), (Cards().Length, back.texture.width, back.texture.height));
        // Each card shares the one back sprite and takes the picture's 30×20 size.
        Assert.All(Cards(), c => Assert.Equal((false, back, new Vector2(30, 20)), (c.card.IsFaceUp, c.GetComponent<Image>().sprite, c.GetComponent<RectTransform>().sizeDelta)));
        // With the static selection cleared, the CardSystem scene alone lays Memory's eight
        // pictures.
        GameLauncherBehaviour.selectedGame = null;
        Player.Start(data, "CardSystem");
        Assert.Equal(8, Cards().Length);
    }

    [Fact]
    public void ClickTogglesTheMenuAndDragMovesTheCard() {
        Play();
        GameObject menu = Cards()[0].GetComponent<ShowObjectOnClick>().showObject;
        Assert.False(menu.activeSelf);
        // A click sends pointer down and up with zero delta and shows the menu; the two drags then
        // add up: (5,-7) + (1,1) = (6,-6).
        Player.Input("click Table/0");
        Player.Input("drag Table/0 5 -7");
        Player.Input("drag Table/0 1 1");
        Assert.Equal(new Vector2(6, -6), Cards()[0].GetComponent<RectTransform>().anchoredPosition);
        Assert.True(menu.activeSelf);
        Player.Input("click Table/0");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void FlipTurnsOnlyThatCard() {
        Play();
        CardBehaviour card = Cards()[1];
        Player.Input("click Table/1");
        Player.Input("click Table/1/Menu/Flip");
        Assert.Equal(new[] { card }, Cards().Where(c => c.card.IsFaceUp));
        // The face must be the very sprite the proxy gives for that image.
        Assert.Same(SpriteProxyFactory.SpriteProxyInstance.Sprite(card.card.FaceImage), card.GetComponent<Image>().sprite);
        Player.Input("click Table/1/Menu/Flip");
        Assert.DoesNotContain(Cards(), c => c.card.IsFaceUp);
    }

    [Fact]
    public void RotateTurnsOnlyThatCardAQuarter() {
        Play();
        Player.Input("click Table/2");
        Player.Input("click Table/2/Menu/Rotate");
        // A quarter turn about z: sin 45° = cos 45° ≈ 0.70711, so z and w are both 0.70711.
        Assert.Equal("(0.00000, 0.00000, 0.70711, 0.70711)", Cards()[2].transform.rotation.ToString());
        // All other cards keep the identity rotation, w = 1.
        Assert.Single(Cards(), c => c.transform.rotation.w != 1);
        for (int i = 0; i < 3; i++) {
            Player.Input("click Table/2/Menu/Rotate");
        }
        // Four quarter turns make a full turn, whose w is -1 (cos 180°), so only its size is
        // compared, to 5 places.
        Assert.Equal(1, Math.Abs(Cards()[2].transform.rotation.w), 5);
    }
}
