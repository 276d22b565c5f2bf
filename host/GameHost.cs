// The host's loader and commands: it loads the scenes as Unity would, runs the frames and turns
// typed commands into what the player's touches, keys and the OS would do. Tests use it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Headless;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public static class GameHost
{
    /// <summary>True once `quit` ran or the game called Application.Quit.</summary>
    public static bool Quit { get { return World.QuitRequested; } }

    /// <summary>A fresh game: declares the scenes, loads Splash and fires its splash animation as the scene does.</summary>
    public static void Start()
    {
        World.Reset();
        SceneTables.Install();
        Scenes.LoadScene("Splash");
        Frames.Step(Frames.FrameTime);
        Object.FindObjectOfType<Splash>().StartGameSplashScreen();
    }

    /// <summary>Runs one command line (see README); prints it first as "> line".</summary>
    public static void Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null;
        switch (parts[0])
        {
            case "wait": Frames.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "click": Click(arg); break;
            case "tap": Tap(arg); break;
            case "back": Device.PressKey(KeyCode.Escape); Frames.Step(Frames.FrameTime); break;
            case "key": Device.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Frames.Step(Frames.FrameTime); break;
            case "pause": Device.Pause(); break;
            case "resume": Device.Resume(); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "quit": Device.Quit(); break;
            case "push": PushService.Send(arg); Frames.Step(Frames.FrameTime); break;
            case "show": foreach (var t in TextDump.ActiveTexts()) Console.WriteLine(t.path + ": " + t.text); break;
            default: Console.WriteLine("unknown command: " + parts[0]); break;
        }
    }

    /// <summary>"Type.Method [arg]" or "Type#2.Method [arg]": what a button bound to that method does.</summary>
    static void Click(string spec)
    {
        string target = spec, arg = null;
        int sp = spec.IndexOf(' ');
        if (sp > 0) { target = spec.Substring(0, sp); arg = spec.Substring(sp + 1).Trim(); }
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
        int nth = 1;
        int hash = typeName.IndexOf('#');
        if (hash > 0) { nth = int.Parse(typeName.Substring(hash + 1)); typeName = typeName.Substring(0, hash); }
        MonoBehaviour[] found = World.AllGameObjects().SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(c => c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName)).ToArray();
        if (found.Length < nth) { Console.WriteLine("click: no " + typeName + (nth > 1 ? " #" + nth : "") + " in the scene"); return; }
        MonoBehaviour mb = found[nth - 1];
        MethodInfo[] ms = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == method).ToArray();
        MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1));
        // A pointer handler bound with no argument gets the event data an EventSystem would pass.
        MethodInfo pointer = arg == null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && typeof(BaseEventData).IsAssignableFrom(x.GetParameters()[0].ParameterType)) : null;
        if (m == null && pointer != null)
        {
            Invoke(mb, pointer, new object[] { new PointerEventData(Object.FindObjectOfType<EventSystem>()) { position = Input.mousePosition } });
            return;
        }
        if (m == null) { Console.WriteLine("click: " + mb.GetType().Name + " has no public " + method + (arg == null ? "()" : "(arg)")); return; }
        if (!SceneTables.Pressable(mb, method, arg)) { Console.WriteLine("click: the button of " + target + " is off"); return; }
        if (SceneTables.ToggleOf.TryGetValue(mb.GetType().Name + "." + method, out string toggleField))
        {
            UnityEngine.UI.Toggle toggle = SceneTables.Field<UnityEngine.UI.Toggle>(mb, toggleField);
            toggle.SetIsOnWithoutNotify(!toggle.isOn);
        }
        object[] args;
        try { args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) }; }
        catch (Exception e) { Console.WriteLine("click: bad argument " + arg + " (" + e.Message + ")"); return; }
        Invoke(mb, m, args);
    }

    static void Invoke(object target, MethodInfo m, object[] args)
    {
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
    }

    static object Convert(string arg, Type t)
    {
        if (t == typeof(string)) return arg;
        if (t.IsEnum) return Enum.Parse(t, arg);
        if (t == typeof(bool)) return bool.Parse(arg);
        if (typeof(GameObject) == t || typeof(Component).IsAssignableFrom(t))
        {
            GameObject go = World.FindByPath(arg) ?? World.AllGameObjects().FirstOrDefault(g => g.name == arg);
            if (go == null) throw new ArgumentException("no scene object " + arg);
            return t == typeof(GameObject) ? (object)go : go.GetComponent(t);
        }
        return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
    }

    /// <summary>A touch for one frame: in the middle of the screen, or on the first active object with the tag that is on the screen.
    /// As an EventSystem would, the pointer-down goes to the touched object if it takes one, else to the
    /// full-screen tap target (TapController), or to the tutorial overlay (TapOpacImage) that covers it while up.</summary>
    static void Tap(string tag)
    {
        Vector2 pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
        IPointerDownHandler handler = null;
        if (tag != null)
        {
            GameObject go = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => OnScreen(ScreenPoint(g)));
            if (go == null) { Console.WriteLine("tap: no active object tagged " + tag + " on the screen"); return; }
            pos = ScreenPoint(go);
            handler = go.GetComponents<MonoBehaviour>().OfType<IPointerDownHandler>().FirstOrDefault();
        }
        // The tutorial's dim overlay, while up, covers the tap target: the touch is its button's click.
        TapOpacImage overlay = handler == null ? Object.FindObjectOfType<TapOpacImage>() : null;
        if (handler == null && overlay == null) handler = Object.FindObjectOfType<TapController>();
        Device.Tap(pos);
        IPointerDownHandler h = handler;
        Action send = null;
        send = () =>
        {
            Frames.Tick -= send;
            if (h is Object o && o == null) return;
            PointerEventData e = new PointerEventData(Object.FindObjectOfType<EventSystem>()) { position = pos, pressPosition = pos };
            try { if (overlay != null) overlay.ClickePlay(); else h?.OnPointerDown(e); }
            catch (Exception ex) { Debug.LogException(ex); }
        };
        Frames.Tick += send;
        Frames.Step(Frames.FrameTime);
    }

    static Vector2 ScreenPoint(GameObject go)
    {
        return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
    }

    static bool OnScreen(Vector2 p) { return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height; }
}
