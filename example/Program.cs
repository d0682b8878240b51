using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the menu, runs its first frame, then plays the game from typed commands,
/// one a line, until the input ends or Application.Quit was called.
/// </summary>
public static class Program
{
    private static readonly string[] Axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
    private static readonly string[] Buttons = { "Jump", "Fire3", "Crouch", "Interact" };

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "axis":
                int cut = arg.LastIndexOf(' ');
                if (cut > 0 && Axes.Contains(arg[..cut]) && float.TryParse(arg[(cut + 1)..], out float value))
                    Engine.SetAxis(arg[..cut], value);
                else
                    Console.WriteLine($"Unknown axis or value: {arg}");
                break;
            case "hold":
            case "release":
                if (Buttons.Contains(arg))
                    Engine.SetButton(arg, words[0] == "hold");
                else
                    Console.WriteLine($"Unknown button: {arg}");
                break;
            case "key":
                if (Enum.TryParse(arg, out KeyCode key))
                {
                    Engine.SetKey(key, true);
                    Engine.Frame();
                    Engine.SetKey(key, false);
                }
                else
                    Console.WriteLine($"Unknown key: {arg}");
                break;
            case "click":
                Click(arg);
                break;
            case "wait":
                if (int.TryParse(arg, out int frames))
                    for (int i = 0; i < frames && !Engine.QuitRequested; i++)
                        Engine.Frame();
                else
                    Console.WriteLine($"Unknown number of frames: {arg}");
                break;
            case "show":
                Show(arg);
                break;
            case "":
                break;
            default:
                Console.WriteLine($"Unknown command: {words[0]}");
                break;
        }
    }

    // Calls the method on the first enabled component of an active object that has one, as a UI button does.
    private static void Click(string method)
    {
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            foreach (Behaviour b in go.GetComponents<Behaviour>().Where(b => b.enabled))
            {
                MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                if (m != null)
                {
                    m.Invoke(b, null);
                    return;
                }
            }
        Console.WriteLine($"No component has {method}");
    }

    private static void Show(string name)
    {
        if (name == "")
        {
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
                Console.WriteLine($"{o.name} {o.transform.position}");
            return;
        }
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine($"No object named {name}");
            return;
        }
        Console.WriteLine($"{go.name} position {go.transform.position} rotation {go.transform.rotation} active {go.activeInHierarchy}");
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            List<string> values = new List<string>();
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                values.AddRange(t.GetFields(flags)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    .Select(f => $"{f.Name}={Text(f.GetValue(c))}"));
                values.AddRange(t.GetProperties(flags & ~BindingFlags.NonPublic).Where(p => p.GetIndexParameters().Length == 0)
                    .Select(p => $"{p.Name}={Text(p.GetValue(c))}"));
            }
            if (c is Animator)
                values.Add(c.ToString());
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", values)}");
        }
    }

    private static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        System.Collections.IEnumerable list and not string => "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]",
        _ => value.ToString(),
    };
}
