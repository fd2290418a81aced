// Stand-in for the Ultimate Joystick asset: an on-screen joystick found by its name; the typed
// command `joy` of start/ holds it.
using System.Linq;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
    public string joystickName;
    public float horizontal, vertical;

    public static UltimateJoystick Find(string name)
    {
        return FindObjectsOfType<UltimateJoystick>().FirstOrDefault(j => j.joystickName == name);
    }
    public static void DisableJoystick(string name)
    {
        UltimateJoystick joystick = Find(name);
        if (joystick != null)
        {
            joystick.gameObject.SetActive(false);
        }
    }
    // Held while it is pushed off its centre.
    public static bool GetJoystickState(string name)
    {
        UltimateJoystick joystick = Find(name);
        return joystick != null && (joystick.horizontal != 0 || joystick.vertical != 0);
    }
    public static float GetHorizontalAxis(string name)
    {
        return Find(name).horizontal;
    }
    public static float GetVerticalAxis(string name)
    {
        return Find(name).vertical;
    }
}
