// The host: does Unity's part for the game's scripts. It builds the scenes and prefabs in code
// (Scenes.cs), loads "start", runs frames and reads typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Command(line);
    }

    /// <summary>A new run: the resources registered, "start" loaded and the frames run into the menu.</summary>
    public static void Boot()
    {
        Input.touches.Clear();
        Input.keys.Clear();
        Scenes.Register();
        Engine.LoadScene("start");
        Wait(0.1f);
    }

    /// <summary>Runs one typed command, then a frame.</summary>
    public static void Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click": Click(arg); break;
                case "set":
                    int cut = arg.LastIndexOf(' ');
                    var slider = Find(arg.Substring(0, cut))?.GetComponent<UISlider>();
                    if (slider != null) slider.value = Number(arg.Substring(cut + 1));
                    break;
                case "drag":
                    var d = arg.Split(' ');
                    Drag(Number(d[0]), Number(d[1]));
                    break;
                case "hit": Hit(); break;
                case "key":
                    if (arg != "escape") throw new ArgumentException("only the escape key is known");
                    Input.keys.Add(KeyCode.Escape);
                    Engine.Frame();
                    Input.keys.Clear();
                    return;
                case "wait": Wait(Number(arg)); break;
                case "scene": Application.LoadLevel(arg); break;
                case "show": Show(); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) { Console.WriteLine(e); }
        Engine.Frame();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.deltaTime); i++) Engine.Frame();
    }

    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no active object named " + name);
        return go;
    }

    /// <summary>As NGUI does: a button that is not enabled takes nothing; else the listener, the button, the toggle.</summary>
    static void Click(string name)
    {
        var go = Find(name);
        var button = go?.GetComponent<UIButton>();
        if (go == null || button != null && !button.isEnabled) return;
        go.GetComponent<UIEventListener>()?.onClick?.Invoke(go);
        if (button != null) EventDelegate.Execute(button.onClick);
        var toggle = go.GetComponent<UIToggle>();
        if (toggle != null) toggle.value = !toggle.value;
    }

    /// <summary>One finger from the player, moved by (dx, dy) screen pixels over five frames.</summary>
    static void Drag(float dx, float dy)
    {
        var player = Find("player");
        if (player == null) return;
        var start = Camera.main.WorldToScreenPoint(player.transform.position);
        for (int i = 0; i <= 6; i++)
        {
            float f = Math.Min(i, 5) / 5f;
            var phase = i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.touches.Add(new Touch { position = new Vector2(start.x + dx * f, start.y + dy * f), phase = phase });
            Engine.Frame();
            Input.touches.Clear();
        }
    }

    /// <summary>The physics engine's part: the next wall's collider touches the player.</summary>
    static void Hit()
    {
        var player = Find("player");
        var walls = Find("mapRoot");
        if (player == null || walls == null) return;
        for (int i = 0; walls.transform.childCount == 0 && i < 200; i++) Engine.Frame();
        if (walls.transform.childCount == 0 || !player.activeInHierarchy) return;
        player.SendMessage("OnTriggerEnter2D", walls.transform.GetChild(0).GetComponent<Collider2D>());
    }

    /// <summary>The stand-in renderer: the active objects, with their places and label texts.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (var root in Engine.roots.ToArray()) Show(root.transform, 1);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        var label = t.GetComponent<UILabel>();
        var button = t.GetComponent<UIButton>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + (button != null && !button.isEnabled ? " (off)" : "")
            + (t.localPosition.x != 0 || t.localPosition.y != 0 ? " at " + t.localPosition : "")
            + (label != null ? ": " + label.text.Replace("\n", " / ") : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
