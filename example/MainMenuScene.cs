// The start: does the engine's part and no more. It builds the main menu scene as the game lays it
// out, with the project's scripts and the fields a scene sets, and runs a short session in it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainMenuScene {
	public Fadesphere fadesphere;
	public GameManager gameManager;
	public MenuController menu;
	public ControlsDisplayer controls;
	public FloorMarker floorMarker;
	public GameObject startButton, levelButton;

	/// <summary>
	/// Each object that gets fields is built inactive and switched on only after those fields are
	/// set, because activation is what sends OnEnable to its components. The fadesphere and the
	/// GameManager are activated before the canvas gets its MenuController.
	/// </summary>
	public MainMenuScene () {
		var sphere = Inactive("fadesphere");
		sphere.AddComponent<Renderer>();
		fadesphere = sphere.AddComponent<Fadesphere>();
		sphere.SetActive(true);

		var canvas = Inactive("MenuCanvas");
		var manager = Inactive("GameManager");
		gameManager = manager.AddComponent<GameManager>();
		gameManager.mainMenuScene = canvas;
		manager.SetActive(true);

		menu = canvas.AddComponent<MenuController>();
		menu.gamemanager = gameManager;
		menu.menuin = new AnimationClip { name = "menuin", length = 0.5f };
		menu.menuout = new AnimationClip { name = "menuout", length = 0.5f };
		menu.introPanel = Panel("IntroPanel");
		// Panel() leaves every panel inactive, so the intro panel is the only one shown at the
		// start.
		menu.introPanel.SetActive(true);
		menu.levelPanel = Panel("LevelPanel");
		menu.highscorePanel = Panel("HighscorePanel");
		menu.usernamePanel = Panel("UsernamePanel");
		menu.optionsPanel = Panel("OptionsPanel");
		menu.highscore = Label("Highscore");
		menu.playername = Label("Playername");
		menu.playername2 = Label("Playername2");
		menu.globalplayersText = Label("GlobalPlayers");
		menu.globalscoresText = Label("GlobalScores");
		menu.globaltimesText = Label("GlobalTimes");
		// The canvas must be active before the first frame: each MenuPanel's Start looks it up
		// with GameObject.Find, which returns only active objects.
		canvas.SetActive(true);

		new GameObject("InputChooser").AddComponent<InputChooser>();
		controls = new GameObject("Controls").AddComponent<ControlsDisplayer>();
		// The hint objects start hidden, so a hint is shown only if a script later activates it.
		controls.pcgamepad = Inactive("PcGamepadHint");
		controls.pckeyboard = Inactive("PcKeyboardHint");
		controls.geargamepad = Inactive("GearGamepadHint");
		controls.geargaze = Inactive("GearGazeHint");

		// The object named Camera carries the FloorMarker. It sits at y 1.6, the same height as
		// the buttons, so turning toward a button at (0, 1.6, 3) gives a level forward of (0, 0,
		// 1).
		floorMarker = new GameObject("Camera").AddComponent<FloorMarker>();
		floorMarker.transform.position = new Vector3(0, 1.6f, 0);
		floorMarker.marker = new GameObject("FloorMarker").transform;
		floorMarker.guimarker = new GameObject("MenuMarker").transform;
		// The floor is a 20 by 0.1 by 20 box centred at the origin on layer 8, so its top face is
		// at y 0.05.
		var floor = new GameObject("Floor") { layer = 8 };
		floor.AddComponent<BoxCollider>().size = new Vector3(20, 0.1f, 20);
		// The buttons are 1 wide, so the start button covers x -0.5 to 0.5 and the level button
		// covers x 1 to 2. A gaze ray aimed at one of them does not pass through the other.
		startButton = MenuButton("StartButton", new Vector3(0, 1.6f, 3), menu.closeIntro);
		levelButton = MenuButton("Level1Button", new Vector3(1.5f, 1.6f, 3), () => gameManager.LoadLevel(1));
	}

	// Components are added to an inactive object; activating it calls their OnEnable.
	public static GameObject Inactive (string name) {
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>
	/// Each panel gets an Animation, which MenuPanel polls to end the menu's transition, and it
	/// starts inactive.
	/// </summary>
	static GameObject Panel (string name) {
		var panel = Inactive(name);
		panel.AddComponent<Animation>();
		panel.AddComponent<MenuPanel>();
		return panel;
	}

	static Text Label (string name) => new GameObject(name).AddComponent<Text>();

	/// <summary>
	/// A click reaches the listener only through OculusGuiElement, which invokes the Button's
	/// onClick. Layer 5 and the box give the gaze ray something to hit.
	/// </summary>
	static GameObject MenuButton (string name, Vector3 position, UnityAction click) {
		var button = new GameObject(name) { layer = 5 };
		button.transform.position = position;
		button.AddComponent<BoxCollider>().size = new Vector3(1, 0.4f, 0.1f);
		button.AddComponent<Button>().onClick.AddListener(click);
		button.AddComponent<OculusGuiElement>();
		return button;
	}

	// Turns the camera to a button and taps: mouse button 0 is down for one frame.
	public void Tap (GameObject button) {
		floorMarker.transform.LookAt(button.transform.position);
		// Input keeps last frame's state in a separate set that is updated at the end of each
		// step. The button is therefore "down" only in the one frame run here, and releasing it
		// afterwards keeps a second click from being seen.
		Input.Hold(0, true);
		EngineHost.Run(Time.deltaTime);
		Input.Hold(0, false);
	}

	void Print (string step) {
		Console.WriteLine("== " + step);
		Console.WriteLine("player " + PlayerPrefs.GetString("playername") + "; inputs " + string.Join(", ", new[] { "gear_gaze", "gear_gamepad", "pc_keyboard", "pc_gamepad" }.Select(pref => pref + "=" + PlayerPrefs.GetInt(pref))));
		Console.WriteLine("hints shown: " + string.Join(", ", new[] { controls.pcgamepad, controls.pckeyboard, controls.geargamepad, controls.geargaze }.Where(hint => hint.activeSelf).Select(hint => hint.name)));
		var panels = new[] { menu.introPanel, menu.levelPanel, menu.highscorePanel, menu.usernamePanel, menu.optionsPanel };
		// The implicit bool turns false once the MenuController or its canvas is destroyed, as
		// happens when a level loads.
		Console.WriteLine("panels shown: " + (menu ? string.Join(", ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name)) : "none, the menu is removed"));
		// The trailing newline is trimmed before splitting, so "Cy\nAnn\nBo\n" gives three rows,
		// not four, and an empty text gives one empty cell.
		var columns = new[] { menu.globalplayersText, menu.globalscoresText, menu.globaltimesText }.Select(column => column.text.TrimEnd('\n').Split('\n')).ToArray();
		// The row count comes from the players column, and shorter columns are padded with "". For
		// example, "Retrieving Global Highscore List." prints as one row with two empty cells.
		for (int i = 0; i < columns[0].Length; i++) {
			Console.WriteLine("  " + string.Join(" | ", columns.Select(column => i < column.Length ? column[i] : "")));
		}
		Console.WriteLine("loaded level " + Application.loadedLevel + ", scene " + Application.loadedLevelName);
	}

	static void Main () {
		var scene = new MainMenuScene();
		// One second is 50 frames of 0.02 s, which lets every script run Start and lets the first
		// highscore request finish.
		EngineHost.Run(1);
		scene.Print("main menu, gamepad highscores");
		scene.Tap(scene.startButton);
		EngineHost.Run(1.5f);
		scene.Print("gaze-click on the start button");
		scene.Tap(scene.levelButton);
		// 15.5 seconds is long enough for the fade, the menu's removal and the level load, which
		// ScriptTests sees arrive about 15 seconds after LoadLevel.
		EngineHost.Run(15.5f);
		scene.Print("gaze-click on level 1");
	}
}
