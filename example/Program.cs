// The host's part, as the Unity player would do it: registers the game's scenes, starts scene 0 and reads typed
// commands from standard input, one a line, running frames between them. README.md lists the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Member resolves every script type by name from this assembly, the one that defines
    /// GameController.
    /// </summary>
    static readonly Assembly scripts = typeof(GameController).Assembly;
    /// <summary>
    /// Input is parsed and output printed with the invariant culture, so "0.5" reads the same
    /// whatever the machine's locale is.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Starts at -1, so the first ReportScene call prints scene 0 or any other real scene index.
    /// </summary>
    static int scene = -1;

    public static void Main()
    {
        // The scenes have to be registered before LoadScene can load StartUp by its index.
        Scenes.Register();
        UnityHost.LoadScene(Scenes.StartUp);
        // Runs the host for the same 0.5 step that Execute takes after each command, so the
        // startup scene is under way before the first command is read.
        UnityHost.Run(0.5f);
        ReportScene();
        string line;
        // Reading stops at the end of input, or once UnityHost reports a quit request, for example
        // after the quit command.
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are comments in a command script, and they are
            // skipped without running any frames.
            if (line == "" || line.StartsWith("#")) continue;
            // When commands come from a file, each one is echoed so the transcript shows which
            // command produced which output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            // A failing command prints its message and the loop goes on; a method called through
            // reflection has its own exception wrapped, so the inner message is shown.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
            // Any command can load another scene, so the scene is checked after every one.
            ReportScene();
        }
    }

    static void ReportScene()
    {
        if (scene != UnityHost.LoadedScene) Console.WriteLine("-- scene " + (scene = UnityHost.LoadedScene) + " --");
    }

    static void Execute(string line)
    {
        // Splits only at the first space, so rest keeps everything after the command word, inner
        // spaces included.
        var parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        // args holds the words of rest, used by the coordinate and object-name commands; "drag 0 0
        // 100 50" gives four numbers.
        var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            // show, quit and wait return before the closing Run(0.5f); wait runs only as long as
            // it is asked to.
            case "show": Show(); return;
            case "quit": Application.Quit(); return;
            case "wait": UnityHost.Run(float.Parse(rest, inv)); return;
            // Key names match KeyCode case-insensitively, so "escape" works.
            case "key": UnityHost.PressKey(Enum.Parse<KeyCode>(rest, true)); break;
            case "touch":
                // A tap is one Began frame followed at once by one Ended frame at the same point.
                Touches(TouchPhase.Began, Point(args, 0));
                Touches(TouchPhase.Ended, Point(args, 0));
                break;
            case "drag":
                Vector2 from = Point(args, 0), to = Point(args, 2);
                Touches(TouchPhase.Began, from);
                // Ten Moved frames step the touch evenly from start to end; for "drag 0 0 100 0"
                // they land at x 10, 20 and so on up to 100, ahead of the Ended frame.
                for (int i = 1; i <= 10; i++) Touches(TouchPhase.Moved, Vector2.Lerp(from, to, i / 10f));
                Touches(TouchPhase.Ended, to);
                break;
            // Both names must belong to active objects, otherwise Find throws and the loop prints
            // the message.
            case "hit": UnityHost.Collide(Find(args[0]), Find(args[1])); break;
            case "pause": UnityHost.Pause(true); break;
            case "resume": UnityHost.Pause(false); break;
            // Any other word is read as Type.member.
            default: Member(parts[0], rest); break;
        }
        UnityHost.Run(0.5f);
    }

    /// <summary>
    /// Reads two numbers starting at index at; Point(args, 2) takes a drag's end point from its
    /// third and fourth words.
    /// </summary>
    static Vector2 Point(string[] args, int at) => new Vector2(float.Parse(args[at], inv), float.Parse(args[at + 1], inv));

    static void Touches(TouchPhase phase, Vector2 at)
    {
        // Sets a single touch and runs exactly one frame, so the scripts see each phase once.
        UnityHost.SetTouches(new Touch { phase = phase, position = at });
        UnityHost.Frame();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so a hidden object is reported here as missing.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    // Type.Method args calls the method on the scene's active Type, as a button's click does; Type.field value sets a
    // field, and Type.field alone prints it.
    static void Member(string command, string rest)
    {
        // Splitting at the last dot keeps a namespaced type name whole. A dot value below 1
        // rejects both a missing dot and a leading one.
        int dot = command.LastIndexOf('.');
        if (dot < 1) throw new ArgumentException("unknown command " + command);
        string typeName = command.Substring(0, dot), name = command.Substring(dot + 1);
        // Matches either the short name or the full name; if two types share a short name, the
        // first one found wins.
        var type = scripts.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName)
            ?? throw new ArgumentException("no script " + typeName);
        const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        var methods = type.GetMethods(all).Where(m => m.Name == name).ToList();
        var field = type.GetField(name, all);
        if (methods.Count == 0 && field == null) throw new ArgumentException(typeName + " has no public " + name);
        // Whether the member is static is taken from the first overload, or from the field when no
        // method has that name.
        bool isStatic = methods.Count > 0 ? methods[0].IsStatic : field.IsStatic;
        // An instance member needs a live component, and Top picks it from the active hierarchy.
        object target = isStatic ? null : Top(type) ?? throw new ArgumentException("no active " + typeName + " in the scene");
        // A field takes precedence over a method of the same name.
        if (field != null)
        {
            if (rest == "") Console.WriteLine(Convert.ToString(field.GetValue(target), inv));
            else field.SetValue(target, Parse(rest, field.FieldType));
            return;
        }
        // Prefers an overload with no parameters when rest is empty and one with one parameter
        // otherwise; it falls back to the first overload, whose argument count is checked below.
        var method = methods.FirstOrDefault(m => m.GetParameters().Length == (rest == "" ? 0 : 1)) ?? methods[0];
        var ps = method.GetParameters();
        // A one-parameter method gets all of rest as a single value, so text with spaces stays
        // whole; otherwise each word becomes one argument.
        var values = ps.Length == 1 ? new[] { rest } : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (values.Length != ps.Length) throw new ArgumentException(typeName + "." + name + " takes " + ps.Length + " argument(s)");
        var result = method.Invoke(target, ps.Select((p, i) => Parse(values[i], p.ParameterType)).ToArray());
        // A returned IEnumerator is started as a coroutine on the target instead of being printed.
        if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
        else if (result != null) Console.WriteLine(result);
    }

    // The newest active instance: of several popups, the one on top.
    static Component Top(Type type) =>
        UnityHost.Roots.SelectMany(r => Active(r.transform)).Select(t => t.gameObject.GetComponent(type)).LastOrDefault(c => c != null);

    /// <summary>
    /// Walks depth-first with each parent before its children, and cuts off a whole branch at any
    /// object that is itself inactive; Top takes the last match in this order.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Transform> Active(Transform t)
    {
        if (!t.gameObject.activeSelf) yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++) foreach (var c in Active(t.GetChild(i))) yield return c;
    }

    // An array takes a comma-separated list.
    static object Parse(string text, Type type) =>
        type == typeof(string) ? text
        : type.IsEnum ? Enum.Parse(type, text, true)
        : type.IsArray ? Items(text.Split(','), type.GetElementType())
        : Convert.ChangeType(text, type, inv);

    /// <summary>
    /// Builds an array of the element type by parsing each trimmed item, so "1, 2,3" for an int[]
    /// gives 1, 2 and 3.
    /// </summary>
    static Array Items(string[] texts, Type type)
    {
        var items = Array.CreateInstance(type, texts.Length);
        for (int i = 0; i < texts.Length; i++) items.SetValue(Parse(texts[i].Trim(), type), i);
        return items;
    }

    // Prints the skybox and each active object that shows something, by path; a CanvasGroup at alpha 0 hides its
    // branch.
    static void Show()
    {
        if (RenderSettings.skybox != null) Console.WriteLine("Skybox: " + RenderSettings.skybox.name);
        // Each root starts its own path with its own name.
        foreach (var root in UnityHost.Roots) Show(root.transform, root.name);
    }

    static void Show(Transform t, string path)
    {
        // An inactive object, or one whose CanvasGroup has alpha 0, ends the walk for its entire
        // branch, children included.
        if (!t.gameObject.activeSelf || (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.alpha == 0)) return;
        var shows = new System.Collections.Generic.List<string>();
        // Newlines are flattened so each object stays on one output line.
        if (t.GetComponent<Text>() is Text text && text.text != "") shows.Add("\"" + text.text.Replace("\n", " ") + "\"");
        if (t.GetComponent<Image>() is Image image)
        {
            // overrideSprite is shown in preference to sprite when both are set.
            if (image.overrideSprite != null || image.sprite != null) shows.Add("[" + (image.overrideSprite ?? image.sprite).name + "]");
            // The fill is reported only when the image is partly filled; 0.25 prints "fill 0.25".
            if (image.fillAmount < 1) shows.Add("fill " + image.fillAmount.ToString("0.00", inv));
        }
        if (t.GetComponent<Selectable>() is Selectable s && !s.interactable) shows.Add("(disabled)");
        if (t.GetComponent<Toggle>() is Toggle toggle) shows.Add(toggle.isOn ? "on" : "off");
        if (t.GetComponent<Slider>() is Slider slider) shows.Add("value " + slider.value.ToString("0.00", inv));
        if (t.GetComponent<MouseLooking>() != null) shows.Add("rotation " + t.localRotation.eulerAngles);
        if (t.GetComponent<Rigidbody>() is Rigidbody body && body.velocity.magnitude > 0) shows.Add("velocity " + body.velocity);
        if (t.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying) shows.Add("particles playing");
        // An object that shows nothing prints no line, but its children are still visited.
        if (shows.Count > 0) Console.WriteLine(path + ": " + string.Join(" ", shows));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
