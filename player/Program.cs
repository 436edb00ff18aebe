// The player: does the Unity player's part. Builds the scene's objects, runs frames at 60 per
// second of game time (Awake, Start, then Update each frame, OnDestroy on unload), loads the
// scene that Application.LoadLevel asks for, and takes typed commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    const int AudioRate = 48000;
    const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static string Scene { get; private set; }

    public static int Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "SceneLogo");
        Run(Console.In, Console.Out);
        return 0;
    }

    /// <summary>Runs the typed commands, printing the screen after each, until Quit or end of input.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            string error = Command(line);
            if (error != null) output.WriteLine(error);
            output.Write(Screen());
        }
    }

    /// <summary>Does one command; returns an error text, or null.</summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string name = words[0];
        string arg = words.Length > 1 ? words[1] : null;
        int frames;
        float value;
        if (name == "wait" && int.TryParse(arg, out frames))
        {
            for (int i = 0; i < frames && !Application.isQuitting; i++) Frame();
        }
        else if (name == "focus" && (arg == "on" || arg == "off"))
        {
            Call("OnApplicationFocus", arg == "on");
        }
        else if (name == "click" && arg != null)
        {
            return Click(arg, words.Skip(2).ToArray());
        }
        else if (HistoryInput.bButton.ContainsKey(name) || HistoryInput.bButtonDown.ContainsKey(name))
        {
            Input.SetButton(name);
            Frame();
        }
        else if (HistoryInput.fAxis.ContainsKey(name) || HistoryInput.fAxisRaw.ContainsKey(name))
        {
            if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return "usage: " + name + " VALUE";
            Input.SetAxis(name, value);
            Frame();
        }
        else
        {
            return "unknown command: " + line.Trim();
        }
        return null;
    }

    /// <summary>Unloads the scene that is there and builds the named one (Awake, then Start).</summary>
    public static void Load(string scene)
    {
        Call("OnDestroy");
        foreach (GameObject go in GameObject.All.ToArray()) UnityEngine.Object.Destroy(go);
        Scene = scene;
        Debug.Log("Loading scene " + scene);
        Scenes.Build(scene);
        Call("Awake");
        Call("Start");
    }

    /// <summary>One frame: Update on every enabled script, a block of sound, then a requested scene change.</summary>
    public static void Frame()
    {
        Time.deltaTime = 1.0f / 60.0f;
        Time.frameCount++;
        Call("Update");
        Call("OnAudioFilterRead", new float[AudioRate / 60 * 2], 2);
        Input.EndFrame();
        string next = Application.levelToLoad;
        if (next != null)
        {
            Application.levelToLoad = null;
            Load(next);
        }
    }

    static IEnumerable<MonoBehaviour> Scripts()
    {
        return GameObject.All.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());
    }

    static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

    static MethodInfo Find(Type type, string method)
    {
        MethodInfo found;
        if (s_methods.TryGetValue((type, method), out found)) return found;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
        {
            found = t.GetMethods(Methods).FirstOrDefault(x => x.Name == method);
        }
        s_methods[(type, method)] = found;
        return found;
    }

    static void Call(string method, params object[] args)
    {
        foreach (MonoBehaviour script in Scripts())
        {
            bool always = method == "Awake" || method == "OnDestroy";
            MethodInfo m = Find(script.GetType(), method);
            if (m == null || !(always || script.enabled) || !script) continue;
            try
            {
                m.Invoke(script, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(script.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }
    }

    static string Click(string method, string[] args)
    {
        MonoBehaviour script = Scripts().FirstOrDefault(s => s.GetType().GetMethod(method) != null);
        if (script == null) return "no button for " + method;
        MethodInfo m = script.GetType().GetMethod(method);
        ParameterInfo[] ps = m.GetParameters();
        if (ps.Length != args.Length) return "usage: click " + method + string.Concat(ps.Select(p => " " + p.ParameterType.Name));
        object[] values;
        try
        {
            values = ps.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
        {
            return "click " + method + ": " + e.Message;
        }
        m.Invoke(script, values);
        Frame();
        return null;
    }

    /// <summary>What is on screen: the arcade screen's place, every enabled image and every enabled, non-empty text.</summary>
    public static string Screen()
    {
        StringWriter w = new StringWriter();
        w.WriteLine("== " + Scene + " (frame " + Time.frameCount + ") ==");
        foreach (GameObject go in GameObject.All.Where(o => o.activeInHierarchy))
        {
            if (go.GetComponent<MeshRenderer>() != null)
            {
                Transform t = go.transform;
                w.WriteLine(string.Format(CultureInfo.InvariantCulture, "  [{0}] position ({1}, {2}) scale ({3}, {4}) rotation {5}",
                    go.name, t.localPosition.x, t.localPosition.y, t.localScale.x, t.localScale.y, t.rotation.eulerAngles.z));
            }
            foreach (RawImage image in go.GetComponents<RawImage>().Where(i => i.enabled))
            {
                w.WriteLine("  [" + go.name + "] " + (image.texture != null ? image.texture.name : "-"));
            }
            foreach (Text text in go.GetComponents<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            {
                string owner = go.transform.parent != null ? go.transform.parent.name + "/" + go.name : go.name;
                w.WriteLine("  " + owner + ": \"" + text.text + "\"");
            }
        }
        return w.ToString();
    }
}
