/*
 * Maps three menu actions and a jump action onto per-pad Input Manager button names and polls them
 * across up to four connected joysticks. Awake snapshots the joystick name list and classifies
 * each pad by substrings of its lowercased name, and Update repeats that classification whenever
 * the number of pads changes. GetButtonName uses a pad's index to pick its row of ButtonNames and
 * the pad's classified type to pick a slot in that row. Held, Pressed and Released pass that name
 * to Input.GetButton, GetButtonDown or GetButtonUp. All state is static and shared, and the
 * queries need joystickNames, which stays null until an Awake has run.
 */
using System;
using UnityEngine;

public class GUIInputHelper : MonoBehaviour
{

    /// <summary>
    /// The last joystick name list seen; its length is how many pads the queries scan, and Update
    /// compares it with the current list to spot pads being connected or removed.
    /// </summary>
    private static String[] joystickNames;
    /// <summary>
    /// Runs parallel to joystickNames, so the same index refers to the same pad in both arrays.
    /// </summary>
    private static KnownJoystickTypes[] joystickTypes;
    /// <summary>
    /// One row per pad in joystick order, four rows in all; each row has 16 names, and slot k holds
    /// the name ending in k+1, except slot 0, which has no number. These names must be defined as
    /// buttons in the project's input settings for the Input queries to find them.
    /// </summary>
    public static String[][] ButtonNames = new String[][] { 
        new String[] { "Player1Fire", "Player1Fire2", "Player1Fire3", "Player1Fire4", "Player1Fire5", "Player1Fire6", "Player1Fire7", "Player1Fire8", "Player1Fire9", "Player1Fire10", "Player1Fire11", "Player1Fire12", "Player1Fire13", "Player1Fire14", "Player1Fire15", "Player1Fire16", },
        new String[] { "Player2Fire", "Player2Fire2", "Player2Fire3", "Player2Fire4", "Player2Fire5", "Player2Fire6", "Player2Fire7", "Player2Fire8", "Player2Fire9", "Player2Fire10", "Player2Fire11", "Player2Fire12", "Player2Fire13", "Player2Fire14", "Player2Fire15", "Player2Fire16", },
        new String[] { "Player3Fire", "Player3Fire2", "Player3Fire3", "Player3Fire4", "Player3Fire5", "Player3Fire6", "Player3Fire7", "Player3Fire8", "Player3Fire9", "Player3Fire10", "Player3Fire11", "Player3Fire12", "Player3Fire13", "Player3Fire14", "Player3Fire15", "Player3Fire16", },
        new String[] { "Player4Fire", "Player4Fire2", "Player4Fire3", "Player4Fire4", "Player4Fire5", "Player4Fire6", "Player4Fire7", "Player4Fire8", "Player4Fire9", "Player4Fire10", "Player4Fire11", "Player4Fire12", "Player4Fire13", "Player4Fire14", "Player4Fire15", "Player4Fire16", },
    };

    public void Awake()
    {
        UpdateJoystickTypes(Input.GetJoystickNames());
    }

    public void Update()
    {
        var newJoy = Input.GetJoystickNames();
        // Only the count is compared, so if one pad is swapped for another and the count stays the
        // same, the earlier classification is kept.
        if (joystickNames.Length != newJoy.Length)
        {
            UpdateJoystickTypes(newJoy);
        }
    }

    private static void UpdateJoystickTypes(String[] newNames)
    {
        joystickNames = newNames;

        // Pads whose names match no known type keep the enum's default value, Unknown, and fall
        // through to the default button slots.
        joystickTypes = new KnownJoystickTypes[newNames.Length];
        Debug.Log("Updated Joysticks:");
        for (int i = 0; i < joystickNames.Length; ++i)
        {
            // Lowercasing makes the tests case-insensitive; for example "Xbox 360 Controller"
            // matches "xbox 360". The tests run in order and the first match wins.
            var name = joystickNames[i].ToLower();
            if (name.Contains("xbox360") || name.Contains("xbox 360"))
            {
                joystickTypes[i] = KnownJoystickTypes.Xbox360;
            }
            else if (name.Contains("ouya"))
            {
                joystickTypes[i] = KnownJoystickTypes.Ouya;
            }
            else if (name.Contains("gamestick"))
            {
                joystickTypes[i] = KnownJoystickTypes.GameStick;
            }
            else if (name.Contains("playstation(r)3 controller"))
            {
                joystickTypes[i] = KnownJoystickTypes.Ps3;
            }
            Debug.Log(i + ": " + name + " == " + joystickTypes[i]);
        }
    }

    /// <summary>
    /// Checks PizzaStore, then SwitchScene, then Quit, and reports only the first one pressed this
    /// frame, or Nope if none is pressed; Jump is never checked here.
    /// </summary>
    public static GUIButtons AnyButtonPressed()
    {
        if (Pressed(GUIButtons.PizzaStore))
        {
            return GUIButtons.PizzaStore;
        }
        if (Pressed(GUIButtons.SwitchScene))
        {
            return GUIButtons.SwitchScene;
        }
        if (Pressed(GUIButtons.Quit))
        {
            return GUIButtons.Quit;
        }
        return GUIButtons.Nope;
    }

