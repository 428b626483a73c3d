/*
 * Runs the launcher screen. On start it shows the version, seeds the default game with example
 * cards and lists each games folder in a dropdown, and it refreshes the list periodically so that
 * folders added outside the app appear. Play stores the chosen name for CardLoader and loads the
 * card scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;
using System;

public class GameLauncherBehaviour : MonoBehaviour {
    public static readonly String DEFAULT_GAME = "Memory";
	/// <summary>
	/// Static so it survives the scene change; it stays null until Play is pressed.
	/// </summary>
	public static String selectedGame;
	public Dropdown GamesDropdown;
    public Text VersionText;
	public Button AddButton;
	public Button PlayButton;
	
	private Dropdown.OptionData m_NewData;
    private List<Dropdown.OptionData> m_Options = new List<Dropdown.OptionData>();
    private string gamesDirectory;
    private int updateIntervall = 300;
    private int count;
    
    void Start() {
		VersionText.text = "Version: " + Application.version;
        AddButton.onClick.AddListener(Add);   
        PlayButton.onClick.AddListener(Play);
        gamesDirectory = Path.Combine(Application.persistentDataPath, "games");
        CopyMemoryGameToFolder(Path.Combine(gamesDirectory, DEFAULT_GAME));
        UpdateGameList();
	}

	private void UpdateGameList() {
        string selected = GamesDropdown.captionText.text;
		GamesDropdown.ClearOptions();
        string[] directories = Directory.GetDirectories(gamesDirectory);
        foreach(var directory in directories) {
            m_NewData = new Dropdown.OptionData();
            m_NewData.text = Path.GetFileName(directory);
            m_Options.Add(m_NewData);
        }
        GamesDropdown.options = m_Options;
        // Keeps the previous selection by name; FindIndex gives -1 when that name is gone, and Max
        // turns this into the first entry.
        GamesDropdown.value = Math.Max(0, m_Options.FindIndex(o => o.text == selected));
	}

    private void CopyMemoryGameToFolder(String gamePath) {
        CopyExampleCard(gamePath, "haus");
        CopyExampleCard(gamePath, "herz");
        CopyExampleCard(gamePath, "mann");
        CopyExampleCard(gamePath, "mann_rot");
    }

    private void CopyExampleCard(String gamePath, String card) {
        // Both copies, card.png and card2.png, are made only when card.png is missing, so each
        // picture forms a pair and existing files stay untouched.
        if(!File.Exists(Path.Combine(gamePath, card + ".png"))) {
            Directory.CreateDirectory(gamePath);
            File.Copy(Path.Combine(Application.streamingAssetsPath, "Sprites", card + ".png"), Path.Combine(gamePath, card + ".png"));
            if(!File.Exists(Path.Combine(gamePath, card + "2.png"))) {
                File.Copy(Path.Combine(Application.streamingAssetsPath, "Sprites", card + ".png"), Path.Combine(gamePath, card + "2.png"));
            }
        }
    }
	
	void Add(){
        // UseShellExecute lets the system open the folder in its file browser.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(gamesDirectory) { UseShellExecute = true });
	}
	
	void Play(){
		selectedGame = GamesDropdown.captionText.text;
		SceneManager.LoadScene("CardSystem");
	}

    private void Update() {
        // The count starts at 0 and must exceed 300, so the first refresh comes on frame 302 and
        // each later one 301 frames after the last.
        if(count > updateIntervall) {
            UpdateGameList();
            count = 0;
        }
        count++;
    }
}
