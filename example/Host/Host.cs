// Unity's part for the game's scripts: builds each scene from scenes.txt, runs frames and reads
// screen commands on stdin: frames N, click PATH, drag FROM TO, input PATH TEXT, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Maps each scene name to its root objects, each a name paired with its script entries from
    /// scenes.txt; ReadScenes fills it and BuildScene looks names up in it.
    /// </summary>
    static readonly Dictionary<string, List<KeyValuePair<string, string[]>>> scenes =
        new Dictionary<string, List<KeyValuePair<string, string[]>>>();

    /// <summary>
    /// 设置引擎的目录，读场景表，载入第一个场景
    /// </summary>
    public static void Start(string root, string dataFolder)
    {
        // The scene table is read and BuildScene installed before the first level load, so a build
        // asked for by that load finds both in place.
        EngineLoop.Reset();
        EngineLoop.DataFolder = dataFolder;
        Directory.CreateDirectory(dataFolder);
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(root, "src", "Resources"));
        EngineLoop.ResourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Resources")); // 构建生成的资源(剧本 Story/*.bytes)
        EngineLoop.PrefabListFile = Path.Combine(root, "src", "Resources", "prefabs.txt");
        ReadScenes(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
        EngineLoop.SceneBuilder = BuildScene;
        Application.LoadLevel("UpdateScene");
    }

    /// <summary>
    /// Each usable line has the form Scene: Root=Script,Script; Root2=Script. For example, "Town:
    /// UI Root=A, B[Btn&gt;Go]" gives scenes["Town"] = [("UI Root", ["A", "B[Btn&gt;Go]"])]. Every
    /// ;-part needs an '=', and lines starting with # or without a colon are skipped.
    /// </summary>
    static void ReadScenes(string file)
    {
        scenes.Clear();
        foreach (string line in File.ReadAllLines(file))
        {
            int colon = line.IndexOf(':');
            if (line.StartsWith("#") || colon < 0) continue;
            var roots = new List<KeyValuePair<string, string[]>>();
            foreach (string obj in line.Substring(colon + 1).Split(';'))
            {
                string[] pair = obj.Split('=');
                // Empty pieces from doubled or trailing commas are dropped before trimming, so
                // "A,,B," gives A and B.
                string[] scripts = pair[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                roots.Add(new KeyValuePair<string, string[]>(pair[0].Trim(), Array.ConvertAll(scripts, s => s.Trim())));
            }
            // A later line with the same scene name replaces the earlier one.
            scenes[line.Substring(0, colon).Trim()] = roots;
        }
    }

    /// <summary>
    /// Returns false and logs a line for an unknown scene. Otherwise each root becomes a
    /// placeholder carrying the scripts that resolve, and bracketed entries are applied once it
    /// exists.
    /// </summary>
    static bool BuildScene(string name)
    {
        List<KeyValuePair<string, string[]>> roots;
        if (!scenes.TryGetValue(name, out roots))
        {
            Console.WriteLine("host: no scene " + name);
            return false;
        }
        Console.WriteLine("host: scene " + name);
        foreach (var root in roots)
        {
            // 场景不在工程里: 根物体是占位物体, 缺的子物体和引用由引擎替身补上
            // Script[child>Method]: 场景里这个子物体的按钮把 Method 发给脚本
            var types = new List<Type>();
            var specs = new Dictionary<Type, string>();
            foreach (string entry in root.Value)
            {
                // Only a bracket after the first character splits the entry: "Shop[Buy>OnBuy]"
                // gives script Shop and spec Buy>OnBuy, while a leading '[' keeps the whole entry
                // as the name.
                int bracket = entry.IndexOf('[');
                string script = bracket > 0 ? entry.Substring(0, bracket) : entry;
                // The type is looked up by its full name in the assembly that holds GameLauncher.
                // An unknown name is logged and its spec is dropped, but the other scripts still
                // go on the object.
                Type type = typeof(GameLauncher).Assembly.GetType(script);
                if (type == null) Console.WriteLine("host: no script " + script);
                else types.Add(type);
                if (type != null && bracket > 0) specs[type] = entry.Substring(bracket + 1).TrimEnd(']');
            }
            GameObject go = EngineLoop.CreatePlaceholder(root.Key, types.ToArray());
            foreach (var spec in specs) EngineLoop.Configure((MonoBehaviour)go.GetComponent(spec.Key), spec.Value);
        }
        return true;
    }

    public static void Frames(int n)
    {
        // Stops early once a quit is requested; n of 0 or less runs no step.
        for (int i = 0; i < n && !EngineLoop.QuitRequested; i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(10); // 让网络、下载线程跟上帧
        }
    }

    /// <summary>
    /// Holds the last clicked object and its Time.time across calls, for double-click detection.
    /// </summary>
    static GameObject lastClicked;
    static float lastClickTime;

    /// <summary>
    /// 点击：NGUI把OnClick发给被点的物体(碰撞体关着的点不到), 0.25 秒内再点同一个物体还发 OnDoubleClick
    /// </summary>
    public static bool Click(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) return false;
        Collider box = First(go.GetComponents<Collider>());
        // An object with no collider can still be clicked; only a disabled collider blocks it.
        if (box != null && !box.enabled) return false;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        // Example: clicks on the same object at Time.time 1.00 and 1.20 differ by 0.20, which is
        // under 0.25, so the second click sends OnClick and then OnDoubleClick. Time.time only
        // moves as frames run.
        if (go == lastClicked && Time.time - lastClickTime < 0.25f)
            go.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
        lastClicked = go;
        lastClickTime = Time.time;
        return true;
    }

    /// <summary>
    /// 拖动：NGUI的触摸对按下的物体发 OnPress(true)、OnDrag，松开时 UICamera.lastHit 是手指下的物体 TO，再对按下的物体发 OnPress(false)
    /// </summary>
    public static bool Drag(string from, string to)
    {
        GameObject src = GameObject.Find(from), dst = GameObject.Find(to);
        if (src == null || dst == null) return false;
        src.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        // The drag delta is the world-space offset from source to target, with z dropped by the
        // Vector2 cast.
        src.SendMessage("OnDrag", (Vector2)(dst.transform.position - src.transform.position), SendMessageOptions.DontRequireReceiver);
        // lastHit is set before the release so the OnPress(false) handlers see the target. Its
        // collider is null when the target has none.
        UICamera.lastHit = new RaycastHit { collider = dst.GetComponent<Collider>(), point = dst.transform.position };
        src.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool Input(string path, string text)
    {
        GameObject go = GameObject.Find(path);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null) return false;
        input.text = text;
        input.Submit();     // 打完字按回车: 文字交给输入框的接收者
        return true;
    }

    /// <summary>
    /// 屏幕上显示的物体：路径、文字、图片名
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in EngineLoop.Roots)
        {
            Show(go.transform, "/" + go.name, sb);
        }
        return sb.ToString();
    }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        // Checking activeSelf is enough here: returning skips the whole subtree, so children of an
        // inactive object never print.
        if (!t.gameObject.activeSelf) return;
        string line = path;
        UILabel label = First(t.GetComponents<UILabel>());
        // A line looks like /UI Root/Panel/Gold "120" [coin] (0.50), with each part added only
        // when present.
        if (label != null && !string.IsNullOrEmpty(label.text)) line += " \"" + label.text + "\"";
        UISprite sprite = First(t.GetComponents<UISprite>());
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) line += " [" + sprite.spriteName + "]";
        UISlider slider = First(t.GetComponents<UISlider>());
        if (slider != null) line += " (" + slider.sliderValue.ToString("0.00") + ")";
        sb.AppendLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            Show(c, path + "/" + c.name, sb);
        }
    }

    // 只看已有的组件: 占位物体的GetComponent会补上缺的组件
    static T First<T>(T[] found) where T : class
    {
        return found.Length > 0 ? found[0] : null;
    }

    public static void Main(string[] args)
    {
        // Without an argument the root is searched for from the build folder. Data goes under
        // root/out/data, and one frame runs before the first command is read.
        string root = args.Length > 0 ? args[0] : FindRoot();
        Start(root, Path.Combine(root, "out", "data"));
        Frames(1);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // 层的名字里有空格: click 之后整行是路径, input 的文字是最后一个词
            line = line.Trim();
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? string.Empty : line.Substring(space + 1);
            // input takes the last word as its text: "input /UI/Name Box hi" types hi into
            // /UI/Name Box, so the text cannot contain spaces.
            int last = arg.LastIndexOf(' ');
            switch (command)
            {
                // A non-numeric N makes int.Parse throw out of Main.
                case "frames": Frames(arg.Length > 0 ? int.Parse(arg) : 1); break;
                case "click": Console.WriteLine(Click(arg) ? "clicked " + arg : "host: no " + arg); Frames(1); break;
                // FROM and TO are split at the last " /": "drag /A/B C /D" drags /A/B C onto /D.
                // Without such a split the command prints host: no.
                case "drag": int to = arg.LastIndexOf(" /"); Console.WriteLine(to > 0 && Drag(arg.Substring(0, to), arg.Substring(to + 1)) ? "dragged " + arg : "host: no " + arg); Frames(1); break;
                case "input": Console.WriteLine(last > 0 && Input(arg.Substring(0, last), arg.Substring(last + 1)) ? "typed" : "host: no input " + arg); break;
                case "show": Console.Write(Show()); break;
                case "quit": return;
                case "": break;
                default: Console.WriteLine("host: frames N | click PATH | drag FROM TO | input PATH TEXT | show | quit"); break;
            }
        }
    }

    /// <summary>
    /// Walks up from the build folder to the first directory holding Game.sln, falling back to the
    /// current directory.
    /// </summary>
    public static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir ?? Directory.GetCurrentDirectory();
    }
}
