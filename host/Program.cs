// The start: a console host that does the engine's part and no more. It builds scene 0, runs the
// frames, passes on button clicks and taps typed at it, and prints the screen. One command a line:
//   click METHOD [N]   a button: calls UI_Manager's public METHOD (with N), then runs one frame
//   tap NAME           a touch on the live object of that name, for one frame
//   wait S             runs S seconds of frames
//   show               prints each live object that shows something
// '#' starts a comment. End of input, or the game's quit, ends the program.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Loads scene 0 and runs its first second.</summary>
    public static void Start()
    {
        PlayerLoop.Start(Scene.Build);
        Wait(1);
    }

    public static void Run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + string.Join(" ", words));
        switch (words[0])
        {
            case "click" when words.Length > 1:
                Click(words[1], words.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
                break;
            case "tap" when words.Length > 1:
                Tap(string.Join(" ", words.Skip(1)));
                break;
            case "wait" when words.Length > 1:
                Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click METHOD [N], tap NAME, wait S, show");
                break;
        }
    }

    static void Click(string method, object[] args)
    {
        UI_Manager ui = PlayerLoop.liveObjects.Select(o => o.GetComponent<UI_Manager>()).FirstOrDefault(u => u != null);
        MethodInfo button = typeof(UI_Manager).GetMethod(method, BindingFlags.Public | BindingFlags.Instance, args.Select(a => a.GetType()).ToArray());
        if (button == null) Console.WriteLine("no button calls " + method + " with " + args.Length + " number(s)");
        else PlayerLoop.Guard(() => button.Invoke(ui, args));
        PlayerLoop.RunFrame();
    }

    static void Tap(string name)
    {
        GameObject target = PlayerLoop.liveObjects.FirstOrDefault(o => o.name == name);
        if (target == null)
        {
            Console.WriteLine("nothing named " + name + " is on the screen");
            return;
        }
        Input.Touch(target.transform.position);
        PlayerLoop.RunFrame();
    }

    static void Wait(double seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && !PlayerLoop.quit; i++) PlayerLoop.RunFrame();
    }

    static void Show()
    {
        foreach (GameObject shown in PlayerLoop.liveObjects)
        {
            string what = string.Join(", ", new[]
            {
                Quote("text", shown.GetComponent<Text>()?.text ?? shown.GetComponent<TextMesh>()?.text),
                Quote("sprite", (shown.GetComponent<SpriteRenderer>()?.sprite ?? shown.GetComponent<Image>()?.sprite)?.name),
                shown.GetComponent<SpriteRenderer>() is SpriteRenderer r && !r.color.Equals(Color.white) ? "colour " + r.color : null,
                shown.GetComponent<AudioSource>() is AudioSource a && a.isPlayingClip ? "playing " + a.clip.name : null,
            }.Where(part => part != null));
            if (what == "") continue;
            if (shown.transform.localScale != Vector3.one) what += ", scale " + shown.transform.localScale;
            int square = Scene.SquareAt(shown.transform.position);
            if (square >= 0) what += ", on square " + square;
            if (shown.tag == "Dice") what += ", face " + Scene.diceFaces[shown.transform.eulerAngles] + " up";
            Console.WriteLine(shown.name + " at " + shown.transform.position + ": " + what);
        }
    }

    static string Quote(string kind, string value) => string.IsNullOrEmpty(value) ? null : kind + " \"" + value + "\"";
}