    /// <summary>
    /// Same priority order as AnyButtonPressed, but tests whether the button is held down on any
    /// pad.
    /// </summary>
    public static GUIButtons AnyButtonHeld()
    {
        if (Held(GUIButtons.PizzaStore))
        {
            return GUIButtons.PizzaStore;
        }
        if (Held(GUIButtons.SwitchScene))
        {
            return GUIButtons.SwitchScene;
        }
        if (Held(GUIButtons.Quit))
        {
            return GUIButtons.Quit;
        }
        return GUIButtons.Nope;
    }

    /// <summary>
    /// Same priority order, but reports a button that was released this frame on any pad.
    /// </summary>
    public static GUIButtons AnyButtonReleased()
    {
        if (Released(GUIButtons.PizzaStore))
        {
            return GUIButtons.PizzaStore;
        }
        if (Released(GUIButtons.SwitchScene))
        {
            return GUIButtons.SwitchScene;
        }
        if (Released(GUIButtons.Quit))
        {
            return GUIButtons.Quit;
        }
        return GUIButtons.Nope;
    }

    /// <summary>
    /// Returns the input name for an action on one pad, or null when no pad is connected at that
    /// index or ButtonNames has no row for it. Example: an Xbox 360 pad at index 1 asking for
    /// SwitchScene gets ButtonNames[1][3], "Player2Fire4".
    /// </summary>
    private static String GetButtonName(GUIButtons button, int index)
    {
        if (index >= joystickNames.Length || index >= ButtonNames.Length)
        {
            return null;
        }

        var type = joystickTypes[index];
        switch (button)
        {
            case GUIButtons.Quit:
                var quitButtons = ButtonNames[index];
                switch (type)
                {
                    case KnownJoystickTypes.Ouya: return quitButtons[3];
                    case KnownJoystickTypes.Xbox360: return quitButtons[1];
                    // PS3 pads use the high slots 12 to 15 for their actions; other types use
                    // slots 0 to 4.
                    case KnownJoystickTypes.Ps3: return quitButtons[13];
                    default: return quitButtons[1];
                }

            case GUIButtons.SwitchScene:
                var switchButtons = ButtonNames[index];
                switch (type)
                {
                    case KnownJoystickTypes.Ouya: return switchButtons[1];
                    case KnownJoystickTypes.Xbox360: return switchButtons[3];
                    case KnownJoystickTypes.Ps3: return switchButtons[15];
                    case KnownJoystickTypes.GameStick: return switchButtons[3];
                    default: return switchButtons[2];
                }

            case GUIButtons.PizzaStore:
                var pizzaButtons = ButtonNames[index];
                switch (type)
                {
                    case KnownJoystickTypes.Ouya: return pizzaButtons[2];
                    case KnownJoystickTypes.Xbox360: return pizzaButtons[4];
                    case KnownJoystickTypes.GameStick: return pizzaButtons[4];
                    case KnownJoystickTypes.Ps3: return pizzaButtons[12];
                    default: return pizzaButtons[3];
                }

            case GUIButtons.Jump:
                var jumpButtons = ButtonNames[index];
                switch (type)
                {
                    case KnownJoystickTypes.Ps3: return jumpButtons[14];
                    default: return jumpButtons[0];
                }
        }
        // Reached for actions with no case, such as Nope.
        return null;
    }

    public static bool Held(GUIButtons button)
    {
        // Scans the connected pads up to the fourth, the last one that ButtonNames has a row for.
        for (int i = 0; i < joystickNames.Length && i < ButtonNames.Length; i++)
        {
            if (Input.GetButton(GetButtonName(button, i)))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Checks a single pad; a negative index, or one past the connected pads, returns false without
    /// querying Input.
    /// </summary>
    public static bool Held(GUIButtons button, int index)
    {
        if (index < 0 || index >= joystickNames.Length)
            return false;
        return Input.GetButton(GetButtonName(button, index));
    }
    
    /// <summary>
    /// True on any pad only in the frame the button goes down, not while it stays held.
    /// </summary>
    public static bool Pressed(GUIButtons button)
    {
        for (int i = 0; i < joystickNames.Length && i < ButtonNames.Length; i++)
        {
            if (Input.GetButtonDown(GetButtonName(button, i)))
                return true;
        }
        return false;
    }

    public static bool Pressed(GUIButtons button, int index)
    {
        if (index < 0 || index >= joystickNames.Length)
            return false;
        return Input.GetButtonDown(GetButtonName(button, index));
    }
    
    /// <summary>
    /// True on any pad only in the frame the button comes up.
    /// </summary>
    public static bool Released(GUIButtons button)
    {
        for (int i = 0; i < joystickNames.Length && i < ButtonNames.Length; i++)
        {
            if (Input.GetButtonUp(GetButtonName(button, i)))
                return true;
        }
        return false;
    }

}
