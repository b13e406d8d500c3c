using System;
using System.Globalization;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;

// The host: loads MainMenu, then plays one command a line from standard input, each followed by a frame.
const string Usage = "look | wait SECONDS | key KEYNAME | click NAME [right] [shift] | drag NAME TARGET | slide NAME VALUE | quit";

Scenes.Register();
EngineHost.LoadScene("MainMenu");
string line;
while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    try
    {
        switch (words[0])
        {
            case "look":
                Console.Write(EngineHost.Look());
                break;
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                EngineHost.Key(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "click":
                EngineHost.Click(Named(words[1]), words.Contains("right"), words.Contains("shift"));
                break;
            case "drag":
                EngineHost.Drag(Named(words[1]), words[2] == "-" ? null : Named(words[2]));
                break;
            case "slide":
                EngineHost.Slide(Named(words[1]).GetComponent<Slider>(), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("unknown command; " + Usage);
                continue;
        }
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
    {
        Console.WriteLine(e.Message + "; " + Usage);
        continue;
    }
    EngineHost.Frame();
}

static GameObject Named(string name) => EngineHost.Find(name) ?? throw new ArgumentException("no active object " + name);
