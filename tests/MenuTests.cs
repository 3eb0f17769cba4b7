/*
 * Builds the main menu scene and steps the engine host to check the menu's panel swaps, the name
 * and prefs given to a first-time player, and the global highscore list. The list is served by the
 * local score server from scores.txt, and which list is fetched depends on the input the player
 * chooses. Tests that fetch scores start the server for their own duration only.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest {
	/// <summary>
	/// The expected highscore lists below are the records in this file.
	/// </summary>
	static string scores = Path.Combine(AppContext.BaseDirectory, "scores.txt");

	[Fact]
	public void PanelsSwapOnceTheirAnimationEnds () {
		var menu = new MainMenuScene().menu;
		EngineHost.Run(1);
		menu.closeIntro();
		// 0.3 s is 15 frames, short of the 0.5 s menu clips, so the intro panel is still up.
		EngineHost.Run(0.3f);
		Assert.True(menu.introPanel.activeSelf);
		EngineHost.Run(0.5f);
		Assert.False(menu.introPanel.activeSelf);
		Assert.True(menu.highscorePanel.activeSelf && menu.levelPanel.activeSelf && menu.optionsPanel.activeSelf);
		Assert.False(menu.usernamePanel.activeSelf);

		menu.showUsernamePanel();
		EngineHost.Run(1.2f);
		Assert.True(menu.usernamePanel.activeSelf);
		Assert.False(menu.optionsPanel.activeSelf);
		PlayerPrefs.SetString("playername", "Zed");
		menu.showOptionsPanel();
		EngineHost.Run(1.2f);
		Assert.True(menu.optionsPanel.activeSelf);
		// MenuPanel clears transitionInProgress on the frame its animation stops playing.
		Assert.False(menu.usernamePanel.activeSelf || menu.transitionInProgress);
		Assert.Equal("Zed", menu.playername2.text);
	}

	[Fact]
	public void NewPlayerGetsANameAndPrefsOnce () {
		var menu = new MainMenuScene().menu;
		var name = PlayerPrefs.GetString("playername");
		// The name is "CB" followed by one to five digits, with no leading zero.
		Assert.Matches("^CB[1-9][0-9]{0,4}$", name);
		Assert.Equal(name, menu.playername.text);
		Assert.Equal(name, menu.playername2.text);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));

		// Reset clears all prefs, so the second scene sees only the name and music setting that
		// are set next.
		EngineHost.Reset();
		PlayerPrefs.SetString("playername", "Zed");
		PlayerPrefs.SetInt("music", 0);
		menu = new MainMenuScene().menu;
		Assert.Equal("Zed", menu.playername.text);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void HighscoresListTheChosenInput () {
		using var server = ScoreServer.Start(port, scores);
		var menu = new MainMenuScene().menu;
		// A download holds the frame until it is done, so one step is enough to fill the lists.
		Step();
		Assert.Equal("Cy\nAnn\nBo\n", menu.globalplayersText.text);
		Assert.Equal("150\n120\n90\n", menu.globalscoresText.text);
		Assert.Equal("7\nOminous Office\nBleak Bedroom\n", menu.globaltimesText.text);

		Cardboard.SDK.CardboardTriggered = true;
		Step();
		Assert.Equal(1, PlayerPrefs.GetInt("gear_gaze"));
		Assert.Equal("Eve\nDee\n", menu.globalplayersText.text);
		Assert.Equal("Playground Panic\nCreepy Christmas\n", menu.globaltimesText.text);
	}

	[Fact]
	public void UnreachableServerLeavesTheRetrievingText () {
		var menu = new MainMenuScene().menu;
		// No server listens on the proxy port, so the request fails and the placeholder text
		// stays.
		Step();
		Assert.Equal("Retrieving Global Highscore List.", menu.globalplayersText.text);
		Assert.Empty(menu.globalscoresText.text);
	}

	[Fact]
	public void GamepadAChoosesTheGamepadListOnce () {
		PlayerPrefs.SetInt("gear_gamepad", 1);
		PlayerPrefs.SetInt("pc_keyboard", 1);
		var menu = new MainMenuScene().menu;
		foreach (var pref in new[] { "gear_gaze", "gear_gamepad", "pc_keyboard", "pc_gamepad" }) {
			Assert.Equal(0, PlayerPrefs.GetInt(pref));
		}
		Step();
		// The server starts only after the first frame. The list checked next can therefore come
		// only from a request made after A is pressed.
		using var server = ScoreServer.Start(port, scores);
		OVRGamepadController.pressed.Add(OVRGamepadController.Button.A);
		Step();
		Assert.Equal(1, PlayerPrefs.GetInt("gear_gamepad"));
		Assert.Equal("Cy\nAnn\nBo\n", menu.globalplayersText.text);

		OVRGamepadController.pressed.Clear();
		// Once the gamepad is chosen, a mouse click does not switch the choice to gaze.
		Input.Hold(0, true);
		Step();
		Assert.Equal(0, PlayerPrefs.GetInt("gear_gaze"));
	}
}
