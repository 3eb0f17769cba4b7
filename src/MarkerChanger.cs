/*
 * Each physics step, sets this object's material to shootMat while any fire input is held and to
 * walkMat otherwise.
 */
using UnityEngine;
using InControl;

public class MarkerChanger : MonoBehaviour {

	public Material walkMat;
	public Material shootMat;

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate () {
		InputDevice inputDevice = InputManager.ActiveDevice;
		// Any one input counts as fire: mouse, "Button A", Space, Oculus trigger past half or A,
		// or the InControl right bumper, trigger or stick click.
		bool shoot = Input.GetMouseButton(0) || Input.GetButton("Button A") || Input.GetKey(KeyCode.Space) || OVRGamepadController.GPC_GetAxis(OVRGamepadController.Axis.RightTrigger) > 0.5f || OVRGamepadController.GPC_GetButton(OVRGamepadController.Button.A) || inputDevice.RightBumper.IsPressed || inputDevice.RightTrigger.IsPressed || inputDevice.RightStickButton.IsPressed;
		if(shoot){
			renderer.material = shootMat;
		}else{
			renderer.material = walkMat;
		}
	}
}
