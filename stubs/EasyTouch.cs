// Stand-in for the EasyTouch joystick plug-in: the stick raises its events from the finger that the host holds on it.
using System;
using UnityEngine;

public class MovingJoystick
{
	public Vector2 joystickAxis;
}

public class EasyTouch : MonoBehaviour
{
	public static bool on;

	// A newly loaded scene has touch on.
	void Awake() { on = true; }

	public static void SetEnabled(bool enable) { on = enable; }
}

public class EasyJoystick : MonoBehaviour
{
	public static event Action<MovingJoystick> On_JoystickMoveStart, On_JoystickMove, On_JoystickMoveEnd;
	// Where the host's finger holds the stick, each axis -1 .. 1; zero when let go.
	public static Vector2 finger;
	bool moving;

	// Runs only while the stick's object is active.
	void Update()
	{
		bool held = EasyTouch.on && (finger.x != 0 || finger.y != 0);
		var move = new MovingJoystick { joystickAxis = held ? finger : new Vector2(0, 0) };
		if (held && !moving)
			On_JoystickMoveStart?.Invoke(move);
		if (held)
			On_JoystickMove?.Invoke(move);
		else if (moving)
			On_JoystickMoveEnd?.Invoke(move);
		moving = held;
	}
}
