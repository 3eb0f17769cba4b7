using UnityEngine;

public class InputChooser : MonoBehaviour {

	private bool chosen;
	private bool cardboardToggle;
	public MenuController menu;

	//Set all input choices to 0 when the "InputChooser" screen is opened
	void OnEnable () {
		// Replaces any menu set in the Inspector, so an object named MenuCanvas with a
		// MenuController must exist.
		menu = GameObject.Find("MenuCanvas").GetComponent<MenuController>();
		PlayerPrefs.SetInt ("gear_gaze", 0);
		PlayerPrefs.SetInt ("gear_gamepad", 0);
		PlayerPrefs.SetInt ("pc_keyboard", 0);
		PlayerPrefs.SetInt ("pc_gamepad", 0);
	}
	
	void Update () {
		if (!chosen) { //Once a device has been chose, don't check anymore.
			cardboardToggle = Cardboard.SDK.CardboardTriggered;
			if (Input.GetMouseButton(0) || cardboardToggle) { //GearVR Gaze-click
				PlayerPrefs.SetInt("gear_gaze", 1);
				chosen = true;
				menu.UpdateStats();
			}
			// Not an else: if a tap and the A button come in the same frame, both gear_gaze and
			// gear_gamepad are set to 1.
			if (OVRGamepadController.GPC_GetButton(OVRGamepadController.Button.A)) { //GearVR Gamepad
				PlayerPrefs.SetInt("gear_gamepad", 1);
				chosen = true;
				menu.UpdateStats();
			}
		}
	}
}
