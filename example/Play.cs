// The program's start: it plays the scenes from typed input, one line a frame of 1/60 s (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    public static void Main()
    {
        Host.Scenes = Scenes.All;
        Host.Open(0);
        for (string line; !Host.Quitted && (line = Console.ReadLine()) != null;)
        {
            try { Line(line); }
            catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
        }
    }

    /// <summary>An object of the running scene, shown or hidden, by its name or by one of its scripts' names.</summary>
    public static GameObject Find(string name) =>
        UnityEngine.Object.FindObjectsOfType<Component>(true).FirstOrDefault(c => c.gameObject.name == name || c.GetType().Name == name)?.gameObject
        ?? throw new ArgumentException("no object " + name);

    /// <summary>Runs one line: its moves, UI events and values, then a frame with its keys held; or "wait N".</summary>
    public static void Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            for (int i = 0; i < Number(words[1]) * 60 && !Host.Quitted; i++) Host.Frame();
            return;
        }
        var keys = new List<KeyCode>();
        foreach (var word in words)
        {
            var parts = word.Split('=', 2);
            var value = parts.Length == 2 ? parts[1] : null;
            if (word.Contains('@')) Find(word.Split('@')[0]).transform.position = Find(word.Split('@')[1]).transform.position;
            else if (parts[0].Contains('.')) Call(Find(parts[0].Split('.')[0]), parts[0].Split('.')[1], value);
            else if (value == null) keys.Add(Enum.Parse<KeyCode>(word));
            else if (Find(parts[0]).GetComponent<Slider>() is Slider slider) slider.value = Number(value);
            else Find(parts[0]).GetComponent<Toggle>().isOn = bool.Parse(value);
        }
        Host.Frame(keys.ToArray());
    }

    /// <summary>A UI event: the method of the object or of one of its components, with the value if one is given.</summary>
    static void Call(GameObject g, string name, string value)
    {
        var targets = new object[] { g }.Concat(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true).Where(c => c.gameObject == g));
        var (target, method) = targets.SelectMany(t => t.GetType().GetMethods().Select(m => (t, m)))
            .First(tm => tm.m.Name == name && tm.m.GetParameters().Length == (value == null ? 0 : 1));
        method.Invoke(target, value == null ? null : new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
