using UnityEngine;
using UnityEngine.UI;

public class OculusGuiElement : MonoBehaviour {

	// FloorMarker calls this every frame the gaze rests on this element. A gaze-click in that
	// frame presses the Button on this object.
	public void activate () {
		if (Input.GetMouseButtonDown(0)) {
			GetComponent<Button>().onClick.Invoke();
		}
	}
}
