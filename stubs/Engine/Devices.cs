// Stand-ins for the device SDKs (the Oculus gamepad and platform menu, the Cardboard trigger, the
// InControl input library): plain devices whose state the host sets. No real device is read.
using System;
using System.Collections.Generic;

public static class OVRGamepadController {
	public enum Button { A }
	public enum Axis { RightTrigger }
	public static HashSet<Button> pressed = new();
	public static Dictionary<Axis, float> axes = new();
	public static bool GPC_GetButton (Button button) => pressed.Contains(button);
	public static float GPC_GetAxis (Axis axis) => axes.GetValueOrDefault(axis);
}

public enum RenderEventType { PlatformUI, PlatformUIConfirmQuit }

// The platform's own menu can't open here: the event is printed and the last one kept.
public static class OVRPluginEvent {
	public static RenderEventType? last;
	public static void Issue (RenderEventType eventType) {
		Console.WriteLine("Platform event " + eventType);
		last = eventType;
	}
}

public class Cardboard {
	public static Cardboard SDK = new Cardboard();
	public bool CardboardTriggered;
}

namespace InControl {
	public class InputControl {
		public bool IsPressed;
	}

	public class InputDevice {
		public InputControl RightBumper = new(), RightTrigger = new(), RightStickButton = new();
	}

	public static class InputManager {
		public static InputDevice ActiveDevice = new();
	}
}
