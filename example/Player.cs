// The player: does the Unity engine's part for the game's scripts. It builds the two scenes as
// Unity's scene files would hold them, runs frames and turns typed lines into clicks and drags.
// Arguments: [data folder] [scene]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using dorvero.model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for Unity's scene loading and frame loop. Start registers the two scene builders with
/// SceneManager, loads one and runs a frame. Input turns a typed line into a dropdown choice, a
/// button's onClick or a chain of pointer events on an object found by path, and then runs a frame.
/// Each frame walks the active tree from the scene root, parents first, sending Start once per
/// object (remembered in the shared started set) and then Update. After the frames, Print returns
/// the active tree as indented text with each object's text, dropdown options or card state, which
/// Main writes out for each console line.
/// </summary>
internal static class Player {
    /// <summary>
    /// Objects that have already had Start; never cleared, but scene builders make new objects, so
    /// a reloaded scene's objects still get Start.
    /// </summary>
    private static readonly HashSet<GameObject> started = new HashSet<GameObject>();

    private static void Main(string[] args) {
        // With no arguments this uses Application.persistentDataPath and the Launcher scene, and
        // prints the tree after the first frame.
        Console.Write(Start(args.Length > 0 ? args[0] : Application.persistentDataPath, args.Length > 1 ? args[1] : "Launcher"));
        for (string line; (line = Console.ReadLine()) != null;) {
            try {
                Console.Write(Input(line));
            } catch (Exception e) {
                // A failing line (unknown path, unparsable number, missing option) prints only the
                // exception's message and the loop reads on.
                Console.WriteLine(e.Message);
            }
        }
    }

    internal static string Start(string data, string scene) {
        Application.persistentDataPath = data;
        SceneManager.scenes["Launcher"] = Launcher;
        SceneManager.scenes["CardSystem"] = CardSystem;
        SceneManager.LoadScene(scene);
        return Frames(1);
    }

