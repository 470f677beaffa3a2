/// <summary>
/// Shared enums for control modes, joystick kinds, menu buttons, score columns and game state.
/// </summary>
public enum ControlType
{
	Absolute,
	Relative
}

enum KnownJoystickTypes
{
	Unknown,
	Xbox360,
	Ouya,
	GameStick,
	Ps3
}

public enum GUIButtons
{
	Nope,
	Quit,
	SwitchScene,
	PizzaStore,
	Jump
}

public enum Column
{
	Place,
	Score,
	Player
}

public enum GameState
{
	NotStarted,
	Started,
	Ended,
	Quit
}
