/*
 * Turns on each assigned control-hint object whose PlayerPrefs flag equals 1, checking every
 * physics step; it only ever activates them, so a hint stays shown once shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsDisplayer : MonoBehaviour {
	public GameObject pcgamepad, pckeyboard, geargamepad, geargaze;
	void FixedUpdate()
	{
		// Unset keys read as 0, so a hint stays hidden until its flag is saved as 1.
		if (geargaze && !geargaze.activeSelf && PlayerPrefs.GetInt("gear_gaze")==1) {

			geargaze.SetActive(true);
		}
		if (geargamepad && !geargamepad.activeSelf && PlayerPrefs.GetInt("gear_gamepad")==1) {
			geargamepad.SetActive(true);
		}
		if (pcgamepad && !pcgamepad.activeSelf && PlayerPrefs.GetInt("pc_gamepad")==1) {
			pcgamepad.SetActive(true);
		}
		if (pckeyboard && !pckeyboard.activeSelf && PlayerPrefs.GetInt("pc_keyboard")==1) {
			pckeyboard.SetActive(true);
		}
	}
}