    // Carries out a typed line (command, PATH or N, then OPTION or "DX DY"), runs a frame or N.
    internal static string Input(string line) {
        // At most three words, so "drag Table/0 5 -7" gives drag, Table/0 and "5 -7", which is
        // split again below.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // The command plus its word count, e.g. "drag 3"; an empty line gives " 0", which matches
        // no form and gets the usage text.
        string form = words.FirstOrDefault() + " " + words.Length;
        if (form == "frames 2") {
            return Frames(int.Parse(words[1]));
        }
        // Find throws on a missing path, so target is null only for an unknown form.
        GameObject target = form == "select 3" || form == "click 2" || form == "drag 3" ? Find(words[1]) : null;
        PointerEventData pointer = new PointerEventData();
        if (target == null) {
            // Unknown forms get the usage text and run no frame.
            return "frames N\nselect PATH OPTION\nclick PATH\ndrag PATH DX DY\n";
        } else if (form == "select 3") {
            Dropdown dropdown = target.GetComponent<Dropdown>();
            // First throws when no option has that text, leaving the value unchanged.
            dropdown.value = dropdown.options.IndexOf(dropdown.options.First(o => o.text == words[2]));
        } else if (form == "click 2" && target.GetComponent<Button>() != null) {
            target.GetComponent<Button>().onClick.Invoke();
        } else {
            // A click keeps (0,0); "5 -7" gives {5, -7}, and a single number makes the next line
            // throw.
            float[] delta = form == "drag 3" ? words[2].Split(' ').Select(float.Parse).ToArray() : new float[2];
            pointer.delta = new Vector2(delta[0], delta[1]);
            // The same pointer goes down, then begin drag and drag, then up, each to the nearest
            // handler up the parents.
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(pointer));
            if (form == "drag 3") {
                Send<IBeginDragHandler>(target, h => h.OnBeginDrag(pointer));
                Send<IDragHandler>(target, h => h.OnDrag(pointer));
            }
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(pointer));
        }
        return Frames(1);
    }

    // PATH names active children from the root by name or index, as in Table/0/Menu/Flip.
    internal static GameObject Find(string path) {
        // The path starts below the root, so the root itself is never named.
        GameObject found = SceneManager.root;
        foreach (string part in path.Split('/')) {
            List<GameObject> children = Children(found);
            // Digits are indices among active children only, so hiding a sibling shifts them; an
            // index out of range gives null and the throw.
            found = (int.TryParse(part, out int i) ? children.ElementAtOrDefault(i) : children.Find(c => c.name == part))
                ?? throw new ArgumentException("No object at " + path);
        }
        return found;
    }

    private static List<GameObject> Children(GameObject parent) {
        // Find, Frame and Print all skip inactive children, so a hidden subtree gets no Start or
        // Update and is not printed.
        return parent.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeSelf).ToList();
    }

    // Hands the event to the nearest object up the parents that handles it.
    private static void Send<T>(GameObject target, Action<T> handle) {
        for (Transform t = target.transform; t != null; t = t.parent) {
            // If nothing up to the root handles T, the event is dropped.
            if (t.GetComponent<T>() != null) {
                handle(t.GetComponent<T>());
                return;
            }
        }
    }

    private static string Frames(int count) {
        for (int i = 0; i < count; i++) {
            Frame(SceneManager.root);
        }
        return Print(SceneManager.root, "");
    }

    // Each active object gets Start on its first frame, then Update; parents before children.
    private static void Frame(GameObject target) {
        // Add is true only the first time, so Start comes before the first Update.
        if (started.Add(target)) {
            target.SendMessage("Start");
        }
        target.SendMessage("Update");
        // Children are listed after this object's Update, so a child added or shown during that
        // Update gets its frame in the same pass.
        Children(target).ForEach(Frame);
    }

    private static string Print(GameObject target, string indent) {
        string text = indent + target.name;
        Dropdown dropdown = target.GetComponent<Dropdown>();
        Card card = target.GetComponent<CardBehaviour>()?.card;
        // Text goes before dropdown, and dropdown before card; each line shows at most one of
        // them.
        if (target.GetComponent<Text>() != null) {
            text += ": " + target.GetComponent<Text>().text;
        } else if (dropdown != null) {
            text += " [" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]";
        } else if (card != null) {
            RectTransform rect = (RectTransform)target.transform;
            // A card object is expected to carry an Image with a sprite.
            Texture2D shown = target.GetComponent<Image>().sprite.texture;
            text += $": face {(card.IsFaceUp ? "up" : "down")} {Path.GetFileName(card.ActiveImage.Path)}, sprite {shown.width}x{shown.height}"
                + $", size {rect.sizeDelta.x}x{rect.sizeDelta.y}, at {rect.anchoredPosition.x},{rect.anchoredPosition.y}, rotation {rect.rotation}";
        }
        // Each level down adds two spaces.
        return text + "\n" + string.Concat(Children(target).Select(c => Print(c, indent + "  ")));
    }

    private static GameObject Launcher() {
        // Children are listed in the order Child adds them, which fixes their indices in paths.
        GameObject root = new GameObject("Launcher"), games = Child(root, "Games");
        GameLauncherBehaviour launcher = root.AddComponent<GameLauncherBehaviour>();
        launcher.GamesDropdown = games.AddComponent<Dropdown>();
        // The caption is set here because the dropdown writes into captionText whenever its
        // options or value change.
        launcher.GamesDropdown.captionText = Child(games, "Label").AddComponent<Text>();
        launcher.VersionText = Child(root, "Version").AddComponent<Text>();
        launcher.AddButton = Child(root, "Add").AddComponent<Button>();
        launcher.PlayButton = Child(root, "Play").AddComponent<Button>();
        return root;
    }

    // The card prefab stays out of the scene; CardLoader copies it onto the table.
    private static GameObject CardSystem() {
        GameObject root = new GameObject("CardSystem"), card = new GameObject("Card"), menu = Child(card, "Menu");
        CardLoader loader = root.AddComponent<CardLoader>();
        card.AddComponent<Image>();
        card.AddComponent<Dragable>();
        CardBehaviour behaviour = card.AddComponent<CardBehaviour>();
        // Clicking the card toggles its Menu child.
        card.AddComponent<ShowObjectOnClick>().showObject = menu;
        behaviour.FlipButton = Child(menu, "Flip").AddComponent<Button>();
        behaviour.RotateButton = Child(menu, "Rotate").AddComponent<Button>();
        // Private serialized fields, set as Unity's scene loading does.
        typeof(CardLoader).GetField("cardPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, card);
        // Copies go under Table, so cards are reached as Table/0, Table/1 and so on.
        typeof(CardLoader).GetField("parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, Child(root, "Table"));
        return root;
    }

    private static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
