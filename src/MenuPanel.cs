using UnityEngine;

public class MenuPanel : MonoBehaviour {

	private MenuController menu;
	private bool playing;

	void Start () {
		menu = GameObject.Find("MenuCanvas").GetComponent<MenuController>();
	}

	// When this panel's animation ends, the menu's transition is over.
	void Update () {
		if (playing && !animation.isPlaying) {
			menu.transitionInProgress = false;
		}
		playing = animation.isPlaying;
	}
}
