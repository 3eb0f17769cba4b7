/*
 * Checks the game's smaller scripts one at a time. Each test builds just the objects a script
 * needs, steps the engine host, and reads back prefs, level loads, materials, transforms, fills
 * and platform events.
 */
using System;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : EngineTest {

	[Fact]
	public void SplashAsksOnceForTheMainMenu () {
		new GameObject("Splash").AddComponent<LoadMainMenuScene>();
		Step();
		Assert.Equal(1, Application.loadedLevel);
		// loadedLevel is reset so that a second load request would show up during the next second.
		Application.loadedLevel = -1;
		EngineHost.Run(1);
		Assert.Equal(-1, Application.loadedLevel);
	}

	[Fact]
	public void HintsShowForEachChosenInput () {
		var controls = new MainMenuScene().controls;
		PlayerPrefs.SetInt("gear_gamepad", 1);
		PlayerPrefs.SetInt("pc_keyboard", 1);
		// The prefs are set after the scene is built and take effect on the next frame.
		Step();
		Assert.True(controls.geargamepad.activeSelf && controls.pckeyboard.activeSelf);
		Assert.False(controls.geargaze.activeSelf || controls.pcgamepad.activeSelf);
	}

	[Fact]
	public void GameManagerLoadsLevelsBehindTheFade () {
		new GameObject("loadlevelscene");
		var scene = new MainMenuScene();
		// A "loadlevelscene" object that exists before the scene is built is gone by the time the
		// constructor returns.
		Assert.Null(GameObject.Find("loadlevelscene"));
		Assert.Equal(0, scene.fadesphere.targetAlpha);

		new GameObject("loadlevelscene");
		new GameObject("Level3Scene");
		scene.gameManager.LoadLevel(1);
		Assert.Equal(1, scene.fadesphere.targetAlpha);
		// The timing runs as follows. The menu still exists at 0.9 s and is gone by 1.1 s. Loading
		// is still -1 at 14.9 s and becomes level 2 by 15.1 s, so LoadLevel(1) asks the engine for
		// index 2.
		EngineHost.Run(0.9f);
		Assert.True(scene.menu);
		EngineHost.Run(0.2f);
		Assert.False(scene.menu);
		Assert.Null(GameObject.Find("loadlevelscene") ?? GameObject.Find("Level3Scene"));
		Assert.Equal("loadinglevel", Application.loadedLevelName);
		Assert.Equal(0, scene.fadesphere.targetAlpha);
		EngineHost.Run(13.8f);
		Assert.Equal(-1, Application.loadedLevel);
		EngineHost.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);

		scene.gameManager.RestartLevel(3);
		// RestartLevel(3) loads index 4 after about one second. LoadMainMenu loads index 0 without
		// waiting.
		EngineHost.Run(1.02f);
		Assert.Equal(4, Application.loadedLevel);
		scene.gameManager.LoadMainMenu();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void FadesphereFadesOneUnitASecond () {
		var sphere = new GameObject("fadesphere");
		var material = sphere.AddComponent<Renderer>().material;
		var fade = sphere.AddComponent<Fadesphere>();
		fade.FadeOut();
		EngineHost.Run(0.5f);
		// At 0.5 s the alpha is 0.5, one unit per second. The upper bound of 1.02 allows one frame
		// of overshoot after 1.5 s.
		Assert.Equal(0.5f, material.GetColor("_Color").a, 3);
		EngineHost.Run(1);
		Assert.InRange(material.GetColor("_Color").a, 1, 1.02f);
		fade.FadeIn();
		EngineHost.Run(0.3f);
		Assert.Equal(0.7f, material.GetColor("_Color").a, 3);
	}

	[Fact]
	public void LoadingbarFillsWithElapsedTime () {
		var bar = new GameObject("Loadingbar");
		var image = bar.AddComponent<Image>();
		bar.AddComponent<Loadingbar>();
		EngineHost.Run(2.5f);
		// Half full after 2.5 s of simulated time.
		Assert.Equal(0.5f, image.fillAmount, 3);
	}

	[Fact]
	public void GazeMovesTheMarkersAndClicksTheButton () {
		var scene = new MainMenuScene();
		var marker = scene.floorMarker;
		marker.transform.LookAt(new Vector3(0, 0, 2));
		Step();
		// The camera at (0, 1.6, 0) looks toward (0, 0, 2) and meets the floor's top face at y
		// 0.05 after dropping 1.55, so z = 2 × 1.55 / 1.6 = 1.9375. The marker is expected 0.1
		// above that point. A y of -1000 means no button is under the gaze.
		Assert.Equal(new[] { 0, 0.15f, 1.9375f }, new[] { marker.marker.position.x, marker.marker.position.y, marker.marker.position.z }, (a, b) => Math.Abs(a - b) < 0.001f);
		Assert.Equal(-1000, marker.guimarker.position.y);

		marker.transform.LookAt(scene.startButton.transform.position);
		EngineHost.Run(1);
		Assert.Equal(MenuController.TransitionTarget.none, scene.menu.transitionTarget);
		scene.Tap(scene.startButton);
		Assert.Equal(MenuController.TransitionTarget.closeintro, scene.menu.transitionTarget);
		// The button's front face is at z 2.95. The menu marker is expected 0.2 nearer the camera
		// and facing along +z.
		Assert.Equal(2.75f, marker.guimarker.position.z, 3);
		Assert.Equal(1, marker.guimarker.forward.z, 3);
	}

	[Fact]
	public void MarkerShowsShootMaterialWhileFireIsHeld () {
		var changer = new GameObject("Marker").AddComponent<MarkerChanger>();
		changer.gameObject.AddComponent<Renderer>();
		changer.walkMat = new Material();
		changer.shootMat = new Material();
		OVRGamepadController.axes[OVRGamepadController.Axis.RightTrigger] = 0.4f;
		Step();
		Assert.Same(changer.walkMat, changer.renderer.material);
		// The trigger values 0.4 and 0.6 sit on either side of the point where the marker switches
		// to the shoot material. The right bumper alone also selects the shoot material.
		OVRGamepadController.axes[OVRGamepadController.Axis.RightTrigger] = 0.6f;
		Step();
		Assert.Same(changer.shootMat, changer.renderer.material);
		OVRGamepadController.axes.Clear();
		InputManager.ActiveDevice.RightBumper.IsPressed = true;
		Step();
		Assert.Same(changer.shootMat, changer.renderer.material);
	}

	[Fact]
	public void FollowerTurnsAboutTheVerticalAxis () {
		var follower = new GameObject("Follower").AddComponent<FollowOrientation>();
		follower.toFollow = new GameObject("Target").transform;
		follower.toFollow.position = new Vector3(10, 5, 0);
		Step();
		var forward = follower.transform.forward;
		// The target is due +x, at 90 degrees, but after one frame the heading is only 3.6
		// degrees. The follower turns gradually and stays level despite the target's height of 5.
		Assert.Equal(3.6, Math.Atan2(forward.x, forward.z) * 180 / Math.PI, 1);
		Assert.Equal(0, forward.y, 3);
		EngineHost.Run(5);
		Assert.Equal(1, follower.transform.forward.x, 2);
	}

	[Fact]
	public void BackButtonPressOpensConfirmOrPlatformMenu () {
		new GameObject("Exit").AddComponent<GearExitManager>();
		Input.Hold(KeyCode.Escape, true);
		// The event is sent on the frame after release, when GetKeyUp first holds, and not while
		// the key is held.
		EngineHost.Run(0.3f);
		Input.Hold(KeyCode.Escape, false);
		Assert.Null(OVRPluginEvent.last);
		Step();
		Assert.Equal(RenderEventType.PlatformUIConfirmQuit, OVRPluginEvent.last);

		OVRPluginEvent.last = null;
		Input.Hold("Start", true);
		EngineHost.Run(0.1f);
		Input.Hold("Start", false);
		// A Start press of 0.1 s sends no event even after waiting, while a press of 0.8 s opens
		// the platform menu on release.
		EngineHost.Run(0.6f);
		Assert.Null(OVRPluginEvent.last);

		Input.Hold("Start", true);
		EngineHost.Run(0.8f);
		Input.Hold("Start", false);
		Step();
		Assert.Equal(RenderEventType.PlatformUI, OVRPluginEvent.last);
	}

	[Fact]
	public void HideOnPlatformHidesOnlyOnTheChosenPlatform () {
		var hidden = new GameObject("Hidden");
		// LinuxPlayer is the platform that Reset sets, so only this object should be hidden.
		hidden.AddComponent<HideOnPlatform>().platform = RuntimePlatform.LinuxPlayer;
		var shown = new GameObject("Shown");
		shown.AddComponent<HideOnPlatform>().platform = RuntimePlatform.Android;
		Step();
		Assert.False(hidden.activeSelf);
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void PlayernameLabelShowsTheStoredName () {
		PlayerPrefs.SetString("playername", "CB42");
		var label = new GameObject("Playername").AddComponent<Text>();
		label.gameObject.AddComponent<LoadPlayername>();
		Step();
		Assert.Equal("CB42", label.text);
	}
}
