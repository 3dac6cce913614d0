// The host's part of the engine: builds the scenes (Scenes.cs) and runs frames of 1/60 s while
// it reads commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame of 1/60 s. The "wait" command turns seconds into a whole number of frames: 0.5 s
    /// gives 30 frames, 0.0167 s gives 1 frame (1.002 rounded), and 0.005 s gives 0, so it runs no
    /// frame at all.
    /// </summary>
    const float frame = 1 / 60f;
    /// <summary>
    /// The object that last got a pointer-enter, so that the next "hover" can send it the matching
    /// pointer-exit first.
    /// </summary>
    static GameObject hovered;

    public static void Main()
    {
        Start();
        while (!Engine.quit && Console.ReadLine() is string line) Do(line);
        // The end of the input closes the window.
        if (!Engine.quit) Application.Quit();
    }

    public static void Start()
    {
        Scenes.Register();
        // Start can run again in the same process, so this drops the object hovered in the
        // previous run; otherwise that object would get a pointer-exit.
        hovered = null;
        Engine.Begin(0);
    }

    public static void Do(string line)
    {
        // Empty entries are dropped, so extra spaces don't shift the words. A blank line gives no
        // words, FirstOrDefault gives null, and the default case reports it as unknown.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.FirstOrDefault())
            {
                case "wait":
                    // The loop stops early if a frame ends the program, for example when a script
                    // quits.
                    for (int i = (int)MathF.Round(Number(word[1]) / frame); i > 0 && !Engine.quit; i--) Engine.Frame(frame);
                    break;
                case "press":
                    // The key is down for exactly one frame, so GetKeyDown sees it during that
                    // frame. It is up again before the next command.
                    Input.Hold(Enum.Parse<KeyCode>(word[1]), true);
                    Engine.Frame(frame);
                    Input.Hold(Enum.Parse<KeyCode>(word[1]), false);
                    break;
                case "hold":
                case "release":
                    // This only changes the key state and runs no frame. The key stays held
                    // through later "wait" commands until "release".
                    Input.Hold(Enum.Parse<KeyCode>(word[1]), word[0] == "hold");
                    break;
                case "mouse":
                    // Pixel coordinates with z at 0. No frame runs, so scripts read the new
                    // position on the next one.
                    Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]));
                    break;
                case "click":
                    // A name with no active object, or an object without a Button, does nothing
                    // and prints nothing.
                    Find(word[1])?.GetComponent<Button>()?.onClick.Invoke();
                    break;
                case "hover":
                    // The exit goes only to an object that is still active and still in the scene;
                    // an object destroyed or unloaded since then gets nothing.
                    if (hovered != null && hovered.activeInHierarchy && Engine.objects.Contains(hovered))
                        hovered.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                    hovered = Find(word[1]);
                    hovered?.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("unknown: " + line);
        }
    }

    // The active object of that name, as the pointer would find it on the screen.
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    /// <summary>
    /// Rounds to two decimals. Adding 0f turns a negative zero into positive zero, so -0.001 prints
    /// "0", not "-0".
    /// </summary>
    static string Show(float f) => (MathF.Round(f, 2) + 0f).ToString(CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene + (Screen.fullScreen ? " fullscreen" : ""));
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            Quaternion q = o.transform.rotation;
            // The turn about z, in degrees, read from the quaternion. For a pure z rotation of
            // 90°, z = w ≈ 0.7071, which gives Atan2(1, 0) = 90.
            float z = Mathf.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg;
            string line = $"{o.name} {Show(p.x)} {Show(p.y)} {Show(z)}";
            var text = o.GetComponent<Text>();
            var sprite = o.GetComponent<SpriteRenderer>();
            if (text != null) line += $" \"{text.text}\"";
            // The Text's alpha wins over the sprite's, and an object with neither counts as
            // opaque. Only an alpha other than 1 is printed.
            float alpha = text?.color.a ?? sprite?.color.a ?? 1;
            if (alpha != 1) line += " alpha " + Show(alpha);
            if (sprite?.flipY == true) line += " flipY";
            if (o.GetComponent<AudioSource>()?.isPlaying == true) line += " playing";
            Console.WriteLine(line);
        }
    }
}
