// The start: does the engine's part. It loads FirstScene, then runs frames and takes one command a
// line from standard input until the input ends or the game quits (see README.md).
using System;
using System.Globalization;
using UnityEngine;

// Set before the first load, because Engine.LoadScene hands every scene name to SceneBuilder to
// build.
Engine.SceneBuilder = Scenes.Build;
Engine.LoadScene("FirstScene");
string line;
// HasQuit is checked first, so no further line is read once the game has quit.
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    // Runs of spaces count as one, so "  wait   2 " gives the words wait and 2; a blank line is
    // skipped without an echo.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        // Runs Math.Round(S × 60) frames, so wait 1.5 runs 90 frames, stopping early if the game
        // quits.
        case "wait" when words.Length == 2:
            Engine.Run(Number(words[1]));
            break;
        // Input given here lasts exactly one frame, because Engine.Frame clears it at the end of
        // the frame it runs.
        case "touch" when words.Length == 3:
            Engine.Touch(Number(words[1]), Number(words[2]));
            Engine.Frame();
            break;
        case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key):
            Engine.Key(key);
            Engine.Frame();
            break;
        case "click":
            Engine.Click();
            Engine.Frame();
            break;
        case "press" when words.Length == 2:
            // Find returns active objects only, so a button inside an inactive dialog gets the
            // no-active-button reply.
            var button = GameObject.Find(words[1])?.GetComponent<tk2dButton>();
            if (button == null)
                Console.WriteLine("There is no active button " + words[1]);
            else if (!button.Tap())
                Console.WriteLine(words[1] + " is disabled");
            break;
        case "show" when words.Length == 2:
            Console.WriteLine(Describe(words[1]));
            break;
        default:
            Console.WriteLine("Commands: wait S, touch X Y, key Escape, click, press NAME, show NAME");
            break;
    }
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static string Describe(string name)
{
    // If no active object has the name, Describe takes the first inactive one in Engine.Objects,
    // so hidden objects can still be shown.
    GameObject found = GameObject.Find(name);
    foreach (var go in Engine.Objects)
        if (found == null && go.name == name)
            found = go;
    if (found == null)
        return "There is no object " + name;
    var t = found.transform;
    var text = found.GetComponent<tk2dTextMesh>();
    return FormattableString.Invariant($"{name}: active {found.activeInHierarchy}, position ({t.position.x:0.##}, {t.position.y:0.##}), scale ({t.localScale.x:0.##}, {t.localScale.y:0.##})")
        + (text == null ? "" : ", text \"" + text.text + "\"");
}
