// Stand-in for the Unity player: loads the boot scene (a text tree, as asset bundles are here), runs frames at a fixed step and reads typed commands from standard input:
// click PATH | input PATH TEXT | key NAME | accel X Y Z | drag PATH X Y DX DY | release PATH | touch PATH | frames N | wait PATH [N] | dump [PATH] | where PATH | quit. Logs go to standard error, dumps to standard output.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    const float Step = 0.02f;

    static int Main(string[] args)
    {
        string assets = Path.GetFullPath(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("UNITY_ASSETS") ?? "assets");
        Environment.SetEnvironmentVariable("UNITY_ASSETS", assets);
        Console.OutputEncoding = Encoding.UTF8;
        typeof(Driver).ToString(); // the game and NGUI assemblies are loaded before the scene names their components
        typeof(UIRoot).ToString();
        Application.LoadLevel(Path.Combine(assets, "boot.scene"));
        Frames(10);
        string line;
        while ((line = Console.ReadLine()) != null && !PlayerLoop.quitting)
        {
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": break;
                case "quit": return 0;
                case "frames": Frames(int.Parse(arg)); break;
                case "wait": Wait(arg); break;
                case "key": UnityEngine.Input.keyUp = Enum.Parse<KeyCode>(arg); Frames(1); break;
                case "accel": Accel(arg); break;
                case "click": Click(arg); break;
                case "input": Input(arg); break;
                case "dump": Dump(arg); break;
                case "drag": Drag(arg); break;
                case "release": Release(arg); break;
                case "where": Where(arg); break;
                case "touch": Touch(arg); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
            Console.Out.Flush();
        }
        return 0;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !PlayerLoop.quitting; i++)
        {
            PlayerLoop.Step(Step);
            Thread.Sleep(5); // lets socket replies arrive between frames
        }
    }

    // the device moves for one frame (as a shake), then rests
    static void Accel(string arg)
    {
        float[] v = arg.Split(' ').Select(float.Parse).ToArray();
        UnityEngine.Input.acceleration = new Vector3(v[0], v[1], v[2]);
        Frames(1);
        UnityEngine.Input.acceleration = Vector3.zero;
        Frames(1);
    }

    // runs frames until PATH stands active, at most N (default 500)
    static void Wait(string arg)
    {
        int space = arg.LastIndexOf(' '), max = 500;
        string path = arg;
        if (space > 0 && int.TryParse(arg.Substring(space + 1), out int n)) { max = n; path = arg.Substring(0, space); }
        for (int i = 0; i < max; i++)
        {
            GameObject go = Find(path, false);
            if (go != null && go.activeInHierarchy) return;
            Frames(1);
        }
        Console.WriteLine("not there after " + max + " frames: " + path);
    }

    // PATH: names from a root, '/' between; 'name#k' is the k-th (from 0) of same-named siblings, as dump shows them
    static GameObject Find(string path, bool report = true)
    {
        Transform[] level = PlayerLoop.Roots().Select(g => g.transform).ToArray();
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            int hash = part.LastIndexOf('#');
            string name = hash > 0 ? part.Substring(0, hash) : part;
            int k = hash > 0 && int.TryParse(part.Substring(hash + 1), out int n) ? n : 0;
            found = level.Where(t => t.name == name).Skip(k).FirstOrDefault();
            if (found == null) break;
            level = Enumerable.Range(0, found.childCount).Select(found.GetChild).ToArray();
        }
        if (found == null && report) Console.WriteLine("not found: " + path);
        return found == null ? null : found.gameObject;
    }

    static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        UICamera.Notify(go, "OnClick", null);
        Frames(1);
    }

    // presses PATH (the words before the last four) with the pointer at X Y and the left button down for that frame, then moves the pointer by DX DY (OnDrag, if it moved); the press is held until release
    static void Drag(string arg)
    {
        int cut = arg.Length;
        for (int i = 0; i < 4; i++) cut = arg.LastIndexOf(' ', cut - 1);
        float[] v = arg.Substring(cut + 1).Split(' ').Select(float.Parse).ToArray();
        GameObject go = Find(arg.Substring(0, cut));
        UnityEngine.Input.mousePosition = new Vector3(v[0], v[1], 0);
        UnityEngine.Input.mouseDown = true;
        UICamera.Notify(go, "OnPress", true);
        Frames(1);
        UnityEngine.Input.mouseDown = false;
        UnityEngine.Input.mousePosition = new Vector3(v[0] + v[2], v[1] + v[3], 0);
        if (v[2] != 0 || v[3] != 0) UICamera.Notify(go, "OnDrag", new Vector2(v[2], v[3]));
        Frames(1);
    }

    // ends PATH's press, the left button up for that frame
    static void Release(string path)
    {
        UnityEngine.Input.mouseUp = true;
        UICamera.Notify(Find(path), "OnPress", false);
        Frames(1);
        UnityEngine.Input.mouseUp = false;
    }

    // touches the scene where PATH stands: the pointer goes to its screen point (the main camera's), the left button is pressed for one frame, then released for one
    static void Touch(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        UnityEngine.Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
        UnityEngine.Input.mouseDown = true;
        Frames(1);
        UnityEngine.Input.mouseDown = false;
        UnityEngine.Input.mouseUp = true;
        Frames(1);
        UnityEngine.Input.mouseUp = false;
    }

    // prints PATH's world position
    static void Where(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        Vector3 p = go.transform.position;
        Console.WriteLine(path + " " + string.Join(" ", new[] { p.x, p.y, p.z }.Select(f => f.ToString("0.##"))));
    }

    static void Input(string arg)
    {
        // PATH may hold spaces ("UI Root/..."): the longest leading part that names an object is the path, the rest the text
        string[] words = arg.Split(' ');
        for (int n = words.Length; n > 0; n--)
        {
            GameObject go = Find(string.Join(" ", words, 0, n), false);
            if (go == null) continue;
            UIInput input = go.GetComponent<UIInput>();
            if (input == null) break;
            input.value = string.Join(" ", words, n, words.Length - n);
            Frames(1);
            return;
        }
        Console.WriteLine("no input at: " + arg);
    }

    static void Dump(string path)
    {
        if (path.Length > 0)
        {
            GameObject go = Find(path);
            if (go != null) Dump(go.transform, 0, "");
            return;
        }
        foreach (GameObject root in PlayerLoop.Roots()) Dump(root.transform, 0, "");
    }

    static void Dump(Transform t, int depth, string suffix)
    {
        if (!t.gameObject.activeSelf) return;
        var sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name).Append(suffix);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) sb.Append(" \"").Append(label.text).Append('"');
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null) sb.Append(" [").Append(toggle.value ? "x" : " ").Append(']');
        UIProgressBar bar = t.GetComponent<UIProgressBar>();
        if (bar != null) sb.Append(" (").Append(bar.value.ToString("0.##")).Append(')');
        UIInput input = t.GetComponent<UIInput>();
        if (input != null) sb.Append(" <").Append(input.value).Append('>');
        AudioSource audio = t.GetComponent<AudioSource>();
        if (audio != null && audio.mute) sb.Append(" muted");
        Console.WriteLine(sb.ToString());
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            int k = Enumerable.Range(0, i).Count(j => t.GetChild(j).name == child.name);
            Dump(child, depth + 1, k > 0 ? "#" + k : "");
        }
    }
}
