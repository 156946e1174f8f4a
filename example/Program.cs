using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The start: does the engine's part. It registers the scenes and prefabs, loads the world map,
    /// runs frames and reads typed commands: click NAME, tap X Y, key escape, wait SECONDS, show, quit.
    /// </summary>
    public static class Program
    {
        private const float StepSeconds = 0.5f;

        public static void Main()
        {
            bool quit = false;
            Application.quitting += () => quit = true;
            Scenes.Register();
            SceneManager.LoadScene(Scenes.WorldMap);
            EngineLoop.Run(StepSeconds);
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                string argument = words.Length > 1 ? words[1] : string.Empty;
                Console.WriteLine("> " + line.Trim());
                switch (words[0])
                {
                    case "click":
                        if (!Input.Click(argument))
                        {
                            Console.WriteLine("No active object named " + argument);
                        }
                        EngineLoop.Run(StepSeconds);
                        break;
                    case "tap":
                        string[] xy = argument.Split(' ');
                        Input.Tap(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f));
                        EngineLoop.Run(StepSeconds);
                        break;
                    case "key":
                        Input.PressKey(KeyCode.Escape);
                        EngineLoop.Run(StepSeconds);
                        break;
                    case "wait":
                        EngineLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        quit = true;
                        break;
                    default:
                        Console.WriteLine("Commands: click NAME, tap X Y, key escape, wait SECONDS, show, quit");
                        break;
                }
            }
        }

        /// <summary>
        /// Prints each active object that shows a text, and in brackets each one that takes a click.
        /// </summary>
        public static void Show()
        {
            foreach (GameObject go in EngineLoop.Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                UILabel label = go.GetComponent<UILabel>();
                UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
                string shown = label != null ? label.text : text != null ? text.text : null;
                if (!string.IsNullOrEmpty(shown))
                {
                    Console.WriteLine(go.name + ": " + shown.Replace("\n", " | "));
                }
                else if (Kit.IsClickable(go))
                {
                    Console.WriteLine("[" + go.name + "]");
                }
            }
        }
    }
}
