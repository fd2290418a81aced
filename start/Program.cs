// The game's start, the host's part: the platform, the first scene, and the player's mouse, touch,
// keyboard, buttons and screen as typed commands (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        // `--platform` must be followed by a RuntimePlatform name, e.g. "--platform Android" makes
        // Application.isMobilePlatform true; this runs before the command loop, so a bad or
        // missing name stops the program.
        int platform = Array.IndexOf(args, "--platform");
        if (platform >= 0)
        {
            Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[platform + 1]);
        }
        // Scenes must be registered before Load, which looks a scene up by its name.
        Scenes.Register();
        Engine.Load("loading");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // The line is split into at most three words, so typed text keeps its spaces: "type
            // inputName Big Ant" gives word[2] "Big Ant".
            string[] word = line.Trim().Split(' ', 3);
            try
            {
                // A failing command only prints its error, and reading goes on with the next line.
                Command(word);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }
    static void Command(string[] word)
    {
        switch (word[0])
        {
            case "wait":
                // "wait 1.5" plays Math.Round(1.5 / 0.02) = 75 frames.
                Engine.Play(Number(word[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]));
                break;
            case "joy":
                // The joystick exists only in the mobile game scene; elsewhere Find gives null and
                // the command ends in a printed error.
                UltimateJoystick joystick = UltimateJoystick.Find("move");
                joystick.horizontal = Number(word[1]);
                joystick.vertical = Number(word[2]);
                break;
            case "type":
                Object.FindObjectsOfType<InputField>().First(f => f.gameObject.name == word[1]).text = word.Length > 2 ? word[2] : "";
                break;
            case "click":
                string[] button = word[1].Split('.');
                // "click GdprConsent.Agree" calls the public, parameterless Agree of the first
                // active GdprConsent.
                MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == button[0]);
                target.GetType().GetMethod(button[1]).Invoke(target, null);
                break;
            case "show":
                foreach (Text text in Object.FindObjectsOfType<Text>())
                {
                    Console.WriteLine(text.gameObject.name + ": " + text.text);
                }
                break;
        }
    }
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
