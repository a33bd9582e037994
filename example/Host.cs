/*
 * Drives the game from text commands. Start builds the assets, registers the scene builders and
 * loads the menu. Play then handles one line at a time: it fakes pointer events on a named active
 * object, sets a tilt, runs time forward or prints the visible texts and buttons.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>The host's part: assets, scenes, and the player's commands.</summary>
    public static class Host
    {
        /// <summary>Makes the assets, registers the scenes and loads the menu.</summary>
        public static void Start()
        {
            // Assets.Make must come before Scenes.Register and LoadScene, because every playing
            // scene's DataMaster takes Assets.containers.
            Engine.Reset();
            Assets.Make();
            Scenes.Register();
            Engine.LoadScene("menu");
            Engine.Step();
        }

        public static void Quit()
        {
            Engine.Quit();
        }

        /// <summary>The N-th active object of that name, from 0.</summary>
        public static GameObject Find(string name, int index = 0) =>
            Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ElementAtOrDefault(index);

        public static void Play(string line)
        {
            // A null separator splits on any whitespace. Blank lines and lines whose first word
            // starts with # are dropped before the echo.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            Console.WriteLine("> " + line.Trim());
            string command = words[0];
            // number is the last word parsed with invariant culture, or 0 when there is only one
            // word or it does not parse. "wait 1.5" gives 1.5, and "tap Gas 2" gives index 2, the
            // third active object named Gas.
            float number = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float,
                CultureInfo.InvariantCulture, out float n) ? n : 0f;
            switch (command)
            {
                case "tap":
                case "hold":
                case "release":
                    // tap sends pointer down, then up, then click. hold sends only down, and
                    // release sends only up. Each event goes to every matching handler on the
                    // object, and one engine step follows.
                    GameObject target = Find(words.Length > 1 ? words[1] : "", words.Length > 2 ? (int)number : 0);
                    if (target == null) { Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "")); return; }
                    var data = new PointerEventData();
                    if (command != "release") foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                    if (command != "hold") foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                    if (command == "tap") foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                    Engine.Step();
                    break;
                case "tilt":
                    // Only the x axis of the fake acceleration is set; y and z stay 0.
                    Engine.acceleration = new Vector3(number, 0f, 0f);
                    break;
                case "wait":
                    Engine.Run(number);
                    break;
                // Lists only enabled Text components and enabled Buttons, with newlines flattened
                // to spaces and non-interactable buttons marked (disabled).
                case "show":
                    Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
                    foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                        Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " "));
                    Console.WriteLine("  buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>()
                        .Where(b => b.enabled).Select(b => b.name + (b.interactable ? "" : "(disabled)"))));
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }
    }
}
